/*
 * Keeps the pet's state: name, age in days, size, scale, fullness, cleaness and death. It rebuilds
 * that state from saved data in Awake and then about once a second. Days, size and scale come from
 * the time since the saved start time. Fullness and cleaness decay linearly from their last saved
 * value since their saved timestamp. Each refresh saves them back with a fresh timestamp, so the
 * next decay counts only the time since then. Every change posts onChangeGrowModel for listeners.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Reflection;

namespace PribeVia
{
	public class GrowModel : MonoBehaviour
	{
		public class Param
		{
			public string name;
			public int days;
			public float size;
			public float last_size;
			public float scale;
			public float fullness;
			public float cleaness;
			public bool isDead;
		}

		public Param param;
		private float _update_time;

		private void Awake()
		{
			param = new Param();
			_updateParam();
		}

		private void Update()
		{
			// The counter resets to 0 rather than subtracting one second, so refreshes are spaced
			// just over a second apart.
			_update_time += Time.deltaTime;
			if(_update_time > 1f) {
				_updateParam();
				_update_time = 0f;
			}
		}

		public void changeName(string name)
		{
			param.name = name;
			_saveName(name);
			_notify();
		}

		/// <summary>
		/// Adds to fullness and clamps the result to 0–100, so the default of 100 fills it from any
		/// level. Saving stamps FULLNESS_MODIFIED, which restarts decay from this moment. isDead is
		/// not recomputed here; it follows on the next refresh.
		/// </summary>
		public void attachFullness(float attach = 100f)
		{
			float fullness = param.fullness;
			fullness += attach;
			fullness = Mathf.Clamp(fullness, 0, 100);
			param.fullness = fullness;
			_saveFullness(fullness);
			_notify();
		}

		public void attachCleaness(float attach = 100f)
		{
			float cleaness = param.cleaness;
			cleaness += attach;
			cleaness = Mathf.Clamp(cleaness, 0, 100);
			param.cleaness = cleaness;
			_saveCleaness(cleaness);
			_notify();
		}

		public void reset()
		{
			// Collects every public static field name of GrowSaveKey and deletes each key whose
			// name does not start with an underscore, so underscore-named keys survive. Only saved
			// data is cleared. param keeps its values until the next refresh, which then restarts
			// the start time and the timestamps at now.
			var fieldNames = typeof(GrowSaveKey).GetFields(BindingFlags.Public | BindingFlags.Static).Select((f) => f.Name).ToArray();
			foreach(var fieldName in fieldNames) {
				if(fieldName.IndexOf("_") != 0) {
					var key = typeof(GrowSaveKey).GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(typeof(GrowSaveKey)).ToString();
					Tack.SaveWrapper.deleteKey(key);
				}
			}
		}

		private void _updateParam()
		{
			var name = _getNameSaved();
			var days = _makeDays();
			var size = _makeSize();
			var scale = _makeScale();
			var fullness = _makeFullness();
			var cleaness = _makeCleaness();

			param.name = name;
			param.days = days;
			param.size = size;
			// Read before _saveSize below, so last_size holds the size saved by the previous
			// refresh, or 0 if none was saved.
			param.last_size = _getLastSizeSaved();
			param.scale = scale;
			param.fullness = fullness;
			param.cleaness = cleaness;
			param.isDead = _isDead(param);
			_saveSize(size);
			_saveFullness(fullness);
			_saveCleaness(cleaness);
			_notify();
		}

		private int _makeDays()
		{
			var lifeTime = _getLifeTimeSaved();
			var time = GrowDefine.ONEDAY_TIME;
			Debug.Log(time);
			// The day count starts at 1: a lifetime of 2.5 times ONEDAY_TIME gives floor(2.5) + 1
			// = 3.
			var days = Mathf.FloorToInt(lifeTime / time) + 1;
			return days;
		}

		private float _makeSize()
		{
			var size_max = GrowDefine.SIZE_MAX;
			var size_min = GrowDefine.SIZE_MIN;
			var size_span = GrowDefine.SIZE_SPAN;

			var min_max_diff = size_max - size_min;
			var a = min_max_diff / size_span;
			var lifeTime = _getLifeTimeSaved();
			// Size grows linearly from SIZE_MIN and reaches SIZE_MAX after SIZE_SPAN of lifetime;
			// the clamp holds it at SIZE_MAX after that.
			var size = lifeTime * a + size_min;
			size = Mathf.Clamp(size, size_min, size_max);
			return size;
		}

		private float _makeScale()
		{
			var scale_max = GrowDefine.SCALE_MAX;
			var scale_min = GrowDefine.SCALE_MIN;
			var size_span = GrowDefine.SIZE_SPAN;

			var min_max_diff = scale_max - scale_min;
			var a = min_max_diff / size_span;
			var lifeTime = _getLifeTimeSaved();
			// Scale follows the same ramp over the same SIZE_SPAN, but between SCALE_MIN and
			// SCALE_MAX, so scale and size reach their maximum together.
			var scale = lifeTime * a + scale_min;
			scale = Mathf.Clamp(scale, scale_min, scale_max);
			return scale;
		}

		private float _makeFullness()
		{
			var max = 100f;
			var min = 0f;
			var span = GrowDefine.FULLNESS_SPAN;
			var full_diff = max - min;
			var a = full_diff / span;
			var last = _getLastFullnessSaved();
			var passedTime = _getPassedTimeLastFullnessSaved();
			// Fullness drops 100 points per FULLNESS_SPAN. With a span of 100, a last value of 50
			// and 10 passed, the result is 40; the clamp stops it at 0.
			var full = last - passedTime * a;
			full = Mathf.Clamp(full, min, max);
			return full;
		}

		private float _makeCleaness()
		{
			var max = 100f;
			var min = 0f;
			var span = GrowDefine.CLEANESS_SPAN;
			var clean_diff = max - min;
			var a = clean_diff / span;
			var last = _getLastCleanessSaved();
			var passedTime = _getPassedTimeLastCleanessSaved();
			var clean = last - passedTime * a;
			clean = Mathf.Clamp(clean, min, max);
			return clean;
		}

		private bool _isDead(Param param)
		{
			// Fullness is always clamped to 0–100, so this is true only at exactly 0; cleaness
			// plays no part.
			if(param.fullness <= 0) {
				return true;
			}
			return false;
		}

		private string _getNameSaved()
		{
			return Tack.SaveWrapper.getString(GrowSaveKey.NAME, GrowDefine.DEFAULT_NAME);
		}

		private float _getLifeTimeSaved()
		{
			var start = Tack.SaveWrapper.getString(GrowSaveKey.START_TIME);
			if(String.IsNullOrEmpty(start)) {
				// On a first run with no start time, now is stored, so the lifetime is 0 and days
				// starts at 1.
				start = Tack.DateUtil.toBinaryStr(Tack.DateUtil.getNow());
				Tack.SaveWrapper.setString(GrowSaveKey.START_TIME, start);
			}
			var passed = Tack.DateUtil.getPassedTime(Tack.DateUtil.parseFromBinaryStr(start));
			return (float)passed;
		}

		private float _getLastSizeSaved()
		{
			return Tack.SaveWrapper.getFloat(GrowSaveKey.SIZE_VALUE, 0);
		}

		private float _getLastFullnessSaved()
		{
			var fullness = 50f;
			return Tack.SaveWrapper.getFloat(GrowSaveKey.FULLNESS_VALUE, fullness);
		}

		private float _getPassedTimeLastFullnessSaved()
		{
			return _getPassedTimeFromKey(GrowSaveKey.FULLNESS_MODIFIED);
		}

		private float _getLastCleanessSaved()
		{
			var cleaness = 90f;
			return Tack.SaveWrapper.getFloat(GrowSaveKey.CLEANESS_VALUE, cleaness);
		}

		private float _getPassedTimeLastCleanessSaved()
		{
			return _getPassedTimeFromKey(GrowSaveKey.CLEANESS_MODIFIED);
		}

		private void _saveName(string s)
		{
			Tack.SaveWrapper.setString(GrowSaveKey.NAME, s);
		}

		private void _saveSize(float f)
		{
			Tack.SaveWrapper.setFloat(GrowSaveKey.SIZE_VALUE, f);
			string date = Tack.DateUtil.toBinaryStr(Tack.DateUtil.getNow());
			Tack.SaveWrapper.setString(GrowSaveKey.SIZE_MODIFIED, date);
		}

		private void _saveFullness(float f)
		{
			Tack.SaveWrapper.setFloat(GrowSaveKey.FULLNESS_VALUE, f);
			string date = Tack.DateUtil.toBinaryStr(Tack.DateUtil.getNow());
			Tack.SaveWrapper.setString(GrowSaveKey.FULLNESS_MODIFIED, date);
		}

		private void _saveCleaness(float f)
		{
			Tack.SaveWrapper.setFloat(GrowSaveKey.CLEANESS_VALUE, f);
			string date = Tack.DateUtil.toBinaryStr(Tack.DateUtil.getNow());
			Tack.SaveWrapper.setString(GrowSaveKey.CLEANESS_MODIFIED, date);
		}

		private float _getPassedTimeFromKey(string key)
		{
			var date = Tack.SaveWrapper.getString(key);
			// A missing timestamp is set to now and 0 is returned, so the first refresh applies no
			// decay to the default value.
			if(String.IsNullOrEmpty(date)) {
				date = Tack.DateUtil.toBinaryStr(Tack.DateUtil.getNow());
				Tack.SaveWrapper.setString(key, date);
				return 0f;
			}

			var passed = Tack.DateUtil.getPassedTime(Tack.DateUtil.parseFromBinaryStr(date));
			return (float)passed;
		}

		private void _notify()
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "onChangeGrowModel");
		}
	}
}
