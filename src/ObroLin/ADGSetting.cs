/*
 * Component holding ADG location IDs for iOS and Android, one pair for banners and one for
 * interstitials, filled in the Inspector through the serializable nested classes. ADService reads
 * them through the two getters and copies them into ADGWrapper.
 */
using UnityEngine;

namespace ObroLin {
    public class ADGSetting : MonoBehaviour {

        public BannerAccount BANNER;
        public InterstitialAccount INTERSITIAL;


        // banner
        public BannerAccount getBannerAccount() {
            return BANNER;
        }


        // インタースティシャル
        public InterstitialAccount getInterstitialAccount() {
            return INTERSITIAL;
        }




        [System.SerializableAttribute]
        public class BannerAccount {
            public string IOS_ID;
            public string AN_ID;
        }
        [System.SerializableAttribute]
        public class InterstitialAccount {
            public string IOS_ID;
            public string AN_ID;
        }
    }
}
