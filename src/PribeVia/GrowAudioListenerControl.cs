/*
 * Disables this object's AudioListener while the settings say mute, checked at wake and on each
 * settings-change notification.
 */
using UnityEngine;

namespace PribeVia {
// 設定SEの切り替え.
public class GrowAudioListenerControl : MonoBehaviour {
	
	AudioListener audioListener;

	void Awake () {
		
		this.audioListener = GetComponent<AudioListener>();

		if (Tack.SingletonMonoBehaviour<GrowSettingManager>.Instance.isMute()) {
			this.audioListener.enabled = false;
		}

		NotificationCenter.DefaultCenter.AddObserver (this, "onChangeGrowSetting");
	}

	void onChangeGrowSetting(){
      
		this.audioListener = GetComponent<AudioListener>();

		// Enabling first lets unmuting take effect before mute is checked again.
		this.audioListener.enabled = true;

		if (Tack.SingletonMonoBehaviour<GrowSettingManager>.Instance.isMute()) {
			this.audioListener.enabled = false;
		}
	}
}

}
