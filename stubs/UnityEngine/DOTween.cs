// Stand-in for DOTween, not it: tweens that advance with the engine stand-in's game time, eased,
// and call OnComplete at their end.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear, InQuad
    }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        private Ease ease;
        private Action onComplete;

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            // Frames add up in floats, so a tween ends on the frame its duration is reached.
            float t = duration > 0 ? Math.Min(1, elapsed / duration + 1e-5f) : 1;
            apply(ease == Ease.InQuad ? t * t : t);
            if (t < 1)
            {
                return false;
            }
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tween To(Func<Vector2> getter, Action<Vector2> setter, Vector2 endValue, float duration)
        {
            Vector2 start = getter();
            return Play(null, duration, t => setter(start + (endValue - start) * t));
        }

        /// <summary>
        /// Stops the target's tweens; with complete, each first jumps to its end and calls OnComplete.
        /// </summary>
        public static void Kill(object target, bool complete = false)
        {
            foreach (Tween tween in tweens.FindAll(t => t.target == target))
            {
                tweens.Remove(tween);
                if (complete)
                {
                    tween.Advance(tween.duration);
                }
            }
        }

        internal static Tween Play(object target, float duration, Action<float> apply)
        {
            Tween tween = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tweens.Contains(tween) && tween.Advance(deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            Color start = target.color;
            return ToColor(target, start, new Color(start.r, start.g, start.b, endValue), duration, c => target.color = c);
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            Color start = target.color;
            return ToColor(target, start, new Color(start.r, start.g, start.b, endValue), duration, c => target.color = c);
        }

        public static Tween DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return ToColor(target, target.color, endValue, duration, c => target.color = c);
        }

        private static Tween ToColor(object target, Color start, Color end, float duration, Action<Color> setter)
        {
            return DOTween.Play(target, duration, t => setter(new Color(start.r + (end.r - start.r) * t, start.g + (end.g - start.g) * t, start.b + (end.b - start.b) * t, start.a + (end.a - start.a) * t)));
        }

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return DOTween.Play(target, duration, t => target.position = Vector3.Lerp(start, endValue, t));
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            return DOTween.Play(target, duration, t => target.localPosition = Vector3.Lerp(start, endValue, t));
        }

        /// <summary>
        /// Shakes around the start position, less and less, and ends there.
        /// </summary>
        public static Tween DOShakePosition(this Transform target, float duration, float strength, int vibrato)
        {
            Vector3 start = target.position;
            return DOTween.Play(target, duration, t =>
            {
                float angle = t * vibrato * 2 * Mathf.PI;
                target.position = t < 1 ? start + new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0) * strength * (1 - t) : start;
            });
        }

        /// <summary>
        /// Swings the scale by punch, less and less, and ends at the start scale.
        /// </summary>
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 start = target.localScale;
            return DOTween.Play(target, duration, t => target.localScale = t < 1 ? start + punch * (Mathf.Sin(t * Mathf.PI * (vibrato + 1)) * (1 - t)) : start);
        }
    }
}
