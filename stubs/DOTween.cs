// Small working replacement of DG.Tweening (not the library's code): the tweens that the game
// starts run linearly over their duration on the engine stand-in's frames (scaled time), then call
// OnComplete. They are driven by a kept "[DOTween]" object, as the library does in Unity.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform m_target;
        internal float m_duration;
        internal float m_elapsed;
        internal Action<float> m_apply;
        internal TweenCallback m_onComplete;

        public Tween OnComplete(TweenCallback action)
        {
            m_onComplete = action;
            return this;
        }

        internal void Finish()
        {
            m_apply(1f);
            m_onComplete?.Invoke();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> s_tweens = new List<Tween>();
        static TweenRunner s_runner;

        internal static Tween Start(Transform target, float duration, Action<float> apply)
        {
            if (s_runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_runner = go.AddComponent<TweenRunner>();
            }
            Tween tween = new Tween { m_target = target, m_duration = duration, m_apply = apply };
            s_tweens.Add(tween);
            return tween;
        }

        /// <summary>Jumps the target's tweens to their end; answers how many there were.</summary>
        public static int Complete(object targetOrId)
        {
            List<Tween> done = s_tweens.FindAll(t => ReferenceEquals(t.m_target, targetOrId));
            s_tweens.RemoveAll(done.Contains);
            done.ForEach(t => t.Finish());
            return done.Count;
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween tween in Snapshot())
            {
                if (tween.m_target == null)
                {
                    DOTween.s_tweens.Remove(tween);
                    continue;
                }
                tween.m_elapsed += Time.deltaTime;
                if (tween.m_elapsed >= tween.m_duration)
                {
                    DOTween.s_tweens.Remove(tween);
                    tween.Finish();
                }
                else
                {
                    // Progress is passed on linearly, e.g. 0.5 s into a 2 s tween sets the value a
                    // quarter of the way. DOTween's default ease, OutQuad, would be further along
                    // at that point.
                    tween.m_apply(tween.m_elapsed / tween.m_duration);
                }
            }
        }

        static Tween[] Snapshot()
        {
            return DOTween.s_tweens.ToArray();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float start = target.localPosition.x;
            return DOTween.Start(target, duration, k =>
            {
                Vector3 p = target.localPosition;
                p.x = Mathf.Lerp(start, endValue, k);
                target.localPosition = p;
            });
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return DOTween.Start(target, duration, k => target.localPosition = Vector3.Lerp(start, endValue, k));
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return DOTween.Start(target, duration, k => target.localScale = Vector3.Lerp(start, endValue, k));
        }

        /// <summary>
        /// Lerps the local euler angles one component at a time. DOTween's DORotate tweens the
        /// world rotation and by default takes the shortest way, so from 350 to 10 degrees it turns
        /// 20 degrees there, but back 340 degrees here.
        /// </summary>
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localEulerAngles;
            return DOTween.Start(target, duration, k => target.localEulerAngles = Vector3.Lerp(start, endValue, k));
        }
    }
}
