/*
 * Static pass-through to NendAdInterstitial. initInterstitial loads an ad with the API_KEY and
 * SPOT_ID statics, which must be assigned first, and showInterstitial displays it.
 */
using UnityEngine;
using NendUnityPlugin.Platform;

namespace ObroLin {
    public class NendWrapper : MonoBehaviour {

        public static string API_KEY;
        public static string SPOT_ID;

        // Launch Interstitial Ad
        public static void initInterstitial() {
            // 広告枠作る処理
            NendUnityPlugin.AD.NendAdInterstitial.Instance.Load(API_KEY, SPOT_ID);

            // NOTE: このメソッドはコールされなければ広告は表示されませんので、実行してください。
        }

        // Show Interstitial Ad
        public static void showInterstitial () {
            NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
        }
    }
}
