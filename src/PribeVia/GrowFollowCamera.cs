/*
 * Each frame eases the camera toward the tagged player plus an offset, optionally keeps z at or
 * above minZ, and aims at the player at height 2.
 */
using UnityEngine;

namespace PribeVia {
// カメラ位置
public class GrowFollowCamera : MonoBehaviour {

	public Vector3 position;
	private float SPEED = 1.0f;

	public float minZ = 0;

	GameObject followTarget;
	bool is_out = false;

	void Awake(){
      
		this.followTarget = GameObject.FindWithTag ("Player");
	}

	void Start () {
      
	}
	
	// Update is called once per frame
	void Update () {
		
		if (this.followTarget != null) {
          
			Vector3 targetPosition = _makeTargetPosition ();

			_move (targetPosition);
			_lookAt ();
		}
	}

	public void zoomToggle(){
      
		this.is_out = !this.is_out;
		if (this.is_out) {
			// Doubling then halving restores the offset, e.g. z goes from -5 to -10 and back.
			this.position.z = this.position.z * 2;
		} else {
			this.position.z = this.position.z /  2;
		}
	}

	private void _move(Vector3 targetPosition){
      
		Vector3 diff = targetPosition - this.transform.position;
		// Covers SPEED times deltaTime of the remaining gap per frame, about 1/60 at 60 fps, so
		// the camera slows as it closes in.
		this.transform.position = this.transform.position + diff * this.SPEED * Time.deltaTime;
	}

	private void _lookAt(){

		Vector3 diff = this.followTarget.transform.position;
		diff.y = 2;
		this.transform.LookAt(diff);
	}

	private Vector3 _makeTargetPosition(){
      
		Vector3 targetPosition = this.followTarget.transform.position + this.position;
		// A minZ of 0 means no limit.
		if (this.minZ != 0) {
			targetPosition.z = Mathf.Max (targetPosition.z, this.minZ); 
		}
		return targetPosition;
	}
}

}
