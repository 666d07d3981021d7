// Plain stand-in of the Unity engine (not the engine): the object model, lifecycle and scene that
// the game's scripts use, so that they run outside Unity. Scenes and prefabs are not written, so
// every lookup of what a scene or prefab would hold makes a blank object on first ask.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        internal static readonly List<Object> s_destroyQueue = new List<Object>();

        public string name { get; set; }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        // Unity's null rules: a destroyed object compares equal to null and is false.
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Clones a GameObject tree: names, active flags and component types.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = CloneTree(source, null);
            clone.name = source.name + "(Clone)";
            clone.m_inScene = true;
            LoadedScene.s_roots.Add(clone);
            if (clone.activeInHierarchy)
            {
                clone.Activation(true);
            }
            return original is GameObject ? clone : clone.GetComponent(original.GetType());
        }

        static GameObject CloneTree(GameObject source, Transform parent)
        {
            GameObject go = new GameObject(source.name, false);
            go.m_activeSelf = source.m_activeSelf;
            go.tag = source.tag;
            if (parent != null)
            {
                go.transform.m_parent = parent;
                parent.m_children.Add(go.transform);
            }
            Transform from = source.transform;
            go.transform.localPosition = from.localPosition;
            go.transform.localEulerAngles = from.localEulerAngles;
            go.transform.localScale = from.localScale;
            foreach (Component c in source.m_components.Where(c => !(c is Transform)))
            {
                go.AttachSilently((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform child in from.m_children)
            {
                CloneTree(child.gameObject, go.transform);
            }
            return go;
        }

        /// <summary>Destroys at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                s_destroyQueue.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
            {
                go.Kill();
            }
            else if (obj is Component c && c)
            {
                c.gameObject.KillComponent(c);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.m_keep = true;
        }
    }

    /// <summary>The roots of the one loaded scene.</summary>
    internal static class LoadedScene
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();

        internal static IEnumerable<GameObject> All()
        {
            Stack<Transform> open = new Stack<Transform>(s_roots.Select(g => g.transform).Reverse());
            while (open.Count > 0)
            {
                Transform t = open.Pop();
                yield return t.gameObject;
                for (int i = t.m_children.Count - 1; i >= 0; i--)
                {
                    open.Push(t.m_children[i]);
                }
            }
        }

        /// <summary>A snapshot of the enabled behaviours on active objects of the scene.</summary>
        internal static List<MonoBehaviour> Live()
        {
            return All().ToList().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message method by name, private ones and those of base classes too.</summary>
        internal static void Send(Component target, string message)
        {
            Type type = target.GetType();
            if (!s_cache.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                        BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_cache[(type, message)] = method;
            }
            try
            {
                method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
