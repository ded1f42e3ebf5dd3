/*
 * Applies GrowModel's scale uniformly to this object's transform at Start and on every
 * onChangeGrowModel notification.
 */
using UnityEngine;

namespace PribeVia
{
	public class GrowScaler : MonoBehaviour
	{
		private GrowModel growModel;

		private void Awake()
		{
			growModel = FindObjectOfType<GrowModel>();
			NotificationCenter.DefaultCenter.AddObserver(this, "onChangeGrowModel");
		}

		private void Start()
		{
			// For objects loaded with the scene, Start runs after every Awake, so GrowModel has
			// built param by then.
			_render();
		}

		private void onChangeGrowModel()
		{
			_render();
		}

		private void _render()
		{
			var scale = growModel.param.scale;
			transform.localScale = new Vector3(scale, scale, scale);
		}
	}
}
