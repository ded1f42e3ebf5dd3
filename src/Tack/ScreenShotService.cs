/*
 * Singleton that saves screenshots under persistentDataPath with one fixed file name per mode and
 * reports the path, or null on timeout, through a callback. Take calls
 * Application.CaptureScreenshot, which finishes later, and waits up to 3 seconds for the file.
 * TakeRect copies a screen region after rendering, encodes it to PNG and writes the file itself,
 * waiting up to half a second. Both delete the previous file first and wait until it is gone, so a
 * leftover file is not reported as the new shot. Each new shot overwrites the last one of the same
 * mode.
 */
using UnityEngine;
using System.IO;
using System.Collections;

namespace Tack
{
    /// <summary>
    /// SingletonService
    /// </summary>
    public class ScreenShotService : SingletonMonoBehaviour<ScreenShotService>
    {
        private string fileNameNormal = "screenShotNormal.png";
        private string fileNameRect = "screenShotRect.png";
        public void Take(System.Action<string> callback)
        {
            StartCoroutine(_takePicture((path) =>
            {
                callback(path);
            }));
        }
        private IEnumerator _takePicture(System.Action<string> callback)
        {
            string screenShotPath = _getNormalScreenShotPath();
            // File.Delete does not throw when the file is missing, so the first capture also
            // passes this step.
            File.Delete(screenShotPath);
            while (true)
            {
                if (!File.Exists(screenShotPath))
                {
                    break;
                }
                yield return null;
            }
            // Only the bare file name is passed; the wait below looks for that name under
            // persistentDataPath.
            Application.CaptureScreenshot(fileNameNormal);
            float timer = 0.0f;
            while (true)
            {
                if (File.Exists(screenShotPath))
                {
                    callback(screenShotPath);
                    break;
                }
                timer += Time.deltaTime;
                // The 3-second limit is summed from Time.deltaTime, so it also follows
                // Time.timeScale.
                if (timer > 3.0f)
                {
                    callback(null);
                    break;
                }
                yield return null;
            }
        }
        public void TakeRect(Rect rect, System.Action<string> callback)
        {
            StartCoroutine(_takeRect(rect ,(path) =>
            {
                Debug.Log("path:" + path);
                callback(path);
            }));
        }
        private IEnumerator _takeRect(Rect rect, System.Action<string> callback)
        {
            // ReadPixels reads the current render target, so it has to wait until the frame has
            // been drawn.
            yield return new WaitForEndOfFrame();
            // Width and height are cut to whole pixels, for example 100.7 becomes 100, and RGB24
            // drops alpha.
            Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            // The rect is in screen pixels with the origin at the bottom left, and it is copied to
            // the texture's corner.
            tex.ReadPixels(rect, 0, 0);
            tex.Apply();
            byte[] pngData = tex.EncodeToPNG();
            // Once encoded, pngData holds the image, so the texture is destroyed to free it.
            Destroy(tex);
            string screenShotPath = _getRectScreenShotPath();
            File.Delete(screenShotPath);
            while (true)
            {
                if (!File.Exists(screenShotPath))
                {
                    break;
                }
                yield return null;
            }
            // WriteAllBytes finishes before it returns, so the check below normally finds the file
            // on its first pass.
            File.WriteAllBytes(screenShotPath, pngData);
            float timer = 0.0f;
            while (true)
            {
                if (File.Exists(screenShotPath))
                {
                    callback(screenShotPath);
                    break;
                }
                timer += Time.deltaTime;
                if (timer > 0.5f)
                {
                    callback(null);
                    break;
                }
                yield return null;
            }
        }
        private string _getNormalScreenShotPath()
        {
            return Application.persistentDataPath + "/" + fileNameNormal;
        }
        private string _getRectScreenShotPath()
        {
            return Application.persistentDataPath + "/" + fileNameRect;
        }
    }
}
