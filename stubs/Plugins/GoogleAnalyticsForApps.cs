// Stand-in for Google Analytics for apps: there is no analytics server here; it prints each hit.
using System;
using UnityEngine;

namespace AnalyticsInternal
{
    public class GoogleAnalyticsForApps
    {
        public GoogleAnalyticsForApps(string profileId, string appName, string appVersion, MonoBehaviour owner)
        {
            Console.WriteLine("[Analytics] connect " + profileId + " (" + appName + " " + appVersion + ")");
        }

        public void TrackSession(bool start) { }

        public void TrackAppview(string screen)
        {
            Console.WriteLine("[Analytics] screen " + screen);
        }

        public void TrackEvent(string category, string label, string action, int value)
        {
            Console.WriteLine("[Analytics] event " + category + " " + action + " " + label + " " + value);
        }
    }
}
