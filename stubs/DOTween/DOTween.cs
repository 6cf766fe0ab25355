// Stand-in for DOTween (DG.Tweening): DOMove and DOPunchScale as real tweens on scaled time, driven each frame
// by one hidden persistent behaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Transform target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal Action finish;
    }

    public static class ShortcutExtensions
    {
        /// <summary>Eases out (quadratic) from the current position and ends exactly on endValue.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 start = target.position;
            return TweenRunner.Add(new Tweener
            {
                target = target, duration = duration,
                apply = t => target.position = start + (endValue - start) * (t * (2 - t)),
                finish = () => target.position = endValue
            });
        }

        /// <summary>Punches the scale towards start + punch, vibrating vibrato times with a fading swing, and ends back on the start scale.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = target.localScale;
            return TweenRunner.Add(new Tweener
            {
                target = target, duration = duration,
                apply = t => target.localScale = start + punch * ((1 - t) * Mathf.Sin(t * Mathf.PI * (vibrato + 1)) * (t < 0.5f ? 1 : elasticity)),
                finish = () => target.localScale = start
            });
        }
    }

    class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Tweener tween)
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.target == null) { tweens.Remove(tween); continue; }
                tween.elapsed += Time.deltaTime;
                if (tween.elapsed >= tween.duration) { tween.finish(); tweens.Remove(tween); }
                else tween.apply(tween.elapsed / tween.duration);
            }
        }
    }
}
