// Stand-in for Unity's built-in components and assets. No physics and no rendering: bodies, renderers
// and audio sources keep the values set on them; the host delivers contacts.
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float drag;
        public float angularDrag = 0.05f;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;

        // No physics: a force moves nothing.
        public void AddForce(Vector2 force) { }
    }

    public class Collider2D : Component
    {
        /// <summary>
        /// A plain field here, whereas in Unity enabled is a property that takes the collider out
        /// of contacts.
        /// </summary>
        public bool enabled = true;
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class WheelJoint2D : Component
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor;
    }

    public class WheelCollider : Component { }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// A plain flag here. In Unity, setting it switches the system's emission on or off; this
        /// stub emits nothing.
        /// </summary>
        public bool enableEmission;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_material;

        // Each renderer gets its own material on first use, as Unity's .material does.
        public Material material
        {
            get { return m_material ?? (m_material = new Material()); }
            set { m_material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public class Sprite : Object { }

    // A blank clip: it sounds for length seconds.
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public bool mute;
        bool m_playing;
        float m_startTime;

        // A clip that does not loop ends after its length of real time.
        public bool isPlaying
        {
            // Pitch and mute are ignored, and time is counted from realtimeSinceStartup. In Unity,
            // playback runs on the audio clock, and pitch changes how long a clip lasts.
            get { return m_playing && (loop || clip == null || Time.realtimeSinceStartup - m_startTime < clip.length); }
        }

        public void Play() { m_playing = true; m_startTime = Time.realtimeSinceStartup; }
        public void Stop() { m_playing = false; }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; private set; }
        public int height { get; private set; }
        /// <summary>
        /// Both are empty here. Unity's ReadPixels copies pixels from the active render target into
        /// the texture, so EncodeToPNG below stays blank.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        // A valid PNG of this size, every pixel blank (transparent black): nothing is rendered here.
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + width * 4];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xffffffff;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, ~crc);
            s.Write(tail, 0, 4);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    // A running coroutine: the loop steps it by what it last yielded.
    public class Coroutine
    {
        internal readonly IEnumerator routine;
        internal float waitUntil;
        internal bool waitEndOfFrame;
        internal bool done;
        internal int steppedFrame;

        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        internal void Step()
        {
            waitEndOfFrame = false;
            waitUntil = 0f;
            steppedFrame = Time.frameCount;
            if (done || !routine.MoveNext()) { done = true; return; }
            object y = routine.Current;
            if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
            else if (y is WaitForEndOfFrame) waitEndOfFrame = true;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (waitEndOfFrame) return endOfFrame;
            return !endOfFrame && Time.frameCount > steppedFrame && Time.time >= waitUntil;
        }
    }

    public static class GUILayout
    {
        internal static string s_click;

        // True only while the host delivers a click on the button with this label.
        public static bool Button(string text)
        {
            return s_click != null && s_click == text;
        }

        /// <summary>
        /// These draw nothing, unlike Unity's immediate-mode GUI.
        /// </summary>
        public static void Label(string text) { }
        public static void Space(float pixels) { }
    }

    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    // The phone's keyboard: it stays open until the host finishes it with text.
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard s_last;
        public string text;
        public bool done { get; internal set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            s_last = new TouchScreenKeyboard { text = text };
            return s_last;
        }
    }
}
