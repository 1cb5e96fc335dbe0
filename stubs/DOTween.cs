// Stand-in for DOTween (DG.Tweening), which NuGet does not serve: a small working replacement of
// the two members the game calls. A tween steps with the host's frames (Frames).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Action onComplete;

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the transform from where it is to endValue, in a straight line, over that much
        /// frame time; OnComplete's callback runs on arrival.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Tweener tweener = new Tweener();
            Vector3 from = target.position;
            float elapsed = 0;
            Frames.tweens.Add(() =>
            {
                elapsed += Frames.deltaTime;
                float k = Math.Min(elapsed / duration, 1);
                target.position = new Vector3(from.x + (endValue.x - from.x) * k, from.y + (endValue.y - from.y) * k, from.z + (endValue.z - from.z) * k);
                if (k < 1)
                {
                    return true;
                }
                tweener.onComplete?.Invoke();
                return false;
            });
            return tweener;
        }
    }
}
