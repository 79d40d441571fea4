// A small working replacement of DOTween, not DOTween itself: the two tweens that the game's scripts
// call, each moving its value linearly from where it is to the end value over the duration, a step
// each frame of game time.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
    public static class ShortcutExtensions {
        public static void DOMoveY(this Transform target, float endValue, float duration) {
            float from = target.position.y;
            Tween(target, duration, t => {
                var position = target.position;
                target.position = new Vector3(position.x, from + (endValue - from) * t, position.z);
            });
        }

        public static void DOColor(this Text target, Color endValue, float duration) {
            var from = target.color;
            Tween(target, duration, t => target.color = new Color(
                from.r + (endValue.r - from.r) * t,
                from.g + (endValue.g - from.g) * t,
                from.b + (endValue.b - from.b) * t,
                from.a + (endValue.a - from.a) * t));
        }

        private static void Tween(Component target, float duration, Action<float> apply) {
            var tween = target.gameObject.AddComponent<TweenRunner>();
            tween.start = Time.time;
            tween.duration = duration;
            tween.apply = apply;
        }
    }

    /// <summary>
    /// Steps one tween each frame on the tweened object, and dies with it.
    /// </summary>
    internal class TweenRunner : MonoBehaviour {
        internal float start;
        internal float duration;
        internal Action<float> apply;

        private void Update() {
            if (apply == null) {
                return;
            }
            float t = duration > 0 ? Math.Clamp((Time.time - start) / duration, 0, 1) : 1;
            apply(t);
            if (t >= 1) {
                apply = null;
            }
        }
    }
}
