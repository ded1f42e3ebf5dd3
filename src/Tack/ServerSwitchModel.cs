/*
 * Singleton that builds a switch URL from app id, platform and version, and fetches it as JSON
 * through NetworkService. A non-null response is stored in `data`, then "onServerSwitchModel" is
 * posted through NotificationCenter so listeners know it can be read.
 */
using UnityEngine;
using SimpleJSON;

namespace Tack
{
    public class ServerSwitchModel : SingletonMonoBehaviour<ServerSwitchModel>
    {
        private string BASE_URL = "http://switch.example/serverswitcher/switch/index/";
        private string APP_ID = "elephant";
        private string VERSION = "1";
        public JSONNode data;
        public void init()
        {
            string url = _makeUrl();
            SingletonMonoBehaviour<NetworkService>.Instance.getJson(url, (json) =>
            {
                if (json != null)
                {
                    _setData(json);
                }
            });
        }
        private void _setData(JSONNode json)
        {
            data = json;
            NotificationCenter.DefaultCenter.PostNotification(this, "onServerSwitchModel");
        }
        private string _makeUrl()
        {
            // Example: an iOS build produces BASE_URL followed by "elephant/ios/1/?v=1".
            string url = BASE_URL;
            url = url + APP_ID + "/";
            // The Platform checks are fixed at compile time. iOS is tested before Android, and
            // every other target gets "etc/".
            if (Platform.isIos())
            {
                url += "ios/";
            }
            else if (Platform.isAndroid())
            {
                url += "android/";
            }
            else
            {
                url += "etc/";
            }
            url = url + VERSION + "/";
            url = url + "?v=" + VERSION;
            return url;
        }
    }
}
