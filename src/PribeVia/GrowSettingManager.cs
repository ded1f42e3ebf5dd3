/*
 * Stores the sound mute setting, which defaults to unmuted. When the setting changes, it applies
 * it to AudioService and posts onChangeGrowSetting.
 */
using UnityEngine;
using Tack;

namespace PribeVia
{
	public class GrowSettingManager : SingletonMonoBehaviour<GrowSettingManager>
	{
		public bool isMute()
		{
			return Tack.SaveWrapper.getBool(GrowSaveKey._SOUND_MUTE_SETTING, false);
		}

		public void setIsMute(bool flag)
		{
			Tack.SingletonMonoBehaviour<AudioService>.instance.SetMuteMode(flag);
			Tack.SaveWrapper.setBool(GrowSaveKey._SOUND_MUTE_SETTING, flag);
			_notify();
		}

		private void _notify()
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "onChangeGrowSetting");
		}
	}
}
