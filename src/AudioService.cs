/*
 * Plays background music and sound effects from clips loaded out of the Resources folders
 * Audio/BGM and Audio/SE. Awake creates two looping BGM sources and one SE source on this
 * GameObject. CurrentAudioSource marks the BGM source in use, and SubAudioSource gives the other
 * one, so each new track starts on the idle source. PlayBgm switches at once. PlayBgmCrossFade
 * fades the old source out and the new one in through two coroutines, and it keeps their handles
 * so later calls can cancel them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Tack;

/// <summary>
/// Two looping BGM sources take turns so one can fade out while the other fades in. A third,
/// non-looping source plays SE. All clips share one cache keyed by the name they were asked for.
/// </summary>
public class AudioService : SingletonMonoBehaviour<AudioService> {
	public bool DebugMode = false;
	public bool MuteMode = false;

	[Range(0, 1)]
	public float TargetVolume = 1f;

	[NonSerialized]
	public AudioSource CurrentAudioSource;
	
	[NonSerialized]
	public AudioSource SeAudioSource;

	[NonSerialized]
	public float TimeToFade = 3;

	/// <summary>
	/// The fade-in waits TimeToFade * (1 - CrossFadeRatio) seconds. A ratio of 1 starts both fades
	/// together, and with TimeToFade 3 a ratio of 0.5 delays the new track by 1.5 s.
	/// </summary>
	[Range(0, 1)]
	public float CrossFadeRatio = 1;

	/// <summary>
	/// Returns the first BGM source that is not CurrentAudioSource. When CurrentAudioSource is null
	/// this is the first source in the list, and before Awake runs it is null.
	/// </summary>
	public AudioSource SubAudioSource {
		get {
			if (AudioSources == null) return null;
			foreach (var asource in AudioSources) {
				if (asource != CurrentAudioSource) return asource;
			}
			return null;
		}
	}

	private List<AudioSource> AudioSources;
	private Dictionary<string, AudioClip> AudioClipDict;

	// フェードイン・フェードアウトのコルーチン情報を保存しておく
	private IEnumerator fadeOutCoroutine, fadeInCoroutine;

	public void Awake() {
		this.AudioSources = new List<AudioSource>();
		this.AudioSources.Add(this.gameObject.AddComponent<AudioSource>());
		this.AudioSources.Add(this.gameObject.AddComponent<AudioSource>());
		foreach (var asource in this.AudioSources) {
			asource.playOnAwake = false;
			asource.volume = 0;
			asource.loop = true;
		}

		this.SeAudioSource = this.gameObject.AddComponent<AudioSource>();
		this.SeAudioSource.playOnAwake = false;
		this.SeAudioSource.volume = 1;
		this.SeAudioSource.loop = false;

		this.AudioClipDict = new Dictionary<string, AudioClip>();

		// A listener is added here when every listener found is disabled, which includes finding
		// none at all.
		if (FindObjectsOfType(typeof(AudioListener))
			.All((o) => { return !((AudioListener)o).enabled; })) {
			this.gameObject.AddComponent<AudioListener>();
		}
	}

	public void OnGUI() {
		if (this.DebugMode) {
			if (this.AudioClipDict.Count == 0) {
				GUI.Box(new Rect(10, 10, 200, 50), "BGM Manager(Debug Mode)");
				GUI.Label(new Rect(10, 35, 80, 20), "Audio clips not found.");
			} else {
				// The box grows 25 pixels per cached clip. The three labels sit at y 30, 50 and
				// 70, and the clip rows start at y 100, so the two Stop buttons land below the
				// last clip.
				GUI.Box(new Rect(10, 10, 200, 150 + AudioClipDict.Count * 25), "BGM Manager(Debug Mode)");

				var i = 0;
				GUI.Label(new Rect(20, 30 + i++ * 20, 180, 20), "Target Volume : " + this.TargetVolume.ToString("0.00"));
				GUI.Label(new Rect(20, 30 + i++ * 20, 180, 20), "Time to Fade : " + this.TimeToFade.ToString("0.00"));
				GUI.Label(new Rect(20, 30 + i++ * 20, 180, 20), "Crossfade Ratio : " + this.CrossFadeRatio.ToString("0.00"));

				i = 0;
				foreach (string clipName in this.AudioClipDict.Keys) {
					var isPlaying = (CurrentAudioSource != null) && (CurrentAudioSource.clip == AudioClipDict[clipName]);
					if (GUI.Button(new Rect(20, 100 + i * 25, 40, 20), "Play")) {
						this.PlayBgm(clipName);
					}
					
					string label = string.Format("[{0}] {1}", isPlaying ? "X" : "_", clipName);
					GUI.Label(new Rect(70, 100 + i * 25, 1000, 20), label);
					i++;
				}

				if (GUI.Button(new Rect(20, 100 + i++ * 25, 180, 20), "Stop")) {
					this.StopBgm();
				}
				if (GUI.Button(new Rect(20, 100 + i++ * 25, 180, 20), "Stop Immediately")) {
					this.StopBgmImmediately();
				}
			}
		}
	}

	#region BGM
	public void PlayBgm(string bgmName) {
		if (isExistBgm(bgmName) == false) {
			Debug.LogError(string.Format("BGM名[{0}]が見つかりません。", bgmName));
			return;
		}
		if ((this.CurrentAudioSource != null) && (this.CurrentAudioSource.clip == this.AudioClipDict[bgmName])) {
			return;
		}
        if(this.MuteMode) {
            return;
        }

		stopFadeOut();
		stopFadeIn();

		// This also clears CurrentAudioSource, so SubAudioSource then returns the first BGM
		// source. The new track starts there at TargetVolume with no fade.
		this.StopBgmImmediately();

		this.CurrentAudioSource = this.SubAudioSource;
		this.CurrentAudioSource.clip = this.AudioClipDict[bgmName];
		this.CurrentAudioSource.volume = TargetVolume;
		this.CurrentAudioSource.Play();
	}

	public void PlayBgmCrossFade(string bgmName) {
        if(this.MuteMode) {
            return;
        }
		if (this.isExistBgm(bgmName) == false) {
			Debug.LogError(string.Format("BGM名[{0}]が見つかりません。", bgmName));
			return;
		}
		if ((this.CurrentAudioSource != null) && (this.CurrentAudioSource.clip == this.AudioClipDict[bgmName])) {
			return;
		}

		stopFadeOut();
		stopFadeIn();

		// StopBgm fades the old source while it keeps its clip. CurrentAudioSource then moves to
		// the other source, so both play side by side during the overlap.
		this.StopBgm();
		var delay = this.TimeToFade * (1 - this.CrossFadeRatio);

		this.CurrentAudioSource = this.SubAudioSource;	// インスペクタで変更されていた場合の対処
		this.CurrentAudioSource.clip = this.AudioClipDict[bgmName];
		// The fade starts from the new source's present volume, which is 0 after Awake or after a
		// finished fade-out.
		this.fadeInCoroutine = this.fadeIn(this.CurrentAudioSource, this.TimeToFade, this.CurrentAudioSource.volume, this.TargetVolume, delay);
		this.StartCoroutine(this.fadeInCoroutine);
	}

	public void StopBgm() {
		stopFadeIn();
		if (this.CurrentAudioSource != null) {
			this.fadeOutCoroutine = this.fadeOut(this.CurrentAudioSource, this.TimeToFade, this.CurrentAudioSource.volume, 0);
			this.StartCoroutine(this.fadeOutCoroutine);
		}
	}

	public void StopBgmImmediately() {
		// This cancels both fades in one call, so both handles are cleared to keep stopFadeIn and
		// stopFadeOut from stopping finished coroutines.
		this.StopAllCoroutines();
		this.fadeInCoroutine = null;
		this.fadeOutCoroutine = null;
		foreach(var value in this.AudioSources) {
			value.Stop();
		}
		this.CurrentAudioSource = null;
	}

	/// <summary>
	/// Play is called only after the delay, so the source stays silent until then. Volume then
	/// follows elapsed Time.time linearly: with timeToFade 3 going from 0 to 1, it is 0.5 at 1.5 s.
	/// Past timeToFade it snaps to toVolume and clears its handle.
	/// </summary>
	private IEnumerator fadeIn(AudioSource bgm, float timeToFade, float fromVolume, float toVolume, float delay) {
		if (delay > 0) {
			yield return new WaitForSeconds(delay);
		}

		var startTime = Time.time;

		bgm.Play();

		while (true) {
			var spentTime = Time.time - startTime;
			if (spentTime > timeToFade) {
				bgm.volume = toVolume;
				this.fadeInCoroutine = null;
				break;
			}
			var rate = spentTime / timeToFade;
			var vol = Mathf.Lerp(fromVolume, toVolume, rate);

			bgm.volume = vol;
			yield return null;
		}
	}

	/// <summary>
	/// At the end the source is stopped and its clip dropped. A later play call for that clip is
	/// then not taken as the current track.
	/// </summary>
	private IEnumerator fadeOut(AudioSource bgm, float timeToFade, float fromVolume, float toVolume) {
		var startTime = Time.time;

		while (true) {
			var spentTime = Time.time - startTime;
			if (spentTime > timeToFade) {
				bgm.volume = toVolume;
				bgm.Stop();
				bgm.clip = null;

				this.fadeOutCoroutine = null;
				break;
			}
			var rate = spentTime / timeToFade;
			var vol = Mathf.Lerp(fromVolume, toVolume, rate);

			bgm.volume = vol;
			yield return null;
		}
	}

	private void stopFadeIn() {
		if(this.fadeInCoroutine != null) {
			this.StopCoroutine(this.fadeInCoroutine);
		}
		this.fadeInCoroutine = null;
	}

	private void stopFadeOut() {
		if(this.fadeOutCoroutine != null) {
			this.StopCoroutine(this.fadeOutCoroutine);
		}
		this.fadeOutCoroutine = null;
	}

	#endregion
	#region SE
	public void PlaySe(string seName, float volume = 1) {
        if(this.MuteMode) {
            return;
        }
		if (this.isExistSe(seName) == false) {
			Debug.LogError(string.Format("SE名[{0}]が見つかりません。", seName));
			return;
		}
		
		SeAudioSource.PlayOneShot(this.AudioClipDict[seName], volume);
	}
	#endregion

	/// <summary>
	/// Checks the shared cache before Resources/Audio/BGM. The key is the bare name, so a name
	/// first loaded as SE returns that SE clip here, and the other way round.
	/// </summary>
	private bool isExistBgm(string fileName) {
		if (this.AudioClipDict.ContainsKey(fileName)) {
			return true;
		}
		else {
			var clip = Resources.Load<AudioClip>("Audio/BGM/" + fileName);
			if (clip != null) {
				this.AudioClipDict.Add(fileName, clip);
				return true;
			}
			return false;
		}
	}

	private bool isExistSe(string fileName) {
		if (this.AudioClipDict.ContainsKey(fileName)) {
			return true;
		} else {
			var clip = Resources.Load<AudioClip>("Audio/SE/" + fileName);
			if (clip != null) {
				this.AudioClipDict.Add(fileName, clip);
				return true;
			}
			return false;
		}
	}

	public void LoadBgm(string fileName) {
		this.isExistBgm(fileName);
	}

	public void LoadSe(string fileName) {
		this.isExistSe(fileName);
	}

	public bool IsMuteMode() {
		return this.MuteMode;
	}

	/// <summary>
	/// Muting sets TargetVolume to 0 and unmuting sets it to 1, applied at once to both BGM
	/// sources. The SE source keeps its volume, but PlaySe returns early while muted.
	/// </summary>
	public void SetMuteMode(bool flag) {
		this.MuteMode = flag;
		if(flag) {
			this.TargetVolume = 0;
		} else {
			this.TargetVolume = 1;
		}
		foreach (AudioSource audioSource in this.AudioSources) {
			audioSource.volume = this.TargetVolume;
		}
	}
}
