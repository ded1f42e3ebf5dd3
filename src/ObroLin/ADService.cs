/*
 * Singleton that picks an ad network for each format (banner, interstitial, movie) and routes
 * calls to the matching wrapper. Each use method records its type and instantiates one random
 * prefab from adsetting_prefabs, whose setting component supplies the account IDs. The show and
 * play methods later switch on the recorded type. A use method must run before its show or play
 * counterpart, because the settings object is only created there. Types with no matching case do
 * nothing.
 */
using UnityEngine;
using Tack;


namespace ObroLin {
    // 広告の一括バージョンアップに利用できるサービス
    public class ADService : SingletonMonoBehaviour<ADService> {

        // 広告タイプ
        public enum TYPE {
            NEND = 0,
            ADG = 1,
            UNITY_ADS = 2,
        }
        // NENDは唯一の初期化にプラグインが必要
        public GameObject nend_intersitial_plugin;


        // users
        public GameObject[] adsetting_prefabs;


        // 呼び出し先の広告機能
        private GameObject bannerObject;
        private GameObject interstitialObject;
        private GameObject movieObject;
        
        //タイプ
        private TYPE _bannerType;
        private TYPE _interstitialType;
        private TYPE _movieType;


        public void useBanner(TYPE type) {
            _bannerType = type;
            // The int overload of Random.Range excludes the max, so with three prefabs the index
            // is 0, 1 or 2. With an empty array the index is 0 and the lookup throws.
            int index = UnityEngine.Random.Range(0, adsetting_prefabs.Length);
            bannerObject = Instantiate(adsetting_prefabs[index]);
        }


        public void useInterstitial(TYPE type) {
            _interstitialType = type;
            int index = UnityEngine.Random.Range(0, adsetting_prefabs.Length);
            interstitialObject = Instantiate(adsetting_prefabs[index]);

            switch (_interstitialType) {
                case TYPE.NEND:
                    
                    // プラグインを呼び出しnend_intersitial初期化
                    Instantiate(nend_intersitial_plugin);
                    // The chosen prefab must carry a NendSetting. Its platform-specific key and
                    // spot ID go into NendWrapper's statics before initInterstitial passes them to
                    // Load.
                    var _nend_data = interstitialObject.GetComponent<NendSetting>().getInterstitialAccount();
                    NendWrapper.API_KEY = _nend_data.API_KEY;
                    NendWrapper.SPOT_ID = _nend_data.SPOT_ID;
                    NendWrapper.initInterstitial();
                break;
                case TYPE.ADG:
                    // ADG reads both platform IDs from the same prefab's ADGSetting, and
                    // ADGWrapper then passes them on to ADGUnitySDK.
                    var _adg_data = interstitialObject.GetComponent<ADGSetting>().getInterstitialAccount();
                    ADGWrapper.IOSInterLocationID = _adg_data.IOS_ID;
                    ADGWrapper.AndroidInterLocationID = _adg_data.AN_ID;
                    ADGWrapper.initInterstitial();
                    break;
                default:
                break;
            }

        }


        public void useMovie(TYPE type) {
            _movieType = type;
            int index = UnityEngine.Random.Range(0, adsetting_prefabs.Length);
            movieObject = Instantiate(adsetting_prefabs[index]);

            switch (_movieType) {
                case TYPE.UNITY_ADS:
                    // getId gives null outside iOS and Android, and init then hands that value to
                    // Initialize when Advertisement.isSupported is true.
                    UnityAdsWrapper.UNITY_ADS_ID = movieObject.GetComponent<UnityAdsSetting>().getId();
                    UnityAdsWrapper.init();
                    break;
                default:
                break;
            }
        }


        public void showBanner() {
            Debug.Log("Show Banner");

            switch (_bannerType) {
                case TYPE.NEND:
                    // For NEND, showing a banner instantiates the configured prefab, so each call
                    // adds another instance.
                    GameObject prefab = bannerObject.GetComponent<NendSetting>().getBannerPrefab();
                    Instantiate(prefab);
                    break;
                case TYPE.ADG:
                    var _adg_data = bannerObject.GetComponent<ADGSetting>().getBannerAccount();
                    ADGWrapper.IOSLocationID = _adg_data.IOS_ID;
                    ADGWrapper.AndroidLocationID = _adg_data.AN_ID;
                    // For ADG the banner is initialised here rather than in useBanner, so every
                    // showBanner call runs initBanner again.
                    ADGWrapper.initBanner();
                break;
                default:
                    break;
            }

        }


        public void showInterstitial() {
            Debug.Log("Show Interstitial");

            switch (_interstitialType) {
                case TYPE.NEND:
                    NendWrapper.showInterstitial();
                break;
                case TYPE.ADG:
                    ADGWrapper.showInterstitial();
                break;
                default:
                    break;
            }

        }


        /// <summary>
        /// The callback may be null. With Unity Ads it receives true only for a finished video and
        /// false when no ad is ready. For other movie types it is never called.
        /// </summary>
        public void playMovie(System.Action<bool> callback = null) {
            Debug.Log("Play Movie");
            Debug.Log(_movieType);

            switch (_movieType) {
                case TYPE.UNITY_ADS:
                    Debug.Log(UnityAdsWrapper.canPlay());
                    
                    if (UnityAdsWrapper.canPlay()) {
                        UnityAdsWrapper.play((bool res) => {
                            
                            if (callback != null) {
                                callback(res);
                            }
                        });
                    } else {
                        if (callback != null) {
                            callback(false);
                        }
                    }

                    break;
                default:
                    break;
            }

        }

    }
}
