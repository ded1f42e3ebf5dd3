/*
 * Static pass-through to SocialConnector.Share; the two-argument form passes null as the image
 * path, sharing text and URL only.
 */
using UnityEngine;

namespace Tack
{
    public class ShareWrapper : MonoBehaviour
    {
        public static void share(string message, string url)
        {
            share(message, url, null);
        }
        public static void share(string message, string url, string imagePath)
        {
            SocialConnector.Share(message, url, imagePath);
        }
    }
}
