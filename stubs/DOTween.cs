// Stand-in for DOTween (DG.Tweening): each tween brings a transform to its target over the
// duration in game time, run by the engine stand-in after Update. Not DOTween's code.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static void To<T>(Transform t, T start, T end, float duration, Func<T, T, float, T> lerp, Action<T> set)
        {
            float elapsed = 0;
            Engine.tweens.Add(() =>
            {
                if (t == null) return false;
                elapsed += Time.deltaTime;
                set(lerp(start, end, Math.Min(1, elapsed / duration)));
                return elapsed < duration;
            });
        }

        public static void DOMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, t.position, endValue, duration, Vector3.Lerp, v => t.position = v);
        public static void DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, t.localPosition, endValue, duration, Vector3.Lerp, v => t.localPosition = v);
        public static void DOLocalMoveY(this Transform t, float endValue, float duration) =>
            To(t, t.localPosition.y, endValue, duration, (a, b, k) => a + (b - a) * k, y => t.localPosition.y = y);
        public static void DOLocalRotateQuaternion(this Transform t, Quaternion endValue, float duration) =>
            To(t, t.localRotation, endValue, duration, Quaternion.Slerp, q => t.localRotation = q);
    }
}
