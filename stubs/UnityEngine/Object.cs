// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// plain C# with Unity's activation order, messages and cloning, no native engine behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        string m_name = string.Empty;
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public override string ToString() { return name; }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Only assets (a texture) are destroyed here.
        public static void Destroy(Object obj)
        {
            // The mark takes effect at once and sends no OnDisable or OnDestroy. Unity destroys at
            // the end of the frame and sends both to a destroyed object's behaviours.
            if (!IsNull(obj)) obj.m_destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            if (go == null) go = ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Cloner.CloneTree(go, null, map);
            clone.name = go.name + "(Clone)";
            Cloner.CopyFields(map);
            if (clone.activeInHierarchy) clone.Activate();
            return (Object)map[original];
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> s_all = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        bool m_activeSelf = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            s_all.Add(this);
            m_components.Add(new Transform { gameObject = this });
        }

        public Transform transform { get { return (Transform)m_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get { return m_activeSelf && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Matches the whole name only, in creation order. Unity's Find reads a name that contains
        /// '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in s_all)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public void SetActive(bool value)
        {
            if (value == m_activeSelf) return;
            bool wasActive = activeInHierarchy;
            if (!value && wasActive) Deactivate();
            m_activeSelf = value;
            if (value && activeInHierarchy) Activate();
        }

        // Awake on first activation, then OnEnable, for this object and every child that becomes active.
        internal void Activate()
        {
            foreach (Component c in m_components.ToArray())
            {
                if (!activeInHierarchy) return;
                c.OnActivated();
            }
            foreach (Transform child in transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf && child.gameObject.activeInHierarchy) child.gameObject.Activate();
        }

        void Deactivate()
        {
            foreach (Transform child in transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf) child.gameObject.Deactivate();
            foreach (Component c in m_components.ToArray())
                c.OnDeactivated();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Cloner.FillDefaults(c);
            m_components.Add(c);
            if (activeInHierarchy) c.OnActivated();
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && c is T) return c as T;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && c is T) list.Add(c as T);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy) return null;
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.m_children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            List<T> list = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                list.AddRange(GetComponents<T>());
                foreach (Transform child in transform.m_children)
                    list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return list.ToArray();
        }

        /// <summary>
        /// Finding no receiver passes silently here, whereas Unity's default RequireReceiver option
        /// logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour && !c.m_destroyed) Messages.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        [NonSerialized] internal bool m_awoken;

        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        internal virtual void OnActivated() { m_awoken = true; }
        internal virtual void OnDeactivated() { }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (value == m_enabled) return;
                m_enabled = value;
                if (!m_awoken || gameObject == null || !gameObject.activeInHierarchy) return;
                Messages.Send(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_started;
        [NonSerialized] internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        internal static readonly List<MonoBehaviour> s_all = new List<MonoBehaviour>();

        internal override void OnActivated()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                s_all.Add(this);
                Messages.Send(this, "Awake", null);
            }
            if (enabled && gameObject.activeInHierarchy) Messages.Send(this, "OnEnable", null);
        }

        internal override void OnDeactivated()
        {
            if (!m_awoken) return;
            m_coroutines.Clear();
            if (enabled) Messages.Send(this, "OnDisable", null);
        }

        /// <summary>
        /// Starts even on an inactive object here, where Unity refuses with an error. As in Unity,
        /// the routine runs to its first yield at once. There is no StopCoroutine or
        /// StopAllCoroutines.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(routine);
            m_coroutines.Add(co);
            co.Step();
            return co;
        }
    }

    // Calls a message on a component by name, private methods included, as Unity does.
    internal static class Messages
    {
        static readonly Dictionary<string, MethodInfo> s_cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (s_cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            s_cache[key] = found;
            return found;
        }

        /// <summary>
        /// A message method that returns IEnumerator is invoked, but its enumerator is dropped, so
        /// its body never runs; Unity would run a Start or collision message written that way as a
        /// coroutine. An exception thrown by the message reaches the caller with its own stack,
        /// whereas Unity logs it and goes on.
        /// </summary>
        internal static void Send(Component c, string name, object arg)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 1 ? new object[] { arg } : null;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    // Serialiser rules: defaults on AddComponent, and copies with references remapped on Instantiate.
    internal static class Cloner
    {
        static bool IsEngine(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

        static IEnumerable<FieldInfo> SerializedFields(Type type, bool engineRules)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
                    if (engineRules && IsEngine(t)) { yield return f; continue; }
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)) yield return f;
                }
        }

        static bool Serializable(Type t)
        {
            // Any struct counts here, whereas Unity serializes only its own value types and
            // structs marked Serializable. An unmarked struct field is copied on Instantiate here
            // but reset in Unity. Lists of lists and arrays of arrays also pass here, though Unity
            // does not serialize them.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object EmptyValue(Type t, int depth)
        {
            if (t == typeof(string)) return string.Empty;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && depth < 7)
            {
                object o = Activator.CreateInstance(t, true);
                Fill(o, depth + 1);
                return o;
            }
            return null;
        }

        static void Fill(object o, int depth)
        {
            foreach (FieldInfo f in SerializedFields(o.GetType(), false))
                if (!f.FieldType.IsValueType && f.GetValue(o) == null) f.SetValue(o, EmptyValue(f.FieldType, depth));
        }

        internal static void FillDefaults(Component c) { if (!IsEngine(c.GetType())) Fill(c, 0); }

        internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(src.name);
            copy.tag = src.tag;
            copy.layer = src.layer;
            if (!src.activeSelf) copy.SetActive(false);
            map[src] = copy;
            map[src.transform] = copy.transform;
            copy.transform.m_parent = parent;
            if (parent != null) parent.m_children.Add(copy.transform);
            foreach (Component c in src.m_components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.m_components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.m_children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static void CopyFields(Dictionary<object, object> map)
        {
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is GameObject) continue;
                foreach (FieldInfo f in SerializedFields(pair.Key.GetType(), true))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            Type t = v.GetType();
            if (t.IsArray)
            {
                Array src = (Array)v;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(Remap(src.GetValue(i), map), i);
                return dst;
            }
            if (v is IList && t.IsGenericType)
            {
                IList dst = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) dst.Add(Remap(item, map));
                return dst;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass)
            {
                object dst = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in SerializedFields(t, false)) f.SetValue(dst, Remap(f.GetValue(v), map));
                return dst;
            }
            return v;
        }
    }
}
