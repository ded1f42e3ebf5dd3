/*
 * Fits the attached camera's viewport to the ratio in `aspect` by shrinking it horizontally or
 * vertically and centring it. It also instantiates a background camera from a prefab once.
 * ExecuteInEditMode makes Start and Update run in the editor too. Update re-fits the viewport
 * whenever the camera's current aspect no longer equals the target width/height ratio.
 */
using UnityEngine;
namespace Tack
{
    [ExecuteInEditMode]
    public class AspectFitCamera : MonoBehaviour
    {
        public Vector2 aspect = new Vector2(9.0f, 16.0f);
        public GameObject backgroundCameraPrefab;
        private float aspectRate;
        private Camera _mainCamera;
        private Camera _backgroundCamera;
        void Start()
        {
            aspectRate = aspect.x / aspect.y;
            _mainCamera = GetComponent<Camera>();
            _createBackgroundCamera();
            _updateScreenRate();
        }

        void Update()
        {
            if (_isChangeAspect())
            {
                _updateScreenRate();
                // ResetAspect makes the camera take its aspect from the new viewport again instead
                // of keeping a stale value.
                _mainCamera.ResetAspect();
            }
        }
        private void _createBackgroundCamera()
        {
            if (_backgroundCamera != null)
            {
                return;
            }
            _backgroundCamera = Instantiate(backgroundCameraPrefab).GetComponent<Camera>();
        }
        /// <summary>
        /// proRate is height/width of the target. Example: target 9:16 gives proRate 1.778; a
        /// 1536x2048 screen gives screenRate 1.333, so scale = 0.75 and the rect is x 0.125, width
        /// 0.75, which leaves 1152x2048 pixels, exactly 9:16.
        /// </summary>
        private void _updateScreenRate()
        {
            float proRate = aspect.y / aspect.x;
            float screenRate = (float)Screen.height / (float)Screen.width;
            if (proRate > screenRate)
            {
                float scale = screenRate / proRate;
                _mainCamera.rect = new Rect((1f - scale) / 2f, 0, scale, 1f);
            }
            else
            {
                float scale = proRate / screenRate;
                _mainCamera.rect = new Rect(0, (1f - scale) / 2f, 1f, scale);
            }
        }
        private bool _isChangeAspect()
        {
            // This is an exact float comparison against aspect.x / aspect.y; any difference at all
            // triggers a re-fit.
            if (_mainCamera.aspect == aspectRate)
            {
                return false;
            }
            return true;
        }
    }
}
