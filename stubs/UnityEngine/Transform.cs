// Stand-in for Unity's Transform: a 2D hierarchy where world values compose the parents' position,
// Z rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Vector3 m_localEuler;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (newParent == m_parent) return;
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            float worldZ = WorldRotation;
            Vector3 scale = lossyScale;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = newParent;
            if (newParent != null) newParent.m_children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                m_localEuler.z = worldZ - (m_parent == null ? 0f : m_parent.WorldRotation);
                Vector3 ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (!wasActive && gameObject.activeInHierarchy) gameObject.Activate();
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }

        public Vector3 localEulerAngles
        {
            get { return new Vector3(Wrap(m_localEuler.x), Wrap(m_localEuler.y), Wrap(m_localEuler.z)); }
            set { m_localEuler = value; }
        }

        public Vector3 eulerAngles
        {
            // World X and Y are just the local X and Y here; only Z sums the parents, unlike
            // Unity, which composes all three axes.
            get { return new Vector3(Wrap(m_localEuler.x), Wrap(m_localEuler.y), Wrap(WorldRotation)); }
            set { m_localEuler = new Vector3(value.x, value.y, value.z - (m_parent == null ? 0f : m_parent.WorldRotation)); }
        }

        static float Wrap(float degrees)
        {
            float d = degrees % 360f;
            return d < 0f ? d + 360f : d;
        }

        float WorldRotation { get { return m_localEuler.z + (m_parent == null ? 0f : m_parent.WorldRotation); } }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        /// <summary>
        /// Rotates by world Z only, ignoring X and Y angles, unlike Unity's full 3D rotation.
        /// </summary>
        public Vector3 TransformPoint(Vector3 local)
        {
            Vector3 scale = lossyScale;
            float rad = WorldRotation * Mathf.Deg2Rad;
            float x = local.x * scale.x, y = local.y * scale.y;
            Vector3 p = position;
            return new Vector3(p.x + x * (float)Math.Cos(rad) - y * (float)Math.Sin(rad),
                               p.y + x * (float)Math.Sin(rad) + y * (float)Math.Cos(rad), p.z + local.z * scale.z);
        }

        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 scale = lossyScale;
            float rad = -WorldRotation * Mathf.Deg2Rad;
            Vector3 p = position;
            float dx = world.x - p.x, dy = world.y - p.y;
            float x = dx * (float)Math.Cos(rad) - dy * (float)Math.Sin(rad);
            float y = dx * (float)Math.Sin(rad) + dy * (float)Math.Cos(rad);
            return new Vector3(Div(x, scale.x), Div(y, scale.y), Div(world.z - p.z, scale.z));
        }
    }
}
