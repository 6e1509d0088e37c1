// Stand-in for Unity's GameObject: components, active state, tags, scene, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        Transform tr;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, isPrefab, keepOnLoad;

        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            EngineHost.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        /// <summary>
        /// This stub accepts any string as a tag, while Unity throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public GameObject gameObject { get { return this; } }

        public Transform transform
        {
            get { if (tr == null) SetTransform(new Transform()); return tr; }
        }

        internal void SetTransform(Transform t)
        {
            t.go = this;
            if (tr != null)
            {
                t.localPosition = tr.localPosition; t.localRotation = tr.localRotation; t.localScale = tr.localScale;
                t.parentT = tr.parentT;
                if (t.parentT != null) t.parentT.children[t.parentT.children.IndexOf(tr)] = t;
                foreach (Transform c in tr.children) { c.parentT = t; t.children.Add(c); }
                tr.destroyed = true;
            }
            tr = t;
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parentT == null || transform.parentT.go.activeInHierarchy); }
        }
        internal bool InPrefab { get { return transform.root.go.isPrefab; } }
        public SceneManagement.Scene scene { get { return InPrefab ? default(SceneManagement.Scene) : EngineHost.activeScene; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            foreach (GameObject g in Hierarchy()) foreach (Behaviour b in g.Behaviours()) EngineHost.Request(b);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        internal List<GameObject> Hierarchy()
        {
            List<GameObject> list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform c in list[i].transform.children) list.Add(c.go);
            return list;
        }

        internal List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (Component c in components) if (c is Behaviour b) list.Add(b);
            return list;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            bool ui = componentType == typeof(RectTransform);
            for (Type t = componentType; t != null; t = t.BaseType) if (t.Namespace == "UnityEngine.UI") ui = true;
            if (ui && !(transform is RectTransform)) SetTransform(new RectTransform());
            if (componentType == typeof(RectTransform)) return transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            EngineHost.Register(c);
            return c;
        }

        IEnumerable<Component> All()
        {
            yield return transform;
            foreach (Component c in components.ToArray()) if (!c.destroyed) yield return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in All()) if (c is T t) return t;
            return default(T);
        }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in All()) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            list.AddRange(g.GetComponents<T>());
            foreach (Transform c in g.transform.children.ToArray()) Collect(c.go, includeInactive, list);
        }
        /// <summary>
        /// This stub also returns a match from an inactive GameObject. Unity's GetComponentInParent
        /// without an includeInactive argument returns components only from active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentT)
            {
                T c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // This stub matches the whole name string and also returns inactive objects. Unity
            // returns only active GameObjects and reads a name containing '/' as a hierarchy path.
            foreach (GameObject g in EngineHost.objects.ToArray()) if (g.name == name && EngineHost.InScene(g)) return g;
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Behaviour b in Behaviours())
                    if (!b.destroyed && EngineHost.Call(b, methodName, value, value != null)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                EngineHost.Log("Error: SendMessage " + methodName + " has no receiver!");
        }
    }
}
