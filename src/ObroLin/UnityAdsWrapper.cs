/*
 * Static helper around UnityEngine.Advertisements. init starts the SDK with UNITY_ADS_ID when the
 * platform is supported, canPlay requires both support and readiness, and play shows the default
 * placement and reduces its result to a bool.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;


namespace ObroLin {
    public class UnityAdsWrapper : MonoBehaviour {

        // unityad game id
        public static string UNITY_ADS_ID;


        public static void init() {
            if (Advertisement.isSupported) {
                // The second argument is testMode, so the real ad mode is used.
                Advertisement.Initialize(UNITY_ADS_ID, false);
            }
        }


        public static bool canPlay() {
            if (Advertisement.isSupported && Advertisement.IsReady()) {
                return true;
            }
            else {
                return false;
            }
        }

        public static void play(System.Action<bool> callback) {
            ShowOptions op = new ShowOptions();
            op.resultCallback = (ShowResult res) => {
				// Only Finished counts as success; Skipped and Failed both report false.
				if(res == ShowResult.Finished) {
                    callback(true);
                }
                else {
                    callback(false);
                }
            };

            Advertisement.Show(null, op);
        }
    }

}
