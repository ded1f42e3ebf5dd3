/*
 * Component storing Unity Ads game IDs from the Inspector. getId checks Platform.isIos first and
 * returns the iOS ID, otherwise returns the Android ID when Platform.isAndroid holds, and returns
 * null in every other case.
 */
using UnityEngine;
using Tack;


namespace ObroLin {
    public class UnityAdsSetting : MonoBehaviour {
        public MovieAccount movieAccount;
        
        // get game id for current platform
        public string getId() {
            if(Platform.isIos()) {
                return movieAccount.IOS_ID;
            }
            else if(Platform.isAndroid()) {
                return movieAccount.AN_ID;
            }
            else {
                return null;
            }
        }


        [System.SerializableAttribute]
        public class MovieAccount {
            public string IOS_ID;
            public string AN_ID;
        }
    }
}
