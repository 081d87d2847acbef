/*
 * While animating, Update sets the scale to 1 + pulseScale·sin(t·pulseSpeed), which swings between
 * 0.9 and 1.1 with a 2π/4 ≈ 1.57 s cycle at the defaults. stopAnimation resets time and scale to
 * rest.
 */
using UnityEngine;

namespace NewLogic.ui {
    /// <summary>
    /// The try-new-skin button: it pulses between startAnimation and stopAnimation.
    /// </summary>
    public class TryNewSkinButton : MonoBehaviour {
        [SerializeField] private float pulseSpeed = 4f;
        [SerializeField] private float pulseScale = 0.1f;

        private bool animating;
        private float t;

        public void startAnimation() {
            animating = true;
        }

        public void stopAnimation() {
            animating = false;
            t = 0;
            transform.localScale = Vector3.one;
        }

        private void Update() {
            if (!animating) {
                return;
            }
            t += Time.deltaTime;
            transform.localScale = Vector3.one * (1 + pulseScale * Mathf.Sin(t * pulseSpeed));
        }
    }
}
