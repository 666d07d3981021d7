// Plain stand-in of Unity's Transform (not the engine): a parent, children and local values only,
// no world space. Rotate(euler) and RotateAroundLocal(axis, radians) both add to the local euler
// angles (the latter adds the axis direction times the angle in degrees); no quaternion maths.
// Find(path) makes the missing part of the path as blank children, as the prefab is not written.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>Local values are kept either way, as there is no world space here.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            GameObject go = gameObject;
            bool inScene = go.InScene;
            bool wasActive = inScene && go.activeInHierarchy;
            Detach();
            LoadedScene.s_roots.Remove(go);
            m_parent = p;
            if (p != null)
            {
                p.m_children.Add(this);
            }
            else if (inScene)
            {
                go.m_inScene = true;
                LoadedScene.s_roots.Add(go);
            }
            bool isActive = go.InScene && go.activeInHierarchy;
            if (wasActive != isActive)
            {
                go.Activation(isActive);
            }
        }

        internal void Detach()
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
                m_parent = null;
            }
        }

        /// <summary>Finds a child by path (a/b/c), inactive ones too, making the missing part of the chain.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = current.m_children.Find(c => c.gameObject.name == part);
                if (next == null)
                {
                    next = new GameObject(part, false).transform;
                    next.m_parent = current;
                    current.m_children.Add(next);
                    if (current.gameObject.InScene && current.gameObject.activeInHierarchy)
                    {
                        next.gameObject.Activation(true);
                    }
                }
                current = next;
            }
            return current;
        }

        public void Rotate(Vector3 eulers)
        {
            localEulerAngles += eulers;
        }

        public void RotateAroundLocal(Vector3 axis, float angle)
        {
            localEulerAngles += axis.normalized * (angle * Mathf.Rad2Deg);
        }
    }
}
