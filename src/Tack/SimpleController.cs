/*
 * Drives a CharacterController from the Horizontal and Vertical axes each frame, turning it
 * gradually and cross-fading to Walk or Idle. eat sets isEating, which stops movement in Update,
 * and stores the food. The private callbacks later destroy that food and clear the flag. Move and
 * turn speeds scale with the object's local x scale.
 */
using UnityEngine;

namespace Tack
{
    public class SimpleController : MonoBehaviour
    {

        //Components
        float temp_time;
        CharacterController characterController;
        Animation _animation;

        //movetime
        bool isEating; // 食事中はmovingを行わない。
        GameObject food; // 食べている食べ物

        //Move+Rotation
        private float BASE_MOVE_SPEED = 2f;
        private float BASE_ROTATION_SPEED = 10f;

        //-----------------------------------------------------------------------
        // MonoBehaviour Functions
        //-----------------------------------------------------------------------
        void Awake()
        {
            characterController = GetComponent<CharacterController>();
            _animation = GetComponent<Animation>();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // 何か食べているときは移動できない。
            if (!isEating) {
                _walk ();
            }
        }

        // 食べる
        public void eat(GameObject food) {
            this.isEating = true;
            this.food = food; // 食べ物を記憶
            _animation.CrossFade("Eating");
        }

        // -----------------------------------------------------------------------
        // コールバック
        // -----------------------------------------------------------------------
        private void OnAnimationMousePosition() {
            // Destroys the object stored by the latest eat call; a second eat before this runs
            // replaces the reference.
            Destroy(food); // 食べ物(今回は植物)を削除
        }

        private void OnAnimationFinishEating() {
            this.isEating = false;
        }

        private void _walk()
        {
            float moveSpeed = BASE_MOVE_SPEED * transform.localScale.x;
            float rotationSpeed = BASE_ROTATION_SPEED * transform.localScale.x;

            Vector3 moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            // A squared magnitude threshold of 0.01 means input shorter than 0.1 counts as none
            // and shows Idle.
            if (moveDirection.sqrMagnitude > 0.01f)
            {
                Vector3 target = moveDirection;

                //回転
                Vector3 diff = Vector3.Slerp(transform.forward, target, rotationSpeed * Time.deltaTime / Vector3.Angle(transform.forward, target));
                transform.LookAt(transform.position + diff);

                //移動
                characterController.Move(transform.forward * moveSpeed * Time.deltaTime);

                //アニメーション再生
                _animation.CrossFade("Walk");
            }
            else
            {
                //アニメーション再生
                _animation.CrossFade("Idle");
            }
        }

        //正面かどうか
        private bool _isLookAt(Vector3 target)
        {
            // Compares raw vectors, so only near-unit targets within 0.1 of forward count as
            // facing.
            if ((target - transform.forward).sqrMagnitude > 0.01f)
            {
                return false;
            }

            return true;
        }



        //移動
        
        private void _run()
        {
            //アニメーション再生
            _animation.Play("Run");

            // Ten times the walk speeds; unlike _walk, this moves along the input direction
            // itself.
            float moveSpeed = BASE_MOVE_SPEED * transform.localScale.x * 10;
            float rotationSpeed = BASE_ROTATION_SPEED * transform.localScale.x * 10;

            Vector3 moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            if (moveDirection.sqrMagnitude > 0.01f)
            {
                Vector3 target = moveDirection;

                //回転
                Vector3 diff = Vector3.Slerp(transform.forward, target, rotationSpeed * Time.deltaTime / Vector3.Angle(transform.forward, target));
                transform.LookAt(transform.position + diff);

                //移動
                characterController.Move(moveDirection * moveSpeed * Time.deltaTime);
            }
            else
            {
 
            }
        }

    }
}
