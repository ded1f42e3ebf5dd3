/*
 * Static app-wide constants: share text, app ids, growth timing and size limits, and analytics
 * settings.
 */
using UnityEngine;

namespace PribeVia {
public class GrowDefine : MonoBehaviour {

	public static string SHARE_MESSAGE = "ぞう育成中。";
	public static string SHARE_URL = "http://share.example/app";

	public static string IOS_APP_ID = "YOUR_IOS_APP_ID";
	public static string ANDROID_APP_ID = "YOUR_ANDROID_APP_ID";

	/// <summary>
	/// Divides the day and growth spans, e.g. a value of 2 makes a day 43200 seconds.
	/// </summary>
	public static float ADJUST_SPEED = 1.0f;

	// DEFAULT
	public static string DEFAULT_NAME = "あなたのゾウ";
	/// <summary>
	/// Static initializers run in text order, so ADJUST_SPEED must stay declared above; declared
	/// below, it would read 0 here and divide by zero.
	/// </summary>
	public static float ONEDAY_TIME = 86400 / ADJUST_SPEED;
	public static float SIZE_MAX = 6000;
	public static float SIZE_MIN = 1500;
	public static float SIZE_SPAN = 31536000f / ADJUST_SPEED; // 一回の成長幅
	public static string SIZE_UNIT = "kg";
	public static float FULLNESS_SPAN = 432000; // (60 * 60) * 24 * 5;
	public static float CLEANESS_SPAN = 432000; // (60 * 60) * 24 * 5;
	public static float SCALE_MAX = 1.5f;
	public static float SCALE_MIN = 0.5f;
	public static string ANALYTICS_PROFILE_ID = "YOUR_ANALYTICS_PROFILE_ID";
	public static string ANALYTICS_APP_NAME = "ぞう育成";
	public static string ANALYTICS_APP_VERSION = "1";

	public static string STORE_URL = "https://play.google.com/store/apps/details?id=" + ANDROID_APP_ID;
}

}
