// Stand-in for the engine's transforms: a tree of positions, where a position is the parent's plus
// its own (no rotation or scale is applied to children).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized]
        internal Transform m_parent;
        [NonSerialized]
        internal List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent => m_parent;

        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.position + localPosition;
            set => localPosition = m_parent == null ? value : value - m_parent.position;
        }

        public int childCount => m_children.Count;

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            m_parent?.m_children.Remove(this);
            m_parent = newParent;
            newParent?.m_children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.ActivityChanged(gameObject, wasActive);
        }

        public void SetAsLastSibling()
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
                m_parent.m_children.Add(this);
            }
        }
    }

    /// <summary>
    /// The transform of a UI object; its pivot is its centre and its anchored position is its local
    /// position.
    /// </summary>
    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 sizeDelta;

        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
            {
                sizeDelta.x = size;
            }
            else
            {
                sizeDelta.y = size;
            }
        }
    }
}
