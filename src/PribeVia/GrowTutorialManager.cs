/*
 * Shows one-time tutorial dialogs on boot, after eating and on entering watch mode. Each is
 * guarded by a saved flag that is set before the dialog is queued, so it appears only once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Tack;

namespace PribeVia
{
	public class GrowTutorialManager : MonoBehaviour
	{
		private GrowModel growModel;

		private void Awake()
		{
			growModel = FindObjectOfType<GrowModel>();
            NotificationCenter.DefaultCenter.AddObserver( this, "onBoot");
            NotificationCenter.DefaultCenter.AddObserver( this, "onFinishEat");
            NotificationCenter.DefaultCenter.AddObserver( this, "onStartWatchMode");
		}

		private void onBoot()
		{
			if(!Tack.SaveWrapper.getBool(GrowSaveKey.TUTO_FIRST_DESC)) {
				Tack.SaveWrapper.setBool(GrowSaveKey.TUTO_FIRST_DESC, true);
				var dialog = new GrowDialogManager.Dialog();
				dialog.message = "お世話はとっても簡単です！まずはえさをあげてみましょう！";
				GrowDialogManager.Instance.addTail(dialog);
			}
		}

		private void onFinishEat()
		{
			if(!Tack.SaveWrapper.getBool(GrowSaveKey.TUTO_FIRST_FOOD)) {
				Tack.SaveWrapper.setBool(GrowSaveKey.TUTO_FIRST_FOOD, true);
				var dialog = new GrowDialogManager.Dialog();
				dialog.message = "えさを食べましたね！その調子でもっとえさをあげましょう！";
				GrowDialogManager.Instance.addTail(dialog);
			} else if(!Tack.SaveWrapper.getBool(GrowSaveKey.TUTO_FIRST_FULL) && growModel.param.fullness > 99) {
				Tack.SaveWrapper.setBool(GrowSaveKey.TUTO_FIRST_FULL, true);
				var dialog = new GrowDialogManager.Dialog();
				dialog.message = "おなかがいっぱいになったみたいです！4日に一度はえさをあげてくださいね！";
				// Clicking this dialog queues a second one. Clicking that one schedules hunger
				// notifications and, 3 seconds later, queues the walk suggestion.
				dialog.onClick = (res) => {
					var noticeDialog = new GrowDialogManager.Dialog();
					noticeDialog.message = "忘れないようにおなかがすいたら通知しますね！";

					noticeDialog.onClick = (_res) => {
						// param is read at click time, so the reminders are timed from the
						// fullness at that moment, not when the meal ended.
						GrowPush.setGrowNotifications(growModel.param);
						_osanpoDialog();
					};
					GrowDialogManager.Instance.addTail(noticeDialog);
				};
				GrowDialogManager.Instance.addTail(dialog);
			}
		}

		private void onStartWatchMode()
		{
			if(!Tack.SaveWrapper.getBool(GrowSaveKey.TUTO_FIRST_WATCH_MODE)) {
				Tack.SaveWrapper.setBool(GrowSaveKey.TUTO_FIRST_WATCH_MODE, true);
				var dialog = new GrowDialogManager.Dialog();
				dialog.message = "お散歩モードでは自分で操作することもできます！いっしょにお散歩しましょう！";
				GrowDialogManager.Instance.addTail(dialog);
			}
		}

		private void _osanpoDialog()
		{
			// The delay runs as this component's coroutine, so it is lost if this object is
			// disabled or destroyed first.
			StartCoroutine(_wait(3f, () => {
				var dialog = new GrowDialogManager.Dialog();
				dialog.message = "おなかいっぱいになったらいっしょにお散歩なんかもどうですか？";
				GrowDialogManager.Instance.addTail(dialog);
			}));
		}

		private IEnumerator _wait(float time, Action callback)
		{
			yield return new WaitForSeconds(time);
			callback();
		}
	}
}
