// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    World.Sync(m_GameObject);
                }
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_OnEnabled, m_Started;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = null;
            for (Type t = GetType(); m == null && t != null; t = t.BaseType)
            {
                m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            // A method that is not found throws here, unlike Unity, which logs an error and starts
            // no coroutine.
            return Coroutine.Start(this, (IEnumerator)m.Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName) { Stop(c => c.m_Method == methodName); }
        public void StopAllCoroutines() { Stop(c => true); }
        void Stop(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in m_Coroutines.ToArray())
            {
                if (which(c))
                {
                    c.m_Done = true;
                    m_Coroutines.Remove(c);
                }
            }
        }

        // Newest first, so a parent waiting on a nested coroutine resumes in the frame the nested one ends.
        internal void RunCoroutines()
        {
            Coroutine[] all = m_Coroutines.ToArray();
            for (int i = all.Length - 1; i >= 0; i--)
            {
                all[i].Advance();
            }
            m_Coroutines.RemoveAll(c => c.m_Done);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    // Resumed once a frame after Update: null waits a frame,
    // WaitForSeconds waits game time, a nested IEnumerator or Coroutine waits until it ends.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Method;
        internal bool m_Done;
        object m_Wait;
        float m_Until;
        int m_Frame = -1;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
            owner.m_Coroutines.Add(c);
            c.Advance();
            return c;
        }

        internal void Advance()
        {
            if (m_Done || m_Frame == Time.frameCount)
            {
                return;
            }
            if (m_Wait is WaitForSeconds && Time.time < m_Until || m_Wait is Coroutine c && !c.m_Done)
            {
                return;
            }
            m_Frame = Time.frameCount;
            if (!m_Routine.MoveNext())
            {
                m_Done = true;
                return;
            }
            m_Wait = m_Routine.Current;
            if (m_Wait is IEnumerator nested)
            {
                m_Wait = m_Owner.StartCoroutine(nested);
            }
            if (m_Wait is WaitForSeconds w)
            {
                m_Until = Time.time + w.m_Seconds;
            }
        }
    }
}
