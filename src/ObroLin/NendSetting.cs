/*
 * Component holding nend settings: a banner prefab and interstitial API key and spot ID pairs for
 * each platform. getInterstitialAccount returns the iOS pair when Platform.isIos() is true and the
 * Android pair on any other platform.
 */
using UnityEngine;
using Tack;


namespace ObroLin {
    public class NendSetting : MonoBehaviour {

        public GameObject BANNER_PREFAB;
        public InterstitialAccount IOS_INTERSTITIAL;
        public InterstitialAccount AN_INTERSTITIAL;


        // バナー
        public GameObject getBannerPrefab() {
            return BANNER_PREFAB;
        }


        // インタースティシャル
        public InterstitialAccount getInterstitialAccount() {
            if (Platform.isIos()) {
                return IOS_INTERSTITIAL;
            }
            else {
                return AN_INTERSTITIAL;
            }
        }


        [System.SerializableAttribute]
        public class InterstitialAccount {
            public string API_KEY;
            public string SPOT_ID;
        }
    }
}
