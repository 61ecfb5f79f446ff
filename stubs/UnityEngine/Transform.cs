// Stand-in for the Unity 4 engine (UnityEngine): the transform hierarchy in world space. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_Children = new List<Transform>();
        Transform m_Parent;

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.position + m_Parent.rotation * localPosition; }
            set { localPosition = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
            set { localRotation = (m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value).Normalized(); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (m_Parent != null)
                m_Parent.m_Children.Remove(this);
            m_Parent = newParent;
            if (newParent != null)
                newParent.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform Find(string childName)
        {
            // Only direct children with the exact name match here; Unity's Find also takes a
            // slash-separated path to deeper descendants.
            return m_Children.Find(child => child.name == childName);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }

        public Vector3 TransformDirection(float x, float y, float z)
        {
            return rotation * new Vector3(x, y, z);
        }
    }
}
