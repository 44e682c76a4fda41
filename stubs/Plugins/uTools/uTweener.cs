// Stands in for uTools' uTweener, the base of the uTools tweens: enabling it runs it from the start over
// `duration` seconds of unscaled time (so a close animation also runs while the game is paused with
// Time.timeScale 0), then it fires `onFinished` (every listener) and disables itself.
using UnityEngine;
using UnityEngine.Events;

namespace uTools
{
    public class uTweener : MonoBehaviour
    {
        public float duration = 1f;
        public UnityEvent onFinished = new UnityEvent();

        float elapsed;

        protected virtual void OnEnable()
        {
            elapsed = 0f;
            OnUpdate(0f);
        }

        protected virtual void Update()
        {
            elapsed += Time.unscaledDeltaTime;
            float factor = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            OnUpdate(factor);
            if (factor < 1f) return;
            enabled = false;
            onFinished.Invoke();
        }

        // Applies the tween at factor (0 at the start, 1 at the end); the base tween only keeps time.
        protected virtual void OnUpdate(float factor) { }
    }
}
