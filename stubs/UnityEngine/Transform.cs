// Stand-in for the game engine (Unity): position, scale and place in the hierarchy. Rotation only
// turns the up axis; positions compose with the parents' positions and scales.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The rotation field is the world rotation itself: a parent's rotation neither turns a child's
    /// position nor combines with the child's rotation, whereas in Unity both compose down the
    /// hierarchy.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (m_parent == null)
                {
                    return localScale;
                }
                Vector3 parentScale = m_parent.lossyScale;
                return new Vector3(parentScale.x * localScale.x, parentScale.y * localScale.y, parentScale.z * localScale.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (m_parent == null)
                {
                    return localPosition;
                }
                Vector3 scale = m_parent.lossyScale;
                return m_parent.position + new Vector3(localPosition.x * scale.x, localPosition.y * scale.y, localPosition.z * scale.z);
            }
            set
            {
                if (m_parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 scale = m_parent.lossyScale;
                Vector3 offset = value - m_parent.position;
                localPosition = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
            }
        }

        public Vector3 up => rotation * Vector3.up;

        public int childCount => m_children.Count;

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public void SetParent(Transform p_parent)
        {
            SetParent(p_parent, true);
        }

        public void SetParent(Transform p_parent, bool worldPositionStays)
        {
            if (p_parent == m_parent)
            {
                return;
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;

            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            else
            {
                Engine.s_roots.Remove(gameObject);
            }
            m_parent = p_parent;
            if (p_parent != null)
            {
                p_parent.m_children.Add(this);
            }
            else if (!gameObject.m_isPrefab)
            {
                Engine.s_roots.Add(gameObject);
            }

            if (worldPositionStays)
            {
                position = worldPosition;
                // Unity's worldPositionStays also keeps the world rotation; here only position and
                // scale are kept.
                Vector3 parentScale = p_parent == null ? Vector3.one : p_parent.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                Engine.HierarchyChanged(gameObject, !wasActive);
            }
        }

        public void SetAsLastSibling()
        {
            List<Transform> siblings = m_parent != null ? m_parent.m_children : null;
            if (siblings != null)
            {
                siblings.Remove(this);
                siblings.Add(this);
            }
            else if (Engine.s_roots.Remove(gameObject))
            {
                Engine.s_roots.Add(gameObject);
            }
        }

        /// <summary>
        /// Moves along the object's own axes; its scale is ignored.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? 0f : value / by;
        }
    }
}
