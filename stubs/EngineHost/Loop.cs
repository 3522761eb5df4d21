// The host's side of the engine stand-in: it runs frames (time with timeScale, Start, Update,
// coroutines, LeanTween, LateUpdate, end of frame) and delivers input, contacts and pauses.
// It lives outside the UnityEngine namespace so that no game file sees it.
using System.Collections.Generic;
using UnityEngine;

namespace EngineHost
{
    public static class Loop
    {
        public const float FrameTime = 1f / 60f;

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (MonoBehaviour b in MonoBehaviour.s_all.ToArray())
                if (!b.m_destroyed && b.gameObject.activeInHierarchy) yield return b;
        }

        public static void Frame(float seconds = FrameTime)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            Time.frameCount++;
            foreach (MonoBehaviour b in Live())
                if (b.enabled && !b.m_started && !b.m_destroyed) { b.m_started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Live())
                if (b.enabled && b.m_started) Send(b, "Update");
            StepCoroutines(false);
            LeanTween.Advance(Time.deltaTime);
            foreach (MonoBehaviour b in Live())
                if (b.enabled && b.m_started) Send(b, "LateUpdate");
            StepCoroutines(true);
            Input.s_down.Clear();
            MonoBehaviour.s_all.RemoveAll(b => b.m_destroyed);
        }

        static void Send(MonoBehaviour b, string message)
        {
            if (!b.m_destroyed && b.gameObject.activeInHierarchy) Messages.Send(b, message, null);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour b in Live())
            {
                foreach (Coroutine co in b.m_coroutines.ToArray())
                    if (co.Ready(endOfFrame)) co.Step();
                b.m_coroutines.RemoveAll(co => co.done);
            }
        }

        // Runs frames for this many seconds of real time (scaled time may stand still).
        public static void Run(float seconds, float frame = FrameTime)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += frame) Frame(frame);
        }

        public static void Press(GameObject target) { target.SendMessage("OnMouseDown"); }
        public static void Release(GameObject target) { target.SendMessage("OnMouseUp"); }

        // The key is down during the next frame only.
        public static void Key(KeyCode key)
        {
            Input.s_down.Add(key);
            Frame();
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in Live()) Messages.Send(b, "OnApplicationPause", paused);
        }

        // Both objects hear of the contact, as physics would tell them.
        public static void CollisionEnter(GameObject a, GameObject b) { Contact(a, b, "OnCollisionEnter2D", false); }
        public static void CollisionExit(GameObject a, GameObject b) { Contact(a, b, "OnCollisionExit2D", false); }
        public static void TriggerEnter(GameObject a, GameObject b) { Contact(a, b, "OnTriggerEnter2D", true); }
        public static void TriggerExit(GameObject a, GameObject b) { Contact(a, b, "OnTriggerExit2D", true); }

        static void Contact(GameObject a, GameObject b, string message, bool trigger)
        {
            Deliver(a, b, message, trigger);
            Deliver(b, a, message, trigger);
        }

        static void Deliver(GameObject self, GameObject other, string message, bool trigger)
        {
            Collider2D collider = other.GetComponent<Collider2D>() ?? other.AddComponent<Collider2D>();
            object arg = trigger ? (object)collider : new Collision2D(collider);
            foreach (MonoBehaviour b in self.GetComponents<MonoBehaviour>())
                if (b.gameObject.activeInHierarchy) Messages.Send(b, message, arg);
        }

        // Draws the GUI once with a click on the button of this label.
        public static void ClickGUI(string label)
        {
            GUILayout.s_click = label;
            try { foreach (MonoBehaviour b in Live()) if (b.enabled) Messages.Send(b, "OnGUI", null); }
            finally { GUILayout.s_click = null; }
        }

        public static void FinishKeyboard(string text)
        {
            TouchScreenKeyboard.s_last.text = text;
            TouchScreenKeyboard.s_last.done = true;
        }

        public static void AddAsset(string path, Object asset) { Resources.s_assets[path] = asset; }

        // A new empty scene: every object destroyed, time, input, tweens and assets reset.
        public static void Clear()
        {
            // Gone at once, with no messages: nothing of the old scene runs again.
            foreach (GameObject go in GameObject.s_all)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            GameObject.s_all.Clear();
            MonoBehaviour.s_all.Clear();
            Resources.s_assets.Clear();
            Input.s_down.Clear();
            LeanTween.Reset();
            Time.timeScale = 1f;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
        }
    }
}
