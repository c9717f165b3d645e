// Stand-in for the Unity engine: Transform (hierarchy, position, rotation, scale) and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }
        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// Scales are multiplied axis by axis, with rotation ignored. Unity derives lossyScale from
        /// the world matrix, so under rotated, unevenly scaled parents the two give different
        /// values.
        /// </summary>
        public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 eulers) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers); }

        public Transform parent { get { return m_Parent; } set { SetParent(value); } }
        public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
        public int childCount { get { return m_Children.Count; } }
        // On a placeholder the missing children up to index are made blank, as Find makes missing parts.
        public Transform GetChild(int index)
        {
            while (index >= m_Children.Count && gameObject.m_Placeholder)
            {
                World.Blank("Child" + m_Children.Count, this);
            }
            return m_Children[index];
        }
        public void SetAsLastSibling()
        {
            if (m_Parent == null)
            {
                return;
            }
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Add(this);
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            World.Reparent(this, parent);
            if (!worldPositionStays)
            {
                return;
            }
            position = p;
            rotation = r;
            Vector3 ps = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
            m_LocalScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
        }

        // "A/B" finds a child path; on a placeholder the missing parts are made blank.
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = t.m_Children.Find(c => c.name == part);
                if (next == null && t.gameObject.m_Placeholder)
                {
                    next = World.Blank(part, t).transform;
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }
    }

    // Every object's transform is a RectTransform here, so UI and scene objects alike answer to it.
    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        // Nothing is laid out, so the size is not kept.
        public void SetSizeWithCurrentAnchors(Axis axis, float size) { }
    }
}
