// Stand-in for the Nend ad SDK: the interstitial component on its plugin prefab prints what it would show.
using UnityEngine;

namespace NendUnityPlugin.AD
{
    public class NendAdInterstitial : MonoBehaviour
    {
        /// <summary>Set when the plugin prefab's copy wakes.</summary>
        public static NendAdInterstitial Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void Load(string apiKey, string spotId)
        {
            Platform.NendLog.Print("load an interstitial (api key " + apiKey + ", spot " + spotId + ")");
        }

        public void Show()
        {
            Platform.NendLog.Print("show the interstitial");
        }
    }
}

namespace NendUnityPlugin.Platform
{
    internal static class NendLog
    {
        internal static void Print(string what)
        {
            System.Console.WriteLine("[Nend] " + what);
        }
    }
}
