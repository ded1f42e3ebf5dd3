using UnityEngine;

namespace PribeVia {
// 設定SEの切り替え.
public class GrowAudioListenerControl : MonoBehaviour {
	
	AudioListener auidoListener;

	void Awake () {
		
		this.auidoListener = GetComponent<AudioListener>();

		if (Tack.SingletonMonoBehaviour<GrowSettingManager>.Instance.isMute()) {
			this.auidoListener.enabled = false;
		}

		NotificationCenter.DefaultCenter.AddObserver (this, "onChangeGrowSetting");
	}

	/// <summary>
	/// Enables first, then disables when muted, so the listener follows the current setting both
	/// ways.
	/// </summary>
	void onChangeGrowSetting(){
      
		this.auidoListener = GetComponent<AudioListener>();

		this.auidoListener.enabled = true;

		if (Tack.SingletonMonoBehaviour<GrowSettingManager>.Instance.isMute()) {
			this.auidoListener.enabled = false;
		}
	}
}

}
