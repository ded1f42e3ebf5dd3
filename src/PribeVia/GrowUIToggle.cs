/*
 * Shows a two-state flag by swapping this object's Image sprite between onSprite and offSprite;
 * setIsOn and toggle render using the Image that Awake caches.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PribeVia
{
    public class GrowUIToggle : MonoBehaviour
    {
        /// <summary>
        /// Assigning is_on directly leaves the sprite unchanged until the next setIsOn or toggle
        /// call.
        /// </summary>
        public bool is_on = false;
        public Sprite onSprite = null;
        public Sprite offSprite = null;

        private Image image = null;

        private void Awake()
        {
            image = GetComponent<Image>();
        }

        public void setIsOn(bool flag)
        {
            is_on = flag;
            _render();
        }

        public void toggle()
        {
            is_on = !is_on;
            _render();
        }

        private void _render()
        {
            if (is_on)
            {
                image.sprite = onSprite;
            }
            else
            {
                image.sprite = offSprite;
            }
        }
    }
}
