/*
 * After a three-second delay from Awake, moves the attached CharacterController downward every
 * frame at a constant 9.81 units per second. This is a fixed speed, not an acceleration: at 60 fps
 * each frame moves about 0.1635 units.
 */
using UnityEngine;
using System.Collections;

namespace Tack
{
    public class GravityController : MonoBehaviour
    {
        private CharacterController characterController;
        private bool has_gravity = false;
        private float GRAVITY = -9.81f;
        private void Awake()
        {
            characterController = GetComponent<CharacterController>();
            // Until this coroutine finishes, Update applies no movement at all.
            StartCoroutine(_wait(3.0f, () =>
            {
                has_gravity = true;
            }));
        }
        void Update()
        {
            if (has_gravity)
            {
                _gravity();
            }
        }
        private void _gravity()
        {
            Vector3 v = new Vector3(0.0f, GRAVITY, 0.0f);
            characterController.Move(v * Time.deltaTime);
        }
        private IEnumerator _wait(float time, System.Action callback)
        {
            yield return new WaitForSeconds(time);
            callback();
        }
    }
}
