/*
 * Drives the growth screen's HUD. Awake looks up panels, labels and buttons under the scene's
 * Canvas by fixed child names, finds the model, food, app and animal objects, and registers five
 * notifications. Start syncs the sound toggle, fills the degree list and renders once. After that
 * the labels are redrawn when onChangeGrowModel or onChangeDegree arrives. Buttons route through
 * onClickButton or onClickNameInputView, which switch on the clicked GameObject's name, and watch
 * mode slides both panels off screen with staggered tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using Tack;
using ObroLin;

namespace PribeVia {
	public class GrowUIManager : MonoBehaviour {
		private GrowAppManager appManager;
		private GrowModel growModel;
		private GrowFoodManager foodManager;
		private AnimalBaseController animalController;

		private Transform statusView; //must be child of #Canvas
		private Transform commandButtons; //must be child of #Canvas
		private Transform degreeView; //must be child of #Canvas
		private Text nameTextUI;
		private Text daysTextUI;
		private Text sizeTextUI;
		private Text fullnessTextUI;
		private Text cleanessTextUI;
		private Text degreeTextUI;
		private Transform appButton;
		private Transform foodButton; //must be child of commandButtons
		private Transform watchButton;
		private Transform escButton; //must be child of #Canvas because this button is hidden when PLAY mode
		private Transform reviewButton;
		private Transform nameInputView; //must be child of #Canvas
		private GrowUIToggle soundToggle;

		private GameObject joyStick;

		/// <summary>
		/// Lookups go by exact child name and path, so renaming a child in the scene breaks this
		/// wiring.
		/// </summary>
		void Awake() {
			var canvas = GameObject.Find("Canvas").transform;
			this.statusView = canvas.FindChild("StatusView");
			this.commandButtons = canvas.FindChild("CommandButtons");
			this.degreeView = canvas.FindChild("DegreeView");
			var valueTexts = this.statusView.FindChild("ValueTexts");
			var nameText = valueTexts.FindChild("NameText");
			var daysText = valueTexts.FindChild("DaysText");
			var sizeText = valueTexts.FindChild("SizeText");
			var fullnessText = valueTexts.FindChild("FullnessText");
			var cleanessText = valueTexts.FindChild("CleanessText");
			var degreeText = valueTexts.FindChild("DegreeText");
			this.appManager = FindObjectOfType<GrowAppManager>();
			this.growModel = FindObjectOfType<GrowModel>();
			this.foodManager = FindObjectOfType<GrowFoodManager>();
			this.animalController = FindObjectOfType<AnimalBaseController>();
			this.nameTextUI = nameText.GetComponent<Text>();
			this.daysTextUI = daysText.GetComponent<Text>();
			this.sizeTextUI = sizeText.GetComponent<Text>();
			this.fullnessTextUI = fullnessText.GetComponent<Text>();
			this.cleanessTextUI = cleanessText.GetComponent<Text>();
			this.degreeTextUI = degreeText.GetComponent<Text>();
			this.appButton = commandButtons.FindChild("AppButton");
			this.foodButton = commandButtons.FindChild("FoodButton");
			this.watchButton = commandButtons.FindChild("WatchButton");
			this.escButton = canvas.FindChild("EscButton");
			this.reviewButton = commandButtons.FindChild("ReviewButton");
			this.soundToggle = statusView.FindChild("SoundButton").GetComponent<GrowUIToggle>();
			this.nameInputView = canvas.FindChild("NameInputView");
			// The app and review buttons both start hidden, and onServerSwitchModel decides
			// whether to show them.
			appButton.gameObject.SetActive(false);
			reviewButton.gameObject.SetActive(false);
			if(SaveWrapper.getBool(GrowSaveKey.REVIEW)) {
				reviewButton.gameObject.SetActive(false);
			}
			this.joyStick = GameObject.Find("MobileSingleStickControlRig");
			NotificationCenter.DefaultCenter.AddObserver(this, "onChangeGrowModel");
			NotificationCenter.DefaultCenter.AddObserver(this, "onChangeAnimalState");
			NotificationCenter.DefaultCenter.AddObserver(this, "onChangeGrowSetting");
			NotificationCenter.DefaultCenter.AddObserver(this, "onChangeDegree");
			NotificationCenter.DefaultCenter.AddObserver(this, "onServerSwitchModel");
		}

		void Start() {
			this.soundToggle.setIsOn(GrowSettingManager.Instance.isMute() == false);
			this._initDegreeView();
			this._render();
		}

		/// <summary>
		/// Each scene button must be named exactly as one of these cases. A name that matches no
		/// case does nothing.
		/// </summary>
		public void onClickButton(GameObject button) {
			switch(button.name) {
			case "FoodButton":
				foodManager.createFood();
				AudioService.Instance.PlaySe("button");
				break;
			case "CleanButton":
				growModel.attachCleaness(100);
				AudioService.Instance.PlaySe("button");
				break;
			case "AppButton":
				GoogleAnalyticsService.Instance.SendEvent("AppButton");
				AudioService.Instance.PlaySe("button");
				// The saved flag defaults to true, so the first tap shows an intro dialog and
				// plays the movie only if it is accepted. The flag is cleared at once, so later
				// taps play the movie directly.
				if(SaveWrapper.getBool(GrowSaveKey.TUTO_FIRST_ADAPP, true)) {
					SaveWrapper.setBool(GrowSaveKey.TUTO_FIRST_ADAPP, false);
					var dialog = GrowDialogManager.create();
					dialog.message = "オススメのアプリを動画で紹介するコーナーです！\n";
					dialog.onClick = (bool res) => {
						if(res) {
							ADService.Instance.playMovie();
						}
					};
					GrowDialogManager.Instance.addTail(dialog);
				} else {
					ADService.Instance.playMovie();
				}
				break;
			case "ZoomButton":
				FindObjectOfType<GrowFollowCamera>().zoomToggle();
				break;
			case "NameButton":
				this.nameInputView.gameObject.SetActive(true);
                this.nameInputView.FindChild("InputField").GetComponent<InputField>().text = this.growModel.param.name;
				AudioService.Instance.PlaySe("button");
				break;
			case "WatchButton":
				_watch(true);
				AudioService.Instance.PlaySe("button");
				break;
			case "EscButton":
				_watch(false);
				AudioService.Instance.PlaySe("button");
				// The interstitial comes 0.5 s after leaving watch mode, the length of one panel
				// tween.
				StartCoroutine(_wait(0.5f, () => {
					ADService.Instance.showInterstitial();
				}));
				break;
			case "SoundButton":
				GrowSettingManager.Instance.setIsMute(GrowSettingManager.Instance.isMute() == false);
				break;
			case "CaptureButton":
				// The callback receives the saved image path. The capture counter is raised and
				// onTakeCapture is posted before sharing, so observers see the new count.
				ScreenShotService.Instance.Take((path) => {
					var count = SaveWrapper.getInt(GrowSaveKey.CAPTURE_COUNT);
					count++;
					SaveWrapper.setInt(GrowSaveKey.CAPTURE_COUNT, count);
					NotificationCenter.DefaultCenter.PostNotification(this, "onTakeCapture");
					ShareWrapper.share(GrowDefine.SHARE_MESSAGE, GrowDefine.SHARE_URL, path);
				});
				break;
			case "DegreeButton":
				degreeView.gameObject.SetActive(true);
				break;
			case "DegreeViewCloseButton":
				degreeView.gameObject.SetActive(false);
				StartCoroutine(_wait(0.5f, () => {
					ADService.Instance.showInterstitial();
				}));
				break;
			case "ReviewButton":
				var reviewDialog = GrowDialogManager.create();
				reviewDialog.message = "ストアでレビューをお願いします！";
				reviewDialog.type = GrowDialogManager.TYPE.SELECT;
				reviewDialog.onClick = (bool res) => {
					// On acceptance the review flag is saved and the button hidden before the
					// store opens. Five seconds later the thanks dialog is queued with addHead
					// rather than addTail.
					if(res) {
						SaveWrapper.setBool(GrowSaveKey.REVIEW, true);
						this.reviewButton.gameObject.SetActive(false);
						Application.OpenURL(GrowDefine.STORE_URL);
						StartCoroutine(_wait(5, () => {
							var thanksDialog = GrowDialogManager.create();
							thanksDialog.message = "レビューありがとうございます！えさにバナナが追加されました！";
							thanksDialog.type = GrowDialogManager.TYPE.SINGLE;
							GrowDialogManager.Instance.addHead(thanksDialog);
						}));
					}
				};
				GrowDialogManager.Instance.addTail(reviewDialog);
				AudioService.Instance.PlaySe("button");
				break;
			case "ResetButton":
				var resetDialog = GrowDialogManager.create();
				resetDialog.message = "称号データも含めてすべてのデータがリセットされます。リセットしますか？";
				resetDialog.type = GrowDialogManager.TYPE.SELECT;
				resetDialog.onClick = (bool res) => {
					if(res) {
						// Wipes every saved key, including the review and tutorial flags, before
						// the app manager reloads.
						SaveWrapper.deleteAll();
						this.appManager.reload();
					}
				};
				GrowDialogManager.Instance.addTail(resetDialog);
				AudioService.Instance.PlaySe("button");
				break;
			}
		}

		public void onClickNameInputView(GameObject button) {
			switch(button.name) {
			case "YesButton":
                // NameButton filled this field with the current name, so confirming unchanged text
                // passes the same name to changeName.
                var n = this.nameInputView.FindChild("InputField").GetComponent<InputField>().text;
				this.growModel.changeName(n);
				this.nameInputView.gameObject.SetActive(false);
				break;
			case "NoButton":
				this.nameInputView.gameObject.SetActive(false);
				break;
			}
		}

		/// <summary>
		/// Reads every value from growModel.param. For example, size 1.23456 shows as 1.2346 plus
		/// the unit. The title label looks up the saved degree id and stays empty when no master
		/// entry matches.
		/// </summary>
		private void _render() {
			var p = this.growModel.param;
			this.nameTextUI.text = p.name;
			this.daysTextUI.text = p.days.ToString() + "日目";
			this.sizeTextUI.text = p.size.ToString("F4") + GrowDefine.SIZE_UNIT;
			this.fullnessTextUI.text = this.floatToInt(p.fullness).ToString() + "%";
			this.cleanessTextUI.text = this.floatToInt(p.cleaness).ToString() + "%";
			var degree = SaveWrapper.getString(GrowSaveKey.DEGREE_SETTING);
			var d = GrowMasterService.Instance.getDegreeMasterFromId(degree);
			this.degreeTextUI.text = (d == null) ? string.Empty : d.title;
		}

		/// <summary>
		/// While the state is EatState or TrumpetState, the food and watch buttons are disabled and
		/// drawn at half alpha. Any other state restores both.
		/// </summary>
		private void _buttonRender(string s) {
			switch(s) {
			case "EatState":
			case "TrumpetState":
				this.foodButton.GetComponent<Button>().enabled = false;
				this.foodButton.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
				this.watchButton.GetComponent<Button>().enabled = false;
				this.watchButton.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
				break;
			default:
				this.foodButton.GetComponent<Button>().enabled = true;
				this.foodButton.GetComponent<Image>().color = new Color(1, 1, 1, 1);
				this.watchButton.GetComponent<Button>().enabled = true;
				this.watchButton.GetComponent<Image>().color = new Color(1, 1, 1, 1);
				break;
			}
		}

		/// <summary>
		/// Makes one DegreeNode per master entry under ScrollView/Container. SetParent with false
		/// keeps the prefab's local layout, and each call appends another full set of nodes.
		/// </summary>
		private void _initDegreeView() {
			var list = GrowMasterService.Instance.getDegreeMasterList();
			var container = degreeView.FindChild("ScrollView/Container");
			var prefab = Resources.Load<GameObject>("UIs/DegreeNode");
			foreach(var i in list) {
				var o = Instantiate(prefab);
				o.GetComponent<GrowDegreeNode>().init(i);
				o.transform.SetParent(container, false);
			}
		}

		/// <summary>
		/// Entering watch mode, the command panel slides first and the status panel 0.2 s later.
		/// After a further 0.5 s, when that tween ends, both are deactivated, the escape button and
		/// joystick image appear, and onStartWatchMode is posted. Leaving reactivates both panels
		/// first so their tweens show. The status panel slides back first, then the command panel
		/// 0.2 s later.
		/// </summary>
		private void _watch(bool on) {
			if(on) {
				_tweenPosition(commandButtons);
				StartCoroutine(_wait(0.2f, () => {
					_tweenPosition(statusView);
					StartCoroutine(_wait(0.5f, () => {
						this.commandButtons.gameObject.SetActive(false);
						this.statusView.gameObject.SetActive(false);
						this.escButton.gameObject.SetActive(true);
						this.joyStick.transform.GetComponentInChildren<Image>().enabled = true;
						NotificationCenter.DefaultCenter.PostNotification(this, "onStartWatchMode");
					}));
				}));
			} else {
				this.commandButtons.gameObject.SetActive(true);
				this.statusView.gameObject.SetActive(true);
				this.escButton.gameObject.SetActive(false);
				this.joyStick.transform.GetComponentInChildren<Image>().enabled = false;
				_tweenPosition(statusView, true);
				StartCoroutine(_wait(0.2f, () => {
					_tweenPosition(commandButtons, true);
				}));
			}
		}

		/// <summary>
		/// Slides along x from 0 to 640 over 0.5 s while holding the current y. With is_back the
		/// two ends are swapped.
		/// </summary>
		private void _tweenPosition(Transform t, bool is_back = false) {
			var dur = 0.5f;
			Vector2 localPosition = t.GetComponent<RectTransform>().localPosition;
			var tween = t.GetComponent<uTools.uTweenPosition>();
			tween.Reset();
			tween.from.x = 0;
			tween.from.y = localPosition.y;
			tween.to.x = 640;
			tween.to.y = localPosition.y;
			if(is_back) {
				tween.from.x = 640;
				tween.to.x = 0;
			}
			tween.duration = dur;
			tween.easeType = uTools.EaseType.easeInOutBack;
			tween.Play();
		}

		/// <summary>
		/// Rounds up, so any nonzero fraction shows at least 1%, and 99.2 shows as 100%.
		/// </summary>
		private int floatToInt(float f) {
			return Mathf.CeilToInt(f);
		}
		
		//===========================================================
		// notification
		//===========================================================
		private void onChangeGrowModel(NotificationCenter.Notification n) {
			this._render();
		}

		private void onChangeAnimalState(NotificationCenter.Notification n) {
			// FullName includes any namespace, so the cases in _buttonRender match only state
			// classes declared outside a namespace.
			var name = n.data["state"].GetType().FullName;
			this._buttonRender(name);
		}

		private void onChangeGrowSetting(NotificationCenter.Notification n) {
			this.soundToggle.setIsOn(GrowSettingManager.Instance.isMute() == false);
		}

		/// <summary>
		/// Redraws each node already in the container, then the status labels, so the chosen title
		/// text updates too.
		/// </summary>
		private void onChangeDegree() {
			var container = degreeView.FindChild("ScrollView/Container");
			foreach(Transform i in container) {
				i.GetComponent<GrowDegreeNode>().render();
			}
			this._render();
		}

		private void onServerSwitchModel() {
			// The app button appears only when has_reviewed is true. The review button also needs
			// more than 5 days and no saved review.
			var hasReviewed = ServerSwitchModel.Instance.data["has_reviewed"].AsBool;
			if(hasReviewed) {
				this.appButton.gameObject.SetActive(true);
				if(this.growModel.param.days > 5 && SaveWrapper.getBool(GrowSaveKey.REVIEW) == false) {
					this.reviewButton.gameObject.SetActive(true);
				}
			}
		}
		
		/// <summary>
		/// Runs the callback after the given seconds as a coroutine of this component, so the
		/// nested delays in _watch add up.
		/// </summary>
		private IEnumerator _wait(float time, System.Action callback) {
			yield return new WaitForSeconds(time);
			callback();
		}
	}
}
