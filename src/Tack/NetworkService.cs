/*
 * Singleton that downloads a URL with WWW inside a coroutine and checks it every frame until it
 * finishes or 10 seconds pass. The raw result, or null on timeout, goes to an inner callback and
 * the WWW is then disposed. getJson and getTexture forward only non-null results, so on timeout
 * their callers are never called.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

namespace Tack
{
    public class NetworkService : SingletonMonoBehaviour<NetworkService>
    {
        private float TIMEOUT = 10.0f;

        public void getJson(string url, System.Action<JSONNode> callback)
        {
            StartCoroutine(_call(url, (www) =>
            {
                if (www != null)
                {
                    // A request that ended in an error also reports isDone, and nothing else is
                    // checked here, so its text still reaches Parse and the caller.
                    JSONNode json = JSONNode.Parse(www.text);
                    callback(json);
                }
            }));
        }
        public void getTexture(string url, System.Action<Texture> callback)
        {
            StartCoroutine(_call(url, (www) =>
            {
                if (www != null)
                {
                    callback(www.texture);
                }
            }));
        }
        private IEnumerator _call(string url, System.Action<WWW> callback)
        {
            WWW www = new WWW(url);
            Session s = new Session();
            while (true)
            {
                // Elapsed time is summed from Time.deltaTime, so the timeout runs on scaled game
                // time and follows Time.timeScale.
                s.time += Time.deltaTime;
                if (www.isDone)
                {
                    break;
                }
                if (s.time >= TIMEOUT)
                {
                    Debug.Log("timeout");
                    break;
                }
                yield return null;
            }
            if (www.isDone)
            {
                callback(www);
            }
            else
            {
                callback(null);
            }
            // Dispose runs right after the callback returns, so callbacks must read text or
            // texture synchronously.
            www.Dispose();
        }
        class Session
        {
            public float time;
        }
    }
}
