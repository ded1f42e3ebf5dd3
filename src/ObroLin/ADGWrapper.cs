/*
 * Static bridge that copies location IDs and layout options into ADGUnitySDK and then starts a
 * banner or an interstitial. ADService overwrites the four static ID fields before calling
 * initBanner or initInterstitial. The placeholder defaults stay in use only when these methods are
 * called directly.
 */
using UnityEngine;
using System;
using NendUnityPlugin.Platform;

namespace ObroLin {
    public class ADGWrapper : MonoBehaviour {

        // banner
        public static string IOSLocationID = "YOUR_IOS_BANNER_LOCATION_ID";

        public static string AndroidLocationID = "YOUR_ANDROID_BANNER_LOCATION_ID";


        // インタースティシャル
        public static string IOSInterLocationID = "YOUR_IOS_INTERSTITIAL_LOCATION_ID";

        public static string AndroidInterLocationID = "YOUR_ANDROID_INTERSTITIAL_LOCATION_ID";


        // Launch Banner Ad
        public static void initBanner () {
            ADGUnitySDK.IOSLocationID = IOSLocationID;
            ADGUnitySDK.AndroidLocationID = AndroidLocationID;//android appid
            ADGUnitySDK.AdType = "SP";//デフォルト "MREC"
            ADGUnitySDK.X = 0;
            ADGUnitySDK.Y = 0;
            ADGUnitySDK.IsIOSEasyPosition = true;//Note:Ver.3.6.0以降
            ADGUnitySDK.Horizontal = "CENTER";
            ADGUnitySDK.Vertical = "BOTTOM";
            // ADGUnitySDK is given this GameObject name as its message target, so the banner and
            // interstitial setups both point at the same AppManager object.
            ADGUnitySDK.MessageObjName = "AppManager";
            ADGUnitySDK.initADG ();
        }


        // Launch Interstitial Ad
        public static void initInterstitial() {
            ADGUnitySDK.IOSInterLocationID = IOSInterLocationID;
            ADGUnitySDK.AndroidInterLocationID = AndroidInterLocationID;
            ADGUnitySDK.BackgroundType = 3; // BACKGROUND_TYPE_DISSOLVE: 透過型, BACKGROUND_TYPE_SOLID: 不透明型
            ADGUnitySDK.CloseButtonType = 3; // CLOSE_BUTTON_TYPE_EMPHASIS: 強調型, CLOSE_BUTTON_TYPE_SIMPLE: シンプル型, CLOSE_BUTTON_TYPE_OFF: 非表示
            // IsPercentage is set to true below, so this 100 is read as a percentage rather than
            // the pixels the note mentions.
            ADGUnitySDK.Span = 100;//単位はpx。Spanの値を0以下にすると端末サイズいっぱいに表示される。
            ADGUnitySDK.IsPercentage = true;//Falseの場合は単位はpxに
            ADGUnitySDK.IsPreventAccidentClick = false;//誤クリック防止クリアボタンの表示(Android)
            ADGUnitySDK.MessageObjName = "AppManager";
            ADGUnitySDK.initInterADG();
            // The ad is loaded right after init, so a later showInterstitial call can display one
            // that is already loaded.
            ADGUnitySDK.loadInterADG();
        }


        // Show Interstitial Ad
        public static void showInterstitial() {
            ADGUnitySDK.showInterADG();
        }
    }
}
