// Stand-in for the Unity engine: Object (with Unity's null and bool tests) and the attributes src uses.
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        // A destroyed object compares equal to null and tests false, as in Unity.
        public static implicit operator bool(Object o) { return !(o is null) && !o.m_Destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool na = !a, nb = !b;
            return na || nb ? na && nb : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { World.Destroy(obj); }
        // There is one scene and nothing unloads it.
        public static void DontDestroyOnLoad(Object target) { }
        public static Object Instantiate(Object original) { return World.Instantiate(original, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)World.Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)World.Instantiate(original, parent); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        /// <summary>
        /// Only components on active objects are searched, so asking for GameObject gives null
        /// here, while Unity returns an active GameObject.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in World.Objects())
            {
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g.m_Components)
                    {
                        if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                        {
                            return c;
                        }
                    }
                }
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }
}
