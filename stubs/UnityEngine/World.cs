// Stand-in for the Unity engine: the scene (messages at Unity's moments, destroy, Instantiate) and the placeholders for the missing scene and prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    // Serialized GameObject / Component fields left null when a component is added get blank children named like the field;
    // serialized lists and arrays of them get ListCount. The fill goes MaxDepth components deep at most. Prefabs names the
    // few facts of the missing prefabs that differ.
    public static class Placeholders
    {
        public const int ListCount = 24;
        public const int MaxDepth = 6;
        // Parts a placeholder is asked for with GetComponentsInChildren: the chef grid's twelve slots, a lab row a restaurant.
        public const int ChildCount = 12;

        // A blank placeholder root in the scene, for an object the missing scene would hold.
        public static GameObject SceneObject(string name)
        {
            GameObject go = new GameObject(name, false, true);
            World.AddRoot(go);
            return go;
        }
    }

    internal static class World
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<Object> s_Doomed = new List<Object>();
        static readonly List<Component> s_Filling = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly HashSet<string> s_Reported = new HashSet<string>();
        static List<GameObject> s_Objects;
        static List<MonoBehaviour> s_Behaviours;
        static bool s_Booted;

        // The scene starts with its camera, as a new Unity scene does; a placeholder, as it holds the missing scene's effects.
        internal static List<GameObject> Roots
        {
            get
            {
                if (!s_Booted)
                {
                    s_Booted = true;
                    GameObject cam = new GameObject("Main Camera", true, true) { tag = "MainCamera" };
                    cam.AddComponent<Camera>();
                }
                return s_Roots;
            }
        }

        internal static void AddRoot(GameObject go) { go.m_Scene = true; Roots.Add(go); s_Objects = null; }

        // Every object in the scene, parents before children.
        internal static List<GameObject> Objects()
        {
            if (s_Objects != null)
            {
                return s_Objects;
            }
            s_Behaviours = null;
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject r in Roots)
            {
                Walk(r, all);
            }
            return s_Objects = all;
        }
        static void Walk(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform c in go.transform.m_Children)
            {
                Walk(c.gameObject, all);
            }
        }

        internal static bool InScene(GameObject go) { return go.transform.root.gameObject.m_Scene && !go.m_Destroyed; }

        internal static GameObject FindActive(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject g in Objects())
            {
                if (!g.activeInHierarchy || g.name != parts[0])
                {
                    continue;
                }
                Transform t = g.transform;
                for (int i = 1; t != null && i < parts.Length; i++)
                {
                    t = t.m_Children.Find(c => c.name == parts[i] && c.gameObject.activeInHierarchy);
                }
                if (t != null)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            s_Objects = null;
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            if (t.m_Parent != null)
            {
                t.m_Parent.m_Children.Remove(t);
            }
            else if (t.gameObject.m_Scene)
            {
                s_Roots.Remove(t.gameObject);
                t.gameObject.m_Scene = false;
            }
            t.m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(t);
            }
            else
            {
                AddRoot(t.gameObject);
            }
            s_Objects = null;
            // Unity also sends OnTransformParentChanged and OnTransformChildrenChanged on a
            // reparent; this stub sends neither.
            Sync(t.gameObject);
        }

        internal static GameObject Blank(string name, Transform parent)
        {
            GameObject go = new GameObject(name, false, true);
            go.transform.SetParent(parent, false);
            return go;
        }

        // Brings Awake / OnEnable / OnDisable up to date for an object and its children, after it was added, moved,
        // activated or deactivated. Objects being filled with placeholders wait until the fill is done.
        internal static void Sync(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.m_Parent)
            {
                // Unity runs Awake during AddComponent on an active object; here any object at or
                // under one being filled is skipped by this call.
                if (s_Filling.Exists(c => c.m_GameObject == t.gameObject))
                {
                    return;
                }
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour b) || c.m_Destroyed)
                {
                    continue;
                }
                bool live = go.activeInHierarchy && InScene(go);
                if (live && !b.m_Awoken)
                {
                    b.m_Awoken = true;
                    Send(b, "Awake");
                }
                bool on = live && b.m_Enabled && go.activeInHierarchy;
                if (on && !b.m_OnEnabled)
                {
                    b.m_OnEnabled = true;
                    Send(b, "OnEnable");
                }
                else if (!on && b.m_OnEnabled)
                {
                    b.m_OnEnabled = false;
                    Send(b, "OnDisable");
                }
                if (!go.activeInHierarchy)
                {
                    b.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                Sync(child.gameObject);
            }
        }

        // Calls a message method (private ones too) as Unity does; an exception is reported once and play goes on.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            Type type = b.GetType();
            if (!s_Messages.TryGetValue((type, message), out MethodInfo m))
            {
                Type[] sig = args.Select(a => a.GetType()).ToArray();
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(message, Declared, null, sig, null);
                }
                s_Messages[(type, message)] = m;
            }
            if (m != null)
            {
                Guard(() => m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null));
            }
        }

        internal static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                // Unity logs every exception; here one whose full text, stack trace included, was
                // logged before is dropped.
                if (s_Reported.Add(e.ToString()))
                {
                    Debug.LogError(e);
                }
            }
        }

        // Rebuilt (never changed in place) after the scene changes, so a phase may go on over the old one.
        internal static List<MonoBehaviour> Behaviours()
        {
            if (s_Objects != null && s_Behaviours != null)
            {
                return s_Behaviours;
            }
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject g in Objects())
            {
                foreach (Component c in g.m_Components)
                {
                    if (c is MonoBehaviour b)
                    {
                        list.Add(b);
                    }
                }
            }
            return s_Behaviours = list;
        }

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy)
                {
                    Send(b, message, args);
                }
            }
        }

        internal static void SendTo(GameObject go, string message)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour b && b.m_OnEnabled)
                {
                    Send(b, message);
                }
            }
        }

        // One frame after input: Start for new behaviours, Update, coroutines, LateUpdate, then the destroys.
        internal static void Frame()
        {
            // This loop sends no FixedUpdate, unlike Unity's player loop.
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.m_OnEnabled && !b.m_Started && !b.m_Destroyed)
                {
                    b.m_Started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.m_OnEnabled && b.m_Started && !b.m_Destroyed)
                {
                    Send(b, "Update");
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.m_Coroutines.Count > 0 && !b.m_Destroyed)
                {
                    Guard(b.RunCoroutines);
                }
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.m_OnEnabled && b.m_Started && !b.m_Destroyed)
                {
                    Send(b, "LateUpdate");
                }
            }
            foreach (Object o in s_Doomed.ToArray())
            {
                Kill(o);
            }
            s_Doomed.Clear();
        }

        internal static void Destroy(Object o)
        {
            if (o && !s_Doomed.Contains(o))
            {
                s_Doomed.Add(o);
            }
        }

        static void Kill(Object o)
        {
            if (!o)
            {
                return;
            }
            if (o is GameObject go)
            {
                go.m_Dying = true;
                Sync(go);
                Component[] parts = go.GetComponentsInChildren<Component>(true);
                foreach (Component c in parts)
                {
                    Kill(c);
                }
                foreach (Component c in parts)
                {
                    c.m_Destroyed = c.m_GameObject.m_Destroyed = true;
                }
                Transform tr = go.transform;
                if (tr.m_Parent != null)
                {
                    tr.m_Parent.m_Children.Remove(tr);
                }
                s_Roots.Remove(go);
                s_Objects = null;
            }
            else if (o is Transform)
            {
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.m_OnEnabled)
                    {
                        b.m_OnEnabled = false;
                        Send(b, "OnDisable");
                    }
                    b.StopAllCoroutines();
                    if (b.m_Awoken)
                    {
                        Send(b, "OnDestroy");
                    }
                }
                c.m_Destroyed = true;
                c.m_GameObject.m_Components.Remove(c);
                s_Objects = null;
            }
            else
            {
                o.m_Destroyed = true;
            }
        }

        // Fields Unity would serialize: public or [SerializeField], not static, const or [NonSerialized].
        static FieldInfo[] Serialized(Type type)
        {
            if (s_Serialized.TryGetValue(type, out FieldInfo[] found))
            {
                return found;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    // Unlike Unity, the field's type is not checked, so a Dictionary or another
                    // type Unity cannot serialize still counts here, both for filling and for
                    // copying on Instantiate.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        list.Add(f);
                    }
                }
            }
            return s_Serialized[type] = list.ToArray();
        }

        internal static bool Addable(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters;
        }
        static bool Fillable(Type t) { return t == typeof(GameObject) || Addable(t); }

        // Gives a newly added component what the scene or prefab would have wired into it.
        internal static void Fill(Component c)
        {
            Type type = c.GetType();
            if (s_Filling.Count >= Placeholders.MaxDepth || s_Filling.Exists(f => f.GetType() == type))
            {
                return;
            }
            s_Filling.Add(c);
            try
            {
                foreach (FieldInfo f in Serialized(type))
                {
                    Type t = f.FieldType, item = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
                    object value = f.GetValue(c);
                    string key = f.DeclaringType.Name + "." + f.Name;
                    if (Array.IndexOf(Prefabs.Unset, key) >= 0)
                    {
                        continue;
                    }
                    foreach (Component h in c.transform.m_Parent?.gameObject.m_Components ?? new List<Component>())
                    {
                        if (Prefabs.Values.TryGetValue(h.GetType().Name + "/" + key, out object set))
                        {
                            f.SetValue(c, set);
                        }
                    }
                    // Unity's AddComponent leaves a null reference null; here it gets a
                    // placeholder from Make, and one whose key is in Prefabs.Hidden starts
                    // inactive.
                    if (Fillable(t) && (value == null || value is Object o && !o))
                    {
                        f.SetValue(c, Make(t, f.Name, Holder(c, key)));
                        if (Array.IndexOf(Prefabs.Hidden, key) >= 0)
                        {
                            (f.GetValue(c) as GameObject ?? ((Component)f.GetValue(c)).gameObject).SetActive(false);
                        }
                    }
                    else if (item != null && Fillable(item) && (value == null || ((IList)value).Count == 0))
                    {
                        // Unity leaves an empty list empty; here it gets the Prefabs.Lists count
                        // or ListCount placeholders, each given its index in its first field named
                        // in Prefabs.Numbered, when it has one.
                        int count = Prefabs.Lists.TryGetValue(key, out int n) ? n : Placeholders.ListCount;
                        IList list = t.IsArray ? Array.CreateInstance(item, count) : (IList)Activator.CreateInstance(t);
                        for (int i = 0; i < count; i++)
                        {
                            Object made = Make(item, f.Name + "[" + i + "]", Holder(c, key));
                            FieldInfo number = made is Component part ? Serialized(part.GetType()).FirstOrDefault(x => Array.IndexOf(Prefabs.Numbered, x.DeclaringType.Name + "." + x.Name) >= 0) : null;
                            if (number != null)
                            {
                                number.SetValue(made, i);
                            }
                            if (t.IsArray)
                            {
                                list[i] = made;
                            }
                            else
                            {
                                list.Add(made);
                            }
                        }
                        f.SetValue(c, list);
                    }
                    else if (item != null && value == null)
                    {
                        // Values set in the inspector (colours, points …) are blank: ListCount defaults, as for art.
                        IList list = Array.CreateInstance(item, item.IsValueType ? Placeholders.ListCount : 0);
                        f.SetValue(c, t.IsArray ? list : Activator.CreateInstance(t, list));
                    }
                }
            }
            finally { s_Filling.Remove(c); }
        }

        // Where a field's parts lie: inside the part that Prefabs.Inside names, else in the component's object.
        static Transform Holder(Component c, string key)
        {
            return Prefabs.Inside.TryGetValue(key, out string inside) ? c.transform.Find(inside) : c.transform;
        }

        static Object Make(Type t, string name, Transform parent)
        {
            if (Singleton(t, out Object one))
            {
                return one;
            }
            // A part pointing back at its owner: a game or framework component type that the object or a parent
            // already holds gives that one; any type being filled higher up gives that one.
            if (!(t.Namespace ?? "").StartsWith("UnityEngine"))
            {
                for (Transform p = parent; p != null; p = p.m_Parent)
                {
                    foreach (Component c in p.gameObject.m_Components)
                    {
                        if (t.IsInstanceOfType(c) && !c.m_Destroyed)
                        {
                            return c;
                        }
                    }
                }
            }
            Component owner = s_Filling.LastOrDefault(f => t.IsInstanceOfType(f));
            if (owner != null)
            {
                return owner;
            }
            // A part that an earlier field's path (Prefabs.Inside) made blank under this name is the one this field names.
            Transform made = parent?.m_Children.Find(c => c.name == name && !c.gameObject.m_Bare && c.gameObject.m_Components.Count == 1);
            GameObject go = made != null ? made.gameObject : Blank(name, parent);
            go.m_Bare = t == typeof(GameObject);
            return go.m_Bare ? go : go.GetComponent(t);
        }

        // A field typed as a framework singleton component (TMonoSingleton<T>) points at the scene's one instance:
        // the existing one, else the one the singleton's S makes.
        static bool Singleton(Type t, out Object one)
        {
            one = null;
            for (Type k = t.BaseType; k != null; k = k.BaseType)
            {
                if (k.IsGenericType && k.GetGenericTypeDefinition().Name == "TMonoSingleton`1")
                {
                    one = Object.FindObjectOfType(t);
                    if (!one)
                    {
                        one = (Object)k.GetProperty("S", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
                    }
                    return true;
                }
            }
            return false;
        }

        // Clones the hierarchy with its components and serialized field values; references into the
        // hierarchy point at the clone's parts. The clone gets its Awake / OnEnable before it is returned.
        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).m_GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(src, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> p in map)
            {
                if (p.Key is Component from)
                {
                    foreach (FieldInfo f in Serialized(from.GetType()))
                    {
                        // UnityEvent fields keep whatever the clone's constructor gave them,
                        // unlike Unity, which copies the persistent listeners.
                        if (!typeof(UnityEventBase).IsAssignableFrom(f.FieldType))
                        {
                            f.SetValue(p.Value, Remap(f.GetValue(from), map));
                        }
                    }
                }
            }
            copy.transform.m_Parent = parent;
            if (parent != null)
            {
                parent.m_Children.Add(copy.transform);
            }
            else
            {
                AddRoot(copy);
            }
            s_Objects = null;
            Sync(copy);
            return map[original];
        }

        static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false, src.m_Placeholder) { tag = src.tag, m_Bare = src.m_Bare };
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            foreach (Component c in src.m_Components)
            {
                Component k = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    Attach(go, k);
                }
                map[c] = k;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                Transform t = Clone(child.gameObject, map).transform;
                t.m_Parent = go.transform;
                go.transform.m_Children.Add(t);
            }
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object to) ? to : o;
            }
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            // Any other value, an instance of a serializable class included, is shared with the
            // original, unlike Unity, which gives the clone its own copy.
            return value;
        }
    }
}
