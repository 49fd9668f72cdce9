// Stand-in for DOTween (DG.Tweening), a Unity asset that is not served: float tweens of a
// transform's position and scale, with eases, delays and completion callbacks. A tween takes its
// start value when its delay ends and advances each frame by Time.deltaTime.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, InBack, OutBack, InOutQuint }

    public class Tweener
    {
        internal static readonly List<Tweener> running = new List<Tweener>();
        const float back = 1.70158f;

        readonly Func<float> get;
        readonly Action<float> set;
        readonly float end, duration;
        float start, delay, elapsed;
        bool started;
        Ease ease = Ease.OutQuad;
        Action onComplete;

        internal Tweener(Func<float> get, Action<float> set, float end, float duration)
        {
            (this.get, this.set, this.end, this.duration) = (get, set, end, duration);
            running.Add(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener OnComplete(Action action) { onComplete = action; return this; }

        internal static void UpdateAll()
        {
            foreach (var tween in running.ToList())
            {
                tween.elapsed += Time.deltaTime;
                if (tween.elapsed < tween.delay) continue;
                if (!tween.started) (tween.started, tween.start) = (true, tween.get());
                var t = tween.duration <= 0 ? 1 : Math.Min(1, (tween.elapsed - tween.delay) / tween.duration);
                tween.set(tween.start + (tween.end - tween.start) * Evaluate(tween.ease, t));
                if (t < 1) continue;
                running.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }

        static float Evaluate(Ease ease, float t) => ease switch
        {
            Ease.InBack => (back + 1) * t * t * t - back * t * t,
            Ease.OutBack => 1 + (back + 1) * MathF.Pow(t - 1, 3) + back * MathF.Pow(t - 1, 2),
            Ease.InOutQuint => t < 0.5f ? 16 * MathF.Pow(t, 5) : 1 - MathF.Pow(2 - 2 * t, 5) / 2,
            _ => 1 - (1 - t) * (1 - t),
        };
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float endValue, float duration) => Move(target, 0, endValue, duration);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) => Move(target, 1, endValue, duration);
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration) => Move(target, 2, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            new Tweener(() => target.localPosition.y, v => target.localPosition = new Vector3(target.localPosition.x, v, target.localPosition.z), endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            new Tweener(() => target.localScale.x, v => target.localScale = Vector3.one * v, endValue, duration);

        static Tweener Move(Transform target, int axis, float endValue, float duration) => new Tweener(() => target.position[axis], v =>
        {
            var p = target.position;
            target.position = new Vector3(axis == 0 ? v : p.x, axis == 1 ? v : p.y, axis == 2 ? v : p.z);
        }, endValue, duration);
    }
}
