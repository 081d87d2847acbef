// Stand-in for DOTween (DG.Tweening), which no registry serves: a tween ends at once, at its end
// value, and its ease is kept for nothing.
using UnityEngine;

namespace DG.Tweening {
    public enum Ease { OutElastic }

    public class Tweener {
        public Tweener SetEase(Ease ease) { return this; }
    }

    public static class ShortcutExtensions {
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) {
            var position = target.position;
            position.y = endValue;
            target.position = position;
            return new Tweener();
        }
    }
}
