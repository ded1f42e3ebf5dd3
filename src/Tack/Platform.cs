using UnityEngine;

namespace Tack
{
    public class Platform : MonoBehaviour
    {
        public static bool isIos()
        {
#if UNITY_IOS
			return true; 
#endif
            return false;
        }
        public static bool isAndroid()
        {
#if UNITY_ANDROID
			return true;
#endif
            return false;
        }
        public static bool isPc()
        {
#if UNITY_STANDALONE
						return true;
#endif
            return false;
        }
    }
}
