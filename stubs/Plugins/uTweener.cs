// Replacement for the uTools tweens uTweenPosition (a RectTransform's localPosition) and uTweenScale (localScale):
// they move the value from `from` to `to` over `duration` seconds of game time along the ease of `easeType`.
using UnityEngine;

namespace uTools
{
    public abstract class uTweener : MonoBehaviour
    {
        public Vector3 from;
        public Vector3 to;
        public float duration = 1f;
        public EaseType easeType = EaseType.linear;
        private float elapsed;
        private int direction;

        public void Reset()
        {
            elapsed = 0;
            direction = 0;
        }
        public void Play()
        {
            Play(PlayDirection.Forward);
        }
        public void Play(PlayDirection dir)
        {
            direction = dir == PlayDirection.Toggle ? (direction < 0 ? 1 : -1) : (int)dir;
            elapsed = 0;
            enabled = true;
            _apply(0);
        }
        private void Update()
        {
            if (direction == 0) return;
            elapsed += Time.deltaTime;
            _apply(duration > 0 ? Mathf.Clamp(elapsed / duration, 0, 1) : 1);
            if (elapsed >= duration) direction = 0;
        }
        private void _apply(float t)
        {
            if (direction < 0) t = 1 - t;
            Apply(Vector3.LerpUnclamped(from, to, Ease(easeType, t)));
        }
        protected abstract void Apply(Vector3 value);

        /// <summary>The eases the game uses; any other type runs linear.</summary>
        private static float Ease(EaseType type, float t)
        {
            const float s = 1.70158f;
            switch (type)
            {
                case EaseType.easeInBack:
                    return t * t * ((s + 1) * t - s);
                case EaseType.easeOutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case EaseType.easeInOutBack:
                    const float s2 = s * 1.525f;
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
                    t -= 2;
                    return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
                case EaseType.easeOutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return t;
            }
        }
    }

    public class uTweenPosition : uTweener
    {
        protected override void Apply(Vector3 value)
        {
            GetComponent<RectTransform>().localPosition = value;
        }
    }

    public class uTweenScale : uTweener
    {
        protected override void Apply(Vector3 value)
        {
            transform.localScale = value;
        }
    }
}
