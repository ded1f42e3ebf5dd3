/*
 * Shows short banner messages one at a time from a queue, using a single button instantiated from
 * the UIs/TickerButton prefab under the object named Canvas. Adding a ticker calls _check, which
 * starts the next one only when none is current. _show fills in the text and icon and slides the
 * banner in. The banner stays for 3 seconds, then _hide slides it back. One second later, current
 * is cleared and _check runs again, so current acts as the busy flag.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Tack;

namespace PribeVia
{
	public class GrowTickerManager : Tack.SingletonMonoBehaviour<GrowTickerManager>
	{
		public class Ticker
		{
			public string id;
			public Sprite sprite;
			public string message;
			public Action onClick;
		}

		private Ticker current;
		private float CANVAS_WIDTH = 640f;
		private List<Ticker> tasks = new List<Ticker>();
		private Transform canvas;
		private Transform tickerButton;
		private Transform icon;
		private RectTransform tickerButtonRect;
		private Vector3 tickerButtonPos;
		private Vector3 tickerButtonSize;
		private UnityEngine.UI.Button tickerButtonUI;
		private UnityEngine.UI.Image iconUI;
		private UnityEngine.UI.Text tickerTextUI;

		private void Awake()
		{
			// Awake needs a GameObject named Canvas and a prefab that has Icon and Text children.
			canvas = GameObject.Find("Canvas").transform;
			tickerButton = _instantiate().transform;
			tickerButton.gameObject.SetActive(false);
			icon = tickerButton.FindChild("Icon");

			tickerButton.SetParent(canvas, false);
			tickerButtonRect = tickerButton.GetComponent<RectTransform>();
			// The rest position is x = CANVAS_WIDTH at the prefab's own y; both animations start
			// or end there.
			tickerButtonRect.localPosition = new Vector2(CANVAS_WIDTH, tickerButtonRect.localPosition.y);
			tickerButtonPos = tickerButtonRect.localPosition;
			tickerButtonSize = tickerButtonRect.sizeDelta;
			tickerButtonUI = tickerButton.GetComponent<UnityEngine.UI.Button>();
			iconUI = icon.GetComponent<UnityEngine.UI.Image>();
			tickerTextUI = tickerButton.FindChild("Text").GetComponent<UnityEngine.UI.Text>();
		}

		public static Ticker create()
		{
			return new Ticker();
		}

		public void addTail(Ticker ticker)
		{
			tasks.Add(ticker);
			_check();
		}

		public void addHead(Ticker ticker)
		{
			// Moves ahead of queued tickers, but never interrupts the one already showing.
			tasks.Insert(0, ticker);
			_check();
		}

		private GameObject _instantiate()
		{
			var prefab = Resources.Load<GameObject>("UIs/TickerButton");
			return Instantiate(prefab);
		}

		private void _check()
		{
			if(current != null || tasks.Count == 0) {
				return;
			}
			current = tasks[0];
			tasks.RemoveAt(0);

			_show();
		}

		private void _show()
		{
			tickerButton.gameObject.SetActive(true);

			// A local copy, so the click handler below stays bound to this ticker even after
			// this.current is cleared or replaced.
			var current = this.current;
			tickerTextUI.text = current.message;
			if(current.sprite != null) {
				iconUI.sprite = current.sprite;
				icon.gameObject.SetActive(true);
			} else {
				iconUI.sprite = null;
				icon.gameObject.SetActive(false);
			}

			tickerButtonUI.enabled = true;
			if(current.onClick == null) {
				tickerButtonUI.enabled = false;
			}

			// Listeners from the previous ticker are removed first, so a click runs only this
			// ticker's action.
			tickerButtonUI.onClick.RemoveAllListeners();
			tickerButtonUI.onClick.AddListener(() => {
				if(current.onClick != null) {
					current.onClick();
				}
			});

			StartCoroutine(_showAnimation(() => {
				StartCoroutine(_wait(3, () => {
					_hide();
				}));
			}));
		}

		private void _hide()
		{
			StartCoroutine(_hideAnimation(() => {

				StartCoroutine(_wait(1, () => {
					tickerButton.gameObject.SetActive(false);
					this.current = null;
					_check();
				}));
			}));
		}

		private IEnumerator _showAnimation(Action callback)
		{
			var anime_time = 0.5f;
			var pos = tickerButtonPos;
			var size = tickerButtonSize;
			// Centers the banner on a 640-wide canvas: a banner 400 wide ends at 320 - 200 = 120.
			var to_x = CANVAS_WIDTH / 2f - size.x / 2f;
			var tw = tickerButton.GetComponent<uTools.uTweenPosition>();
			tw.Reset();
			tw.from.x = pos.x;
			tw.from.y = pos.y;
			tw.to.x = to_x;
			tw.to.y = tw.from.y;
			tw.duration = anime_time;
			tw.easeType = uTools.EaseType.easeOutBack;
			tw.Play(uTools.PlayDirection.Forward);

			// The callback is timed by the same duration given to the tween.
			yield return new WaitForSeconds(anime_time);
			callback();
		}

		private IEnumerator _hideAnimation(Action callback)
		{
			var anime_time = 0.5f;
			var pos = tickerButtonPos;
			var size = tickerButtonSize;
			var from_x = CANVAS_WIDTH / 2f - size.x / 2f;
			var tw = tickerButton.GetComponent<uTools.uTweenPosition>();
			tw.Reset();
			tw.from.x = from_x;
			tw.from.y = pos.y;
			tw.to.x = pos.x;
			tw.to.y = tw.from.y;
			tw.duration = anime_time;
			tw.easeType = uTools.EaseType.easeInBack;
			tw.Play(uTools.PlayDirection.Forward);

			yield return new WaitForSeconds(anime_time);
			callback();
		}

		private IEnumerator _wait(float time, Action callback)
		{
			yield return new WaitForSeconds(time);
			callback();
		}
	}
}
