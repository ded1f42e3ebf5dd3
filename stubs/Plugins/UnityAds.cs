// Stand-in for the Unity Ads SDK: there is no ad network here; it prints what it would show.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool initialized;
        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Console.WriteLine("[Unity Ads] initialize game " + (gameId ?? "(none for this platform)"));
        }

        /// <summary>Ready once initialized.</summary>
        public static bool IsReady() => initialized;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[Unity Ads] show a video");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
