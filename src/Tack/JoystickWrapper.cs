/*
 * Static input helpers that read a named axis from CrossPlatformInputManager first and fall back
 * to Unity's Input axis, so either the virtual controls or the standard axes can drive movement.
 */
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;

namespace Tack
{
    public class JoystickWrapper : MonoBehaviour
    {
        public static float GetAxisRaw(string s)
        {
            // A nonzero virtual value wins even when the standard axis is also nonzero; the two
            // are never added.
            float axisRaw = CrossPlatformInputManager.GetAxisRaw(s);
            if (axisRaw != 0)
            {
                return axisRaw;
            }
            axisRaw = Input.GetAxisRaw(s);
            if (axisRaw != 0)
            {
                return axisRaw;
            }
            return 0f;
        }
        public static bool hasInput()
        {
            // Movement input counts as present when either "Horizontal" or "Vertical" is nonzero
            // from either source.
            float lr = GetAxisRaw("Horizontal");
            float fb = GetAxisRaw("Vertical");
            if (lr != 0 || fb != 0)
            {
                return true;
            }
            return false;
        }
    }
}
