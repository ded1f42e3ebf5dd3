/*
 * Shows queued dialogs one at a time in a single view. Callers queue Dialog objects at the tail or
 * the head. Each frame, if none is showing, the first is taken, its text and its one- or
 * two-button layout are filled, and it scales in. A button press clears listeners, starts the
 * scale-out and calls the dialog's callback; the next dialog waits until the half-second hide
 * ends.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

// ダイアログ巡回
// ・dialog.prefabを生成して、初期化する処理をここで持つ。
using Tack;

namespace PribeVia {

public class GrowDialogManager : SingletonMonoBehaviour<GrowDialogManager> {

	public enum TYPE {

		SINGLE,
		SELECT,
	}

	public class Dialog {

		public string message = "message text";
		public string yesButton = "OK";
		public string noButton = "NO";
		public string id;
		public TYPE type;
		/// <summary>
		/// Gets true from a yes button and false from a no button; may be null.
		/// </summary>
		public Action<bool> onClick;   
	}

	Dialog current;
	List<Dialog> tasks = new List<Dialog>();

	Transform canvas;
	Transform dialogView;
	Transform container;
	Transform singleButtons;
	Transform selectButtons;
	uTools.uTweenScale tw;

	Image dialogViewImage;
	Text messageText;
	Button singleYesButton;
	Button selectYesButton;
	Button selectNoButton;

	Text singleYesButtonText;
	Text selectYesButtonText;
	Text selectNoButtonText;

	void Awake (){
      
		this.canvas = GameObject.Find ("Canvas").transform;
		this.dialogView = this._instantiate().transform;
		this.dialogView.SetParent (this.canvas, false);
		this.container = this.dialogView.FindChild ("Container");
		this.singleButtons = this.container.FindChild ("SingleButtons");
		this.selectButtons = this.container.FindChild ("SelectButtons");

		this.tw = this.container.GetComponent<uTools.uTweenScale> ();
		this.tw.enabled = false;

		this.dialogViewImage = this.dialogView.GetComponent<Image>();
		this.messageText = this.container.FindChild ("MessageFrame/MessageText").GetComponent<Text>();
		this.singleYesButton = this.singleButtons.FindChild ("YesButton").GetComponent<Button> ();
		this.selectYesButton = this.selectButtons.FindChild ("YesButton").GetComponent<Button> ();
		this.selectNoButton = this.selectButtons.FindChild ("NoButton").GetComponent<Button> ();

		this.singleYesButtonText = this.singleButtons.FindChild ("YesButton/Text").GetComponent<Text> ();
		this.selectYesButtonText = this.selectButtons.FindChild ("YesButton/Text").GetComponent<Text> ();
		this.selectNoButtonText = this.selectButtons.FindChild ("NoButton/Text").GetComponent<Text> ();

		// An index equal to the child count moves the view to the last sibling, drawn over other
		// Canvas UI.
		this.dialogView.SetSiblingIndex (this.canvas.transform.childCount);
	}

	void Update(){
      
		this._check ();
	}

	public static Dialog create(){
		return new Dialog ();
	}

	public void addTail(Dialog task){
      
		this.tasks.Add (task);
	}

	public void addHead(Dialog task){
      
		// Makes the dialog next without interrupting the one on screen: queueing A by addTail then
		// B by addHead in one frame shows B first.
		this.tasks.Insert (0, task);
	}

	GameObject _instantiate(){
      
		GameObject prefab = Resources.Load<GameObject>("UIs/DialogView");
		return GameObject.Instantiate (prefab);
	}

	void _check(){
      
		if (this.current != null || this.tasks.Count == 0) {
			return;
		}

		this.current = this.tasks [0];
		this.tasks.RemoveAt (0);

		this._show ();
	}

	void _show(){
      
		Dialog task = this.current;

		this.messageText.text = task.message;

		// type defaults to SINGLE, the enum's first value, when a caller leaves it unset.
		switch (task.type) {

			case TYPE.SINGLE:
              
				this.singleButtons.gameObject.SetActive (true);
				this.selectButtons.gameObject.SetActive (false);

				this.singleYesButtonText.text = task.yesButton;

				// Listeners are added per dialog and all removed in _hide, so a button can't fire
				// an earlier dialog's callback.
				this.singleYesButton.onClick.AddListener (delegate {
                  
					// Hiding starts before the callback, so a dialog the callback queues shows
					// only after this one's hide ends.
					this._hide();
					if (task.onClick != null) {
						task.onClick(true);
					}
                  
              	});
              
				break;

			case TYPE.SELECT:
              
				this.singleButtons.gameObject.SetActive (false);
				this.selectButtons.gameObject.SetActive (true);

				this.selectYesButtonText.text = task.yesButton;
				this.selectNoButtonText.text = task.noButton;

				this.selectYesButton.onClick.AddListener (delegate {

					this._hide();
					if (task.onClick != null) {
						task.onClick(true);
					}

				});

				this.selectNoButton.onClick.AddListener (delegate {

					this._hide();
					if (task.onClick != null) {
						task.onClick(false);
					}

				});

				break;
		}

		this.dialogView.SetSiblingIndex (this.canvas.transform.childCount);

		this.dialogViewImage.enabled = true;
		this._showAnimation ();
	}

	void _hide(){
      
		this.singleYesButton.onClick.RemoveAllListeners ();
		this.selectYesButton.onClick.RemoveAllListeners ();
		this.selectNoButton.onClick.RemoveAllListeners ();

		this.dialogViewImage.enabled = false;

		// current clears only after the 0.5 s hide tween, so the next dialog can't take over the
		// view mid-animation.
		this.StartCoroutine (this._hideAnimation (() => {
			this.current = null;
		}));
	}

	void _showAnimation(){
    
		float animateTime = 0.5f;

		// Reset followed by new from/to values reuses the one tween for both directions; here x
		// and y grow from 0 to 1 with a bouncing ease.
		this.tw.Reset ();

		this.tw.from.x = 0f;
		this.tw.from.y = 0f;
		this.tw.to.x = 1f;
		this.tw.to.y = 1f;

		this.tw.duration = animateTime;
		this.tw.easeType = uTools.EaseType.easeOutBounce;

		this.tw.Play (uTools.PlayDirection.Forward);
	}

	IEnumerator _hideAnimation(Action callback){
      
		float animateTime = 0.5f;

		this.tw.Reset ();

		this.tw.from.x = 1f;
		this.tw.from.y = 1f;
		this.tw.to.x = 0f;
		this.tw.to.y = 0f;

		this.tw.duration = animateTime;
		this.tw.easeType = uTools.EaseType.easeInBack;

		// Waits the tween's duration, so the callback fires once the view has shrunk to 0.
		this.tw.Play (uTools.PlayDirection.Forward);

		yield return new WaitForSeconds (animateTime);

		callback ();
	}

	IEnumerator _wait(float time, Action callback){
      
		yield return new WaitForSeconds (time);

		callback ();
	}
}

}
