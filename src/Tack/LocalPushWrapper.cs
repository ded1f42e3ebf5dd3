/*
 * Schedules and clears local notifications through NativeToolkit. Every notification uses the same
 * sound name, vibration setting and icon names, and takes its id from a static counter.
 */
using UnityEngine;

namespace Tack
{
    public class LocalPushWrapper : MonoBehaviour
    {
        private static string sound = "sound_notification";
        private static bool vibrate = true;
        public static int id = 0;
        public static LocalPushWrapper.Notification create()
        {
            return new LocalPushWrapper.Notification();
        }
        public static void clear()
        {
            id = 0;
            NativeToolkit.ClearAllLocalNotifications();
        }
        public static void setNotification(LocalPushWrapper.Notification n)
        {
            // The counter is incremented before use, so the first notification after clear, or
            // after a fresh process start, gets id 1; the static value is not saved anywhere.
            id++;
            NativeToolkit.ScheduleLocalNotification(n.title, n.message, id, n.minutes, sound, vibrate, "ic_notification", "ic_notification_large");  
        }
        public class Notification
        {
            public string title;
            public string message;
            /// <summary>
            /// The delay in minutes is passed to NativeToolkit unchanged.
            /// </summary>
            public int minutes;
        }
    }
}
