/*
 * Spawns food from the main camera, tracks the live food for animals to use, and counts each spawn
 * in saved data. createFood throws a random prefab forward, records it and posts onCreateFood.
 * getFood returns a tracked food, and removeFood untracks and destroys one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PribeVia
{
	public class GrowFoodManager : MonoBehaviour
	{
		public GameObject[] foodPrefabs;
		public GameObject[] rewardFoodPrefabs;
		private List<GameObject> foods = new List<GameObject>();

		public GameObject getFood(AnimalBaseController controller)
		{
			if(foods.Count == 0) {
				return null;
			}

			return _getMostNearFood(controller.transform.position);
		}

		public void createFood()
		{
			var prefab = _getPrefab();
			var f = Instantiate(prefab, Camera.main.transform.position, prefab.transform.rotation) as GameObject;
			f.GetComponent<Rigidbody>().velocity = Camera.main.transform.forward * 5;
			foods.Add(f);
			var count = Tack.SaveWrapper.getInt(GrowSaveKey.FOOD_COUNT);
			count ++;
			Tack.SaveWrapper.setInt(GrowSaveKey.FOOD_COUNT, count);

            NotificationCenter.DefaultCenter.PostNotification(this, "onCreateFood");
		}

		public void removeFood(GameObject o)
		{
			foods.Remove(o);
			Destroy(o);
		}

		private GameObject _getMostNearFood(Vector3 position)
		{
			// Returns the earliest-added food still in the list; getFood has already ruled out an
			// empty list.
			return foods[0];
		}

		private GameObject _getPrefab()
		{
			var prefabs = foodPrefabs.ToList();
			if(Tack.SaveWrapper.getBool(GrowSaveKey.REWARD_FOOD)) {
				foreach(var r in rewardFoodPrefabs) {
					prefabs.Add(r);
				}
			}

			// The pool is the regular prefabs, plus every reward prefab once REWARD_FOOD is saved
			// true. With 3 regular and 2 reward prefabs, each has a 1 in 5 chance, because the int
			// Range excludes its maximum.
			return prefabs[UnityEngine.Random.Range(0, prefabs.Count)];
		}
	}
}
