// Stand-in for DOTween (DG.Tweening): tweens that run with the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only seven eases here, while DOTween's Ease also has whole families such as Sine, Expo and
    /// Elastic.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
        InCubic,
        OutCubic,
        InBack,
        OutBack
    }

    public abstract class Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed;
    }

    /// <summary>A tween from the value at its first frame to its end over its duration.</summary>
    public class Tweener : Tween
    {
        private readonly Object _target;
        private readonly float _duration;
        private readonly Action _begin;
        private readonly Action<float, float> _apply;
        private float _elapsed;
        private float _applied;
        private bool _begun;

        internal Tweener(Object target, float duration, Action begin, Action<float, float> apply)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            _apply = apply;
            DOTween.Active.Add(this);
        }

        /// <summary>Advances the tween; true once it has ended.</summary>
        internal bool Advance(float deltaTime)
        {
            if (killed || _target == null)
                return true;
            if (!_begun)
            {
                _begun = true;
                _begin?.Invoke();
            }
            else
                _elapsed += deltaTime;
            float t = _duration <= 0f ? 1f : Math.Min(1f, _elapsed / _duration);
            float eased = DOTween.Evaluate(ease, t);
            _apply(eased, _applied);
            _applied = eased;
            if (t < 1f)
                return false;
            killed = true;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> Active = new List<Tweener>();

        static DOTween()
        {
            EngineLoop.Tick += () =>
            {
                foreach (Tweener tween in Active.ToList())
                {
                    if (tween.Advance(Time.deltaTime))
                        Active.Remove(tween);
                }
            };
            EngineLoop.Resetting += Active.Clear;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InBack:
                    return t * t * ((back + 1f) * t - back);
                case Ease.OutBack:
                    float u = t - 1f;
                    return u * u * ((back + 1f) * u + back) + 1f;
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }

        /// <summary>A tween that moves a value from where it is when the tween starts to the end value.</summary>
        internal static Tweener To<T>(Object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default;
            return new Tweener(target, duration, () => start = get(), (eased, _) => set(lerp(start, end, eased)));
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        internal static float Lerp(float a, float b, float t) => a + (b - a) * t;
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here and in the other moves, while in DOTween true rounds the
        /// tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.position, v => target.position = v, endValue, duration, DOTween.Lerp);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            DOTween.To(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z),
                endValue, duration, DOTween.Lerp);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration, DOTween.Lerp);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Adds its share of the move each frame, so several blendable moves add up.</summary>
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false) =>
            new Tweener(target, duration, null, (eased, applied) => target.position += byValue * (eased - applied)) { ease = Ease.OutQuad };

        /// <summary>Shakes the scale by the punch, fading out, and ends back at the start.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = default;
            return new Tweener(target, duration, () => start = target.localScale, (t, _) =>
            {
                float wave = t >= 1f ? 0f : (float)Math.Sin(t * Math.PI * vibrato) * (1f - t) * (t < 0.5f / vibrato ? 1f : elasticity);
                target.localScale = start + punch * wave;
            }) { ease = Ease.Linear };
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.To(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a),
                endValue, duration, DOTween.Lerp);
    }

    public static class ShortcutExtensionsTk2d
    {
        public static Tweener DOFade(this tk2dBaseSprite target, float endValue, float duration) =>
            DOTween.To(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a),
                endValue, duration, DOTween.Lerp);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
