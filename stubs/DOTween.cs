// Stand-in for DOTween, which runs only inside Unity: a small working replacement of the tweens
// that the game uses, advanced by Engine.Frame. A tween whose target is destroyed dies with it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InCirc, InOutCirc }
    public enum PathType { CatmullRom }
    public enum RotateMode { FastBeyond360 }
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class Tween
    {
        internal Transform target;
        internal float duration;
        internal Action<float> apply;
        float elapsed;
        int loops = 1;
        Ease ease;
        Action onComplete;
        bool killed;

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetLoops(int loops) { this.loops = loops; return this; }
        public Tween OnComplete(Action action) { onComplete = action; return this; }
        public void Kill() => killed = true;

        // Returns true once the tween is over.
        internal bool Step(float deltaTime)
        {
            if (killed || (target != null && target.gameObject.destroyed)) return true;
            elapsed += deltaTime;
            bool done = elapsed >= duration * loops;
            float t = done ? 1 : elapsed % duration / duration;
            apply(ease == Ease.Linear ? t
                : ease == Ease.InCirc ? 1 - (float)Math.Sqrt(1 - t * t)
                : t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : ((float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1) / 2);
            if (done)
            {
                killed = true;
                onComplete?.Invoke();
            }
            return done;
        }
    }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Transform target, float duration, Action<float> apply)
        {
            var t = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        public static Tween ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            Color c = getter();
            return Add(null, duration, p => setter(new Color(c.r, c.g, c.b, c.a + (endValue - c.a) * p)));
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray()) if (t.Step(deltaTime)) tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode)
            => DOTween.Add(t, duration, p => t.rotation = Quaternion.Euler(endValue * p));

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = t.localScale;
            return DOTween.Add(t, duration, p => t.localScale = Vector3.Lerp(start, endValue, p));
        }

        public static Tween DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 start = t.position;
            return DOTween.Add(t, duration, p =>
            {
                float f = p * numJumps % 1;
                t.position = Vector3.Lerp(start, endValue, p) + new Vector3(0, jumpPower * 4 * f * (1 - f), 0);
            });
        }

        // A Catmull-Rom curve through every point, one segment an equal share of the time.
        public static Tween DOPath(this Transform t, Vector3[] path, float duration, PathType pathType)
        {
            var pts = (Vector3[])path.Clone();
            return DOTween.Add(t, duration, p =>
            {
                int n = pts.Length - 1;
                int i = Math.Min((int)(p * n), n - 1);
                float u = p * n - i;
                Vector3 a = pts[Math.Max(i - 1, 0)], b = pts[i], c = pts[i + 1], d = pts[Math.Min(i + 2, n)];
                t.position = (b * 2 + (c - a) * u + (a * 2 - b * 5 + c * 4 - d) * (u * u) + (b * 3 - a - c * 3 + d) * (u * u * u)) * 0.5f;
            });
        }
    }
}
