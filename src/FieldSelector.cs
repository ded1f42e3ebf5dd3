/*
 * Spawns one copy of every prefab in whichever inspector list the static type selects, once when
 * the object starts.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class FieldSelector : MonoBehaviour {

	public enum TYPE {
		NORMAL,
		LITE
	}

	/// <summary>
	/// Read only in Start, so a change reaches only selectors that have not started yet.
	/// </summary>
	public static TYPE type = TYPE.LITE;

	public GameObject[] normalPrefabs;
	public GameObject[] litePrefabs;

	void Start () {
		
		List<GameObject> objs = new List<GameObject>();
		switch (type) {

			case TYPE.NORMAL:
				objs = normalPrefabs.ToList();
				break;

			case TYPE.LITE:
				objs = litePrefabs.ToList();
				break;
		}

		foreach (GameObject obj in objs) {

			GameObject.Instantiate(obj);
		}
	}
}
