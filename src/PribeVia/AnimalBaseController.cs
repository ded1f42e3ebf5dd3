/*
 * Base for animals moved by a CharacterController on the same object: helpers move along the
 * facing or along a given direction, or turn toward one, skipping near-zero directions and
 * returning whether they acted.
 */
using UnityEngine;
namespace PribeVia{
  public abstract class AnimalBaseController : MonoBehaviour {
	
    protected CharacterController characterController;
    const float MIN_MAGNITUDE = 0.01f;

    protected virtual void Awake ()
    {
      this.characterController = GetComponent<CharacterController> ();
    }

    protected bool _moveBase(Vector3 direction, float speed){

      if (direction.sqrMagnitude > MIN_MAGNITUDE) {
          // The direction only gates this move; motion follows the facing, e.g. speed 2 at 60 fps
          // moves about 0.033 units per frame.
          Vector3 motion = this.transform.forward * speed * Time.deltaTime;
          this.characterController.Move (motion);
          return true;
      }

      return false;
    }

    protected bool _moveBaseForce(Vector3 direction, float speed){
      
      if (direction.sqrMagnitude > MIN_MAGNITUDE) {
        Vector3 motion = direction * speed * Time.deltaTime;
        this.characterController.Move (motion);
        return true;
      }

      return false;
    }

    protected bool _lookAtBase(Vector3 direction, float speed){

      if (direction.sqrMagnitude > MIN_MAGNITUDE) {

          float angle = Vector3.Angle(this.transform.forward, direction);
          if(angle>3){

              // Dividing by the angle turns about speed times deltaTime degrees per frame, e.g.
              // speed 90 at 60 fps gives 1.5 degrees whatever the gap.
              Vector3 result = Vector3.Slerp (this.transform.forward, direction, speed * Time.deltaTime/angle);

              this.transform.LookAt (this.transform.position + result);
              return true;
          }
      }

      return false;

    }

  }
}
