// Replacement for the Standard Assets' CrossPlatformInputManager: a real table of virtual axes.
using System.Collections.Generic;

namespace UnitySampleAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        /// <summary>An axis nobody set reads 0.</summary>
        public static float GetAxisRaw(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0f;
        }
    }
}
