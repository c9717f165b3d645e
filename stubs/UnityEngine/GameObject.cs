// Stand-in for the Unity engine: GameObject, its components and activation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Scene;          // a root of the scene (assets and their parts are not)
        internal bool m_Placeholder;    // made blank by the stand-in for a missing scene or prefab part
        internal bool m_Bare;           // a blank for a GameObject-typed field: a plain part, holding only engine types
        internal bool m_Dying;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true, false) { }
        internal GameObject(string name, bool scene, bool placeholder)
        {
            this.name = name;
            m_Placeholder = placeholder;
            World.Attach(this, new RectTransform());
            if (scene)
            {
                World.AddRoot(this);
            }
        }

        public Transform transform { get { return (Transform)m_Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && !m_Dying && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            World.Sync(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            World.Attach(this, c);
            World.Fill(c);
            World.Sync(this);
            return c;
        }

        // On a placeholder a missing component is added, standing for what the prefab would hold (on a bare one, engine types only).
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return Adds(type) ? AddComponent(type) : null;
        }
        bool Adds(Type type) { return m_Placeholder && World.Addable(type) && (!m_Bare || (type.Namespace ?? "").StartsWith("UnityEngine")); }
        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T t && !c.m_Destroyed)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        // On a placeholder that holds none, T is added to the object itself, as for GetComponent.
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> all = new List<T>();
            Collect(this, includeInactive, all);
            return all.Count > 0 ? all[0] : Adds(typeof(T)) ? (T)(object)AddComponent(typeof(T)) : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            // On a placeholder that holds none, ChildCount blank children (or the holder's Parts) hold them, standing for the prefab's parts.
            if (list.Count == 0 && Adds(typeof(T)))
            {
                int n = Placeholders.ChildCount;
                foreach (Component c in m_Components)
                {
                    if (Prefabs.Parts.ContainsKey(c.GetType().Name))
                    {
                        n = Prefabs.Parts[c.GetType().Name];
                    }
                }
                for (int i = 0; i < n; i++)
                {
                    World.Blank(typeof(T).Name + "[" + i + "]", transform).AddComponent(typeof(T));
                }
                Collect(this, includeInactive, list);
            }
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                Collect(child.gameObject, includeInactive, list);
            }
        }

        // A name finds the first active object of that name; "A/B/C" finds C under B under an A.
        public static GameObject Find(string name) { return World.FindActive(name); }
    }
}
