/*
 * Replaces all scheduled local notifications with up to three hunger reminders. They are timed for
 * when fullness will fall to 60, 40 and 20, at the drain rate set by FULLNESS_SPAN. A reminder is
 * skipped when fullness is already at or below its threshold.
 */
using UnityEngine;
using Tack;

namespace PribeVia
{
	public class GrowPush : MonoBehaviour
	{
		public static void setGrowNotifications(GrowModel.Param param)
		{
			LocalPushWrapper.clear();
			_setFullnessNotifications(param.fullness, GrowDefine.FULLNESS_SPAN);
		}

		private static void _setFullnessNotifications(float current, float base_time)
		{
			float timing = 60;
			int minutes = _makeMinutes(current, base_time, timing);
			if(minutes > 0) {
				LocalPushWrapper.setNotification(_makeNotification("ぞうが呼んでいます", "りんご食べたいな", minutes));
			}

			timing = 40;
			minutes = _makeMinutes(current, base_time, timing);
			if(minutes > 0) {
				LocalPushWrapper.setNotification(_makeNotification("ぞうが呼んでいます", "おなかすいたよ", minutes));
			}

			timing = 20;
			minutes = _makeMinutes(current, base_time, timing);
			if(minutes > 0) {
				LocalPushWrapper.setNotification(_makeNotification("ぞうが呼んでいます", "死にそうです。どうかエサを・・・", minutes));
			}
		}

		private static LocalPushWrapper.Notification _makeNotification(string title, string message, int minutes)
		{
			var n = LocalPushWrapper.create();
			n.title = title;
			n.message = message;
			n.minutes = minutes;
			return n;
		}

		private static int _makeMinutes(float current, float base_time, float timing)
		{
			// per1Time is the time one fullness point takes to drain. With base_time 6000, current
			// 80 and timing 60: per1Time is 60, diff is 20, and 20 * 60 / 60 = 20, which is set as
			// the notification's minutes. A result of 0 means nothing is scheduled.
			var per1Time = base_time / 100f;
			var diff = current - timing;
			if(diff <= 0) {
				return 0;
			}
			var hour = (diff * per1Time) / 60f;
			return Mathf.FloorToInt(hour);
		}
	}
}
