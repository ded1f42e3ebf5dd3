/*
 * Runs app-wide startup: it caps the frame rate, finds the player animal and the grow model,
 * starts music, mute, server switch and analytics, shows death dialogs if the model marks the
 * animal dead, then posts a boot notification. Server switch notifications choose the banner and
 * interstitial ad providers and show the banner, and pausing schedules notifications from the
 * model's params.
 */
using UnityEngine;
using PribeVia;

namespace PribeVia {
// 主に起動など、アプリ全体で動く処理
public class GrowAppManager : MonoBehaviour {
	
	GameObject animal;
	GrowModel growModel;

	void Awake () {
		
		// Unity ignores targetFrameRate while vSync is on, so vSync is turned off first.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		animal = GameObject.FindWithTag("Player");
		growModel = GameObject.FindObjectOfType<GrowModel> ();
			
		NotificationCenter.DefaultCenter.AddObserver (this, "onServerSwitchModel");
	}

	void Start(){
      
		_setting ();
		// Settings start even for a dead animal, and onBoot is posted once the dialogs are queued,
		// before they are answered.
		if (growModel.param.isDead) {
			_dead ();
		}
		NotificationCenter.DefaultCenter.PostNotification (this, "onBoot");
	}

	public void reload(){
      
		GrowSceneChanger.load ("Master");
	}

	void OnApplicationPause(bool pause){
      
		// Runs only when pausing, not when resuming.
		if (pause) {
			GrowPush.setGrowNotifications (growModel.param);
		}
	}

	void _setting(){
      
		Tack.SingletonMonoBehaviour<AudioService>.Instance.PlayBgm("main");
		Tack.SingletonMonoBehaviour<GrowSettingManager>.Instance.setIsMute(Tack.SingletonMonoBehaviour<GrowSettingManager>.Instance.isMute());
		Tack.SingletonMonoBehaviour<Tack.ServerSwitchModel>.Instance.init ();
		NotificationCenter.DefaultCenter.AddObserver (this, "onServerSwitchModel");

		Tack.SingletonMonoBehaviour<Tack.GoogleAnalyticsService>.Instance.SendScreenTitle ("/Start/" + FieldSelector.type.ToString());
	}

	void _dead(){
      
		this.animal.SetActive (false);

		GrowDialogManager.Dialog dialog = new GrowDialogManager.Dialog ();
		dialog.message = this.growModel.param.name + "は死んでしまいました。";
		// The restart dialog is queued only when the death dialog is closed, so the reset and
		// reload come last.
		dialog.onClick = (res) => {

			GrowDialogManager.Dialog restartDialog = new GrowDialogManager.Dialog ();
			restartDialog.message = "新しく育成を再開します。";
			restartDialog.onClick = (_res) => {
				this.growModel.reset();
				this.reload();
			};
			Tack.SingletonMonoBehaviour<GrowDialogManager>.Instance.addHead (restartDialog);
		};
		Tack.SingletonMonoBehaviour<GrowDialogManager>.Instance.addHead (dialog);
	}

	void onServerSwitchModel(NotificationCenter.Notification n){

		string bannerType = Tack.SingletonMonoBehaviour<Tack.ServerSwitchModel>.Instance.data ["banner_type"].Value;
		string interstitialType = Tack.SingletonMonoBehaviour<Tack.ServerSwitchModel>.Instance.data ["interstitial_type"].Value;

		// Any value except that exact string selects the other provider.
		if (bannerType == "ADG") {
			Tack.SingletonMonoBehaviour<ObroLin.ADService>.Instance.useBanner (ObroLin.ADService.TYPE.ADG);
		} else {
			Tack.SingletonMonoBehaviour<ObroLin.ADService>.Instance.useBanner (ObroLin.ADService.TYPE.NEND);
		}

		if (interstitialType == "ADG") {
			Tack.SingletonMonoBehaviour<ObroLin.ADService>.Instance.useInterstitial (ObroLin.ADService.TYPE.ADG);
		} else {
			Tack.SingletonMonoBehaviour<ObroLin.ADService>.Instance.useInterstitial (ObroLin.ADService.TYPE.NEND);
		}

		Tack.SingletonMonoBehaviour<ObroLin.ADService>.Instance.useMovie (ObroLin.ADService.TYPE.UNITY_ADS);

		Tack.SingletonMonoBehaviour<ObroLin.ADService>.Instance.showBanner ();
	}

}

}
