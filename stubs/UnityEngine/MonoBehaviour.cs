// Plain stand-in of Unity's MonoBehaviour, Time and frame loop (not the engine). EngineHost.Step is
// the host's part, not Unity API: it runs one frame as Unity orders it (Start, FixedUpdate, Update,
// due Invoke calls, LateUpdate, then the frame's destroys).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_started;
        internal readonly List<InvokeCall> m_invokes = new List<InvokeCall>();

        internal class InvokeCall
        {
            public string m_method;
            public float m_due;
            public float m_repeat;
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_invokes.Add(new InvokeCall { m_method = methodName, m_due = Time.time + time, m_repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            m_invokes.RemoveAll(c => c.m_method == methodName);
        }

        internal void RunDueInvokes()
        {
            foreach (InvokeCall call in m_invokes.ToList())
            {
                while (!m_destroyed && m_invokes.Contains(call) && call.m_due <= Time.time)
                {
                    if (call.m_repeat > 0)
                    {
                        call.m_due += call.m_repeat;
                    }
                    else
                    {
                        m_invokes.Remove(call);
                    }
                    Messages.Send(this, call.m_method);
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>The host's part (not Unity API): runs frames of the loaded scene.</summary>
    public static class EngineHost
    {
        /// <summary>Runs one frame of the given length in unscaled seconds.</summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;
            foreach (MonoBehaviour b in LoadedScene.Live().Where(b => !b.m_started))
            {
                b.m_started = true;
                Run(b, "Start");
            }
            Each("FixedUpdate");
            Each("Update");
            foreach (MonoBehaviour b in LoadedScene.Live())
            {
                b.RunDueInvokes();
            }
            Each("LateUpdate");
            foreach (Object o in Object.s_destroyQueue.ToList())
            {
                Object.DestroyImmediate(o);
            }
            Object.s_destroyQueue.Clear();
        }

        /// <summary>Runs frames of the given length until the seconds have passed.</summary>
        public static void Run(float seconds, float frame = 0.1f)
        {
            for (float t = 0; t < seconds - 0.0001f; t += frame)
            {
                Step(frame);
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in LoadedScene.Live())
            {
                Run(b, message);
            }
        }

        static void Run(MonoBehaviour b, string message)
        {
            if (b && b.isActiveAndEnabled)
            {
                Messages.Send(b, message);
            }
        }
    }
}
