/*
 * Static helper that loads a scene by name through SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PribeVia
{
	public class GrowSceneChanger : MonoBehaviour
	{
		public static void load(string s)
		{
			SceneManager.LoadScene(s);
		}
	}
}
