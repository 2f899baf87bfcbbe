// Replacement for the DOTween asset (DG.Tweening): the shortcut tweens the game's scripts call. A
// tween's target is the component it was called on; it takes its start value on its first tick,
// runs linearly on scaled time and ends with its target. The Add rotate modes add their rotation a
// step at a time, so tweens on one object sum.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed, last;
        internal bool begun, killed;
        internal Action begin;
        internal Action<float, float> apply;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// complete is ignored here, so killed tweens stop where they are; DOTween, with complete
        /// set, first sends them to their end values.
        /// </summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in tweens) if (ReferenceEquals(t.target, targetOrId) && !t.killed) { t.killed = true; n++; }
            return n;
        }

        internal static Tweener Add(UnityEngine.Object target, float duration, Action begin, Action<float, float> apply)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static void Tick(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.target == null) { t.killed = true; continue; }
                if (!t.begun) { t.begun = true; t.begin(); }
                else t.elapsed += deltaTime;
                float k = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.apply(k, t.last);
                t.last = k;
                if (k >= 1) t.killed = true;
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        // Moves the axes that mask marks, from where they are at the first tick to end.
        static Tweener Move(Transform t, bool local, Vector3 end, Vector3 mask, float duration)
        {
            Vector3 start = default;
            return DOTween.Add(t, duration, () => start = local ? t.localPosition : t.position, (k, _) =>
            {
                Vector3 now = local ? t.localPosition : t.position, v = Vector3.Lerp(start, end, k);
                v = new Vector3(mask.x != 0 ? v.x : now.x, mask.y != 0 ? v.y : now.y, mask.z != 0 ? v.z : now.z);
                if (local) t.localPosition = v; else t.position = v;
            });
        }

        static Tweener Rotate(Transform t, bool local, Vector3 end, RotateMode mode, float duration)
        {
            Quaternion start = default;
            return DOTween.Add(t, duration, () => start = local ? t.localRotation : t.rotation, (k, last) =>
            {
                Quaternion step = Quaternion.Euler(end * (k - last));
                if (mode == RotateMode.WorldAxisAdd) t.rotation = step * t.rotation;
                else if (mode == RotateMode.LocalAxisAdd) t.localRotation = t.localRotation * step;
                else if (local) t.localRotation = Quaternion.Slerp(start, Quaternion.Euler(end), k);
                else t.rotation = Quaternion.Slerp(start, Quaternion.Euler(end), k);
            });
        }

        /// <summary>
        /// snapping is ignored in this stub, while DOTween rounds the moved values to whole numbers
        /// when it is set.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => Move(target, false, endValue, Vector3.one, duration);
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, false, new Vector3(endValue, 0, 0), Vector3.right, duration);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, false, new Vector3(0, endValue, 0), Vector3.up, duration);
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, false, new Vector3(0, 0, endValue), Vector3.forward, duration);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => Move(target, true, endValue, Vector3.one, duration);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, true, new Vector3(endValue, 0, 0), Vector3.right, duration);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, true, new Vector3(0, endValue, 0), Vector3.up, duration);
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, true, new Vector3(0, 0, endValue), Vector3.forward, duration);
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, false, endValue, mode, duration);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, true, endValue, mode, duration);
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float start = 0;
            return DOTween.Add(target, duration, () => start = target.color.a, (k, _) =>
                target.color = new Color(target.color.r, target.color.g, target.color.b, start + (endValue - start) * k));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }
}
