/*
 * Treats a tagged object's position and scale as an axis-aligned box, used to pick random ground
 * points and to clamp objects inside it.
 */
using UnityEngine;
using Tack;

namespace PribeVia {
// エリア内に対象が入っているかどうかを管理
public class GrowAreaManager : SingletonMonoBehaviour<GrowAreaManager> {

	GameObject area;
	string SUPPORTER_TAG = "AreaSizeSupporter";

	void Awake(){

		this.area = GameObject.FindWithTag (this.SUPPORTER_TAG);
	}

	public Vector3 getAreaMax(){
      
		if (this.area == null) {
			// Until the box is found, each call searches again but returns zero for that call.
			this.area = GameObject.FindWithTag (this.SUPPORTER_TAG);
			return Vector3.zero;
		}

		Vector3 pos = this.area.transform.position;

		// Scale is the full size, so half goes to each side: position (0,0,0) with scale (10,2,4)
		// gives max (5,1,2).
		float x = this.area.transform.localScale.x / 2f;
		float y = this.area.transform.localScale.y / 2f;
		float z = this.area.transform.localScale.z / 2f;

		return new Vector3 (pos.x + x, pos.y + y, pos.z + z);
	}

	public Vector3 getAreaMin(){
      
		if (this.area == null) {
			this.area = GameObject.FindWithTag (this.SUPPORTER_TAG);
			return Vector3.zero;
		}

		Vector3 pos = this.area.transform.position;

		float x = this.area.transform.localScale.x / 2f;
		float y = this.area.transform.localScale.y / 2f;
		float z = this.area.transform.localScale.z / 2f;

		return new Vector3 (pos.x - x, pos.y - y, pos.z - z);
	}

	public Vector3 makeRandomPosition(){

		Vector3 max = getAreaMax ();
		Vector3 min = getAreaMin ();

		float rx = UnityEngine.Random.Range (min.x, max.x);
		// Height is fixed at zero; only x and z come from the box.
		float ry = 0;
		float rz = UnityEngine.Random.Range (min.z, max.z);

		return new Vector3(rx, ry, rz);
	}

	public void clampPosition (GameObject o){
      
		Transform t = o.transform;

		Vector3 max = getAreaMax ();
		Vector3 min = getAreaMin ();

		float x = Mathf.Clamp (t.position.x, min.x, max.x);
		// Height ignores the box and stays between -10 and 0.2.
		float y = Mathf.Clamp (t.position.y, -10, 0.2f);
		float z = Mathf.Clamp (t.position.z, min.z, max.z);

		if (t.position.x != x || t.position.y != y || t.position.z != z) {
			t.position = new Vector3 (x, y, z);
		}
	}
}

}
