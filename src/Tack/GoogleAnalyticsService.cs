/*
 * Singleton wrapper around GoogleAnalyticsForApps. init creates the tracker from profileId,
 * appname and appversion, and at that moment sends a "/boot/" screen view. Every screen view or
 * event afterwards is sent between a session start and a session end. m_ga is null until init
 * runs, so the send methods require init first.
 */
using UnityEngine;
using AnalyticsInternal;

namespace Tack
{
    public class GoogleAnalyticsService : SingletonMonoBehaviour<GoogleAnalyticsService>
    {
        public static GoogleAnalyticsService instance;
        public string appversion = "1.0.1";
        public bool autoConnect = true;
        public string profileId;
        public string appname;

        private GoogleAnalyticsForApps m_ga;

        public void init()
        {
            Connect();
        }

        public void SendScreenTitle(string screenTitle)
        {
            m_ga.TrackSession(true);
            m_ga.TrackAppview(screenTitle);
            m_ga.TrackSession(false);
        }

        public void SendEvent(string eventName)
        {
            // イベント記録
            string category = eventName;
            string label = "label";
            string action = "action";
            int value = 1;
            m_ga.TrackSession(true);
            // Only the category comes from the caller; every event carries the literal strings
            // "label" and "action" and the value 1.
            m_ga.TrackEvent(category, label, action, value);
            m_ga.TrackSession(false);
        }

        private void Connect()
        {
            // Later init calls do nothing, so changes to profileId, appname or appversion after
            // the first connect have no effect.
            if (m_ga == null)
            {
                m_ga = new GoogleAnalyticsForApps(this.profileId, this.appname, this.appversion, this);
                SendScreenTitle("/boot/");
            }
        }
    }
}
