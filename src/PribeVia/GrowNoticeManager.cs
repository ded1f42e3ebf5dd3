/*
 * Listens for onBoot and onFinishEat and queues tickers about the pet's state read from GrowModel.
 * On boot, a living pet reports growth of more than 0.01 since the last saved size, and hunger
 * when fullness is below 50. After a meal that leaves fullness above 99, it shows a full message
 * and, 5 seconds later, an interstitial ad.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Tack;
using ObroLin;

namespace PribeVia
{
	public class GrowNoticeManager : MonoBehaviour
	{
		private GrowModel growModel;

		private void Awake()
		{
			growModel = FindObjectOfType<GrowModel>();
            NotificationCenter.DefaultCenter.AddObserver( this, "onBoot");
            NotificationCenter.DefaultCenter.AddObserver( this, "onFinishEat");
		}

		private void onBoot()
		{
			if(growModel.param.isDead) {
				return;
			}

			// A last_size of 0 means no earlier size was saved, so no growth is reported.
			if(growModel.param.last_size > 0 && growModel.param.size - growModel.param.last_size > 0.01f) {
				var diff = growModel.param.size - growModel.param.last_size;
				var ticker = new GrowTickerManager.Ticker();
				ticker.message = "前回より" + diff.ToString() + GrowDefine.SIZE_UNIT + "大きくなりました！";
				GrowTickerManager.Instance.addHead(ticker);
			}

			// Both tickers go to the head of the queue. When the ticker is idle, addHead starts
			// the first one at once, so the growth message shows before the hunger one.
			if(growModel.param.fullness < 50) {
				var ticker = new GrowTickerManager.Ticker();
				ticker.message = "おなかが空いているみたいです。";
				GrowTickerManager.Instance.addHead(ticker);
			}
		}

		private void onFinishEat()
		{
			if(growModel.param.fullness > 99) {
				var ticker = new GrowTickerManager.Ticker();
				ticker.message = "おなかいっぱいになって喜んでいますね！";
				GrowTickerManager.Instance.addHead(ticker);

				StartCoroutine(_wait(5f, () => {
					ADService.Instance.showInterstitial();
				}));
			}
		}

		private IEnumerator _wait(float time, Action callback)
		{
			yield return new WaitForSeconds(time);
			callback();
		}
	}
}
