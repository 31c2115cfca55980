// Stand-in for DOTween (DG.Tweening): a rotation over frame time.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class ShortcutExtensions
    {
        /// <summary>Turns localRotation to endValue over duration seconds of frame time.</summary>
        public static void DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localRotation.eulerAngles;
            float elapsed = 0;
            Host.tickers.Add(() =>
            {
                elapsed += Time.deltaTime;
                float part = Math.Min(1f, elapsed / duration);
                target.localRotation = Quaternion.Euler(start + (endValue - start) * part);
                return part < 1f;
            });
        }
    }
}
