// Plain stand-in of Unity's GameObject (not the engine): components, active flags and the
// lifecycle calls that Unity makes on adding, activating and destroying. A component asked for and
// absent is added, as the prefab that would have held it is not written.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_inScene;
        internal bool m_keep;

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return m_activeSelf; } }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy); }
        }

        internal bool InScene
        {
            get { return transform.root.gameObject.m_inScene; }
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            AttachSilently(transform);
            m_inScene = inScene;
            if (inScene)
            {
                LoadedScene.s_roots.Add(this);
            }
        }

        /// <summary>The active objects of the scene are searched; when none has the name, a new root is made.</summary>
        public static GameObject Find(string name)
        {
            // Unity's Find returns null in that case.
            return LoadedScene.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? new GameObject(name);
        }

        internal void AttachSilently(Component c)
        {
            c.m_gameObject = this;
            c.name = name;
            m_components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            AttachSilently(c);
            if (InScene && activeInHierarchy)
            {
                c.Wake(true);
            }
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            return m_components.FirstOrDefault(type.IsInstanceOfType) ?? AddComponent(type);
        }

        /// <summary>Self, then the children; when none holds T, T is added to self.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = FindInChildren<T>(transform);
            return found ?? AddComponent<T>();
        }

        static T FindInChildren<T>(Transform t) where T : Component
        {
            T own = t.gameObject.m_components.OfType<T>().FirstOrDefault();
            // Inactive children, and an inactive self, are searched too, while Unity's
            // GetComponentInChildren<T>() skips inactive objects unless it is asked to include
            // them.
            return own ?? t.m_children.Select(FindInChildren<T>).FirstOrDefault(c => c != null);
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_activeSelf = value;
            if (was != activeInHierarchy && InScene)
            {
                Activation(value);
            }
        }

        /// <summary>Awake (the first time) and OnEnable, or OnDisable, down the active part of the tree.</summary>
        internal void Activation(bool on)
        {
            foreach (Component c in m_components.ToList())
            {
                if (on)
                {
                    c.Wake(true);
                }
                else if (c is Behaviour b && b.m_awoken && b.enabled)
                {
                    Messages.Send(b, "OnDisable");
                }
            }
            foreach (Transform child in transform.m_children.ToList())
            {
                if (child.gameObject.m_activeSelf)
                {
                    child.gameObject.Activation(on);
                }
            }
        }

        internal void Kill()
        {
            if (m_destroyed)
            {
                return;
            }
            bool live = InScene && activeInHierarchy;
            foreach (Transform child in transform.m_children.ToList())
            {
                child.gameObject.Kill();
            }
            foreach (Component c in m_components.ToList())
            {
                c.End(live);
            }
            transform.Detach();
            LoadedScene.s_roots.Remove(this);
            m_destroyed = true;
        }

        internal void KillComponent(Component c)
        {
            c.End(InScene && activeInHierarchy);
            m_components.Remove(c);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        internal virtual void Wake(bool enable)
        {
        }

        internal virtual void End(bool live)
        {
            m_destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool m_awoken;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                if (m_awoken && m_gameObject.activeInHierarchy && m_gameObject.InScene)
                {
                    Messages.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject.activeInHierarchy; }
        }

        internal override void Wake(bool enable)
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Messages.Send(this, "Awake");
            }
            if (enable && m_enabled && !m_destroyed)
            {
                Messages.Send(this, "OnEnable");
            }
        }

        internal override void End(bool live)
        {
            if (m_destroyed)
            {
                return;
            }
            if (live && m_awoken && m_enabled)
            {
                Messages.Send(this, "OnDisable");
            }
            if (m_awoken)
            {
                Messages.Send(this, "OnDestroy");
            }
            m_destroyed = true;
        }
    }
}
