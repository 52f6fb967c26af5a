/*
 * Plays named background music and sound effects from one persistent instance, with each static
 * method forwarding to a private method through Singleton Instance. Awake builds the sources: one
 * looping BGM source, 10 SE sources, and 30 sources for effects that may overlap. Update rewrites
 * each source's volume every frame from the BGM, SE and SimultaneousSE lists, or sets it to zero
 * while muted. All play, stop and volume calls find clips by AudioClip name.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager> {

	public bool bgm_mute;
	public bool se_mute;
	public BGM[] bgm_list;
	[SerializeField] SE[] se_list;
	public SimultaneousSE[] sse_list;

	AudioSource bgm_source;
	AudioSource[] se_source;
	AudioSource[] sse_source;
	
	public bool dontDestroyOnLoad = true;
	
	void Awake()
	{
		// Any copy other than the registered instance destroys its whole GameObject and returns
		// before adding any sources.
		if(this != Singleton<SoundManager>.Instance)
		{
			Destroy(this.gameObject);
			return;
		}
		//他のシーンからこのオブジェクトにアクセスが出来なくなるので、エラーがでる時はfalseにする
		if(dontDestroyOnLoad)
			DontDestroyOnLoad(gameObject);

		// BGM用のオーディオソース作る
		bgm_source = gameObject.AddComponent<AudioSource>();
		bgm_source.loop = true;
		
		// SE用のオーディオソース作る
		se_source = new AudioSource[10];
		// These 10 sources cap how many distinct regular SE clips can play at the same time.
		for (int i = 0; i < se_source.Length; ++i) {
			se_source[i] = gameObject.AddComponent<AudioSource>();
		}

		// 同時再生可能SE用のオーディオソース作る
		sse_source = new AudioSource[30];
		for (int i = 0; i < sse_source.Length; ++i) {
			sse_source[i] = gameObject.AddComponent<AudioSource>();
		}
	}

	void Start () {
	
	}
	
	/// <summary>
	/// Volume changes made through the list entries only reach the sources here. When mute is
	/// cleared, the list volume comes back on the next frame. A BGM clip that has no list entry
	/// keeps its last volume.
	/// </summary>
	void Update () {
		if (bgm_mute) {
			bgm_source.volume = 0f;
		} else {
			foreach (BGM bgm in bgm_list) {
				if (bgm_source.clip == bgm.Clip) {
					bgm_source.volume = bgm.volume;
					break;
				}
			}
		}

		if (se_mute) {
			foreach (AudioSource source in se_source) {
				source.volume = 0f;
			}
			
			foreach (AudioSource source in sse_source) {
				source.volume = 0f;
			}
		} else {
			// A source whose clip matches no entry keeps whatever volume it had before.
			foreach (SE se in se_list) {
				foreach (AudioSource source in se_source) {
					if (source.clip == se.Clip) {
						source.volume = se.volume;
					}
				}
			}
			
			foreach (SimultaneousSE sse in sse_list) {
				foreach (AudioSource source in sse_source) {
					if (source.clip == sse.Clip) {
						source.volume = sse.volume;
					}
				}
			}
		}

	}

	void _PlayBGM(string arg_name, bool arg_loop)
	{
		// Asking again for the clip that is already playing does nothing. A paused clip with the
		// same name is not playing, so it goes through Stop and Play.
		if (bgm_source.clip != null && bgm_source.clip.name == arg_name && bgm_source.isPlaying ) {
			return;
		}
		
		foreach (BGM bgm in bgm_list) {
			if (bgm.Clip != null && bgm.Clip.name == arg_name) {
				bgm_source.Stop();
				bgm_source.loop = arg_loop;
				bgm_source.clip = bgm.Clip;
				bgm_source.Play();
				return;
			}
		}
		
		// 該当名が存在しなかったら
		Debug.LogWarning("BGMName \"" + arg_name + "\" Not Found");
	}

	public static void PlayBGM(string arg_name, bool arg_loop = true)
	{
		Instance._PlayBGM (arg_name, arg_loop);
	}


	void _PlayBGM()
	{
		bgm_source.Play();
	}

	public static void PlayBGM() {
		Instance._PlayBGM();
	}


	void _PauseBGM()
	{
		bgm_source.Pause ();
	}

	public static void PauseBGM() {
		Instance._PauseBGM ();
	}


	void _StopBGM()
	{
		bgm_source.Stop();
	}

	public static void StopBGM() {
		Instance._StopBGM();
	}


	/// <summary>
	/// Only the first entry whose name matches is changed, and Update applies the new value on the
	/// next frame.
	/// </summary>
	void _BGMVolumeChange(string arg_name, float arg_volume) {
		foreach (BGM bgm in bgm_list) {
			if (bgm.Clip != null && bgm.Clip.name == arg_name) {
				bgm.volume = arg_volume;
				return;
			}
		}
	}

	public static void BGMVolumeChange(string arg_name, float arg_volume) {
		Instance._BGMVolumeChange(arg_name, arg_volume);
	}

	public void SEVolumeChange(string arg_name, float arg_volume) {
		foreach (SE se in se_list) {
			if (se.Clip != null && se.Clip.name == arg_name) {
				se.volume = arg_volume;
				return;
			}
		}
	}


	/// <summary>
	/// Returns the first matching entry's Length plus arg_interval, or 0 when no entry matches; for
	/// example, a clip of 1.2 s with an interval of 0.3 gives 1.5.
	/// </summary>
	public float GetSELength(string arg_name, float arg_interval = 0f) {
		for (int i=0; i<se_list.Length; i++) {
			if (se_list[i].Clip.name == arg_name) {
				return (se_list[i].Length + arg_interval);
			}
		}
		return 0f;
	}
	
	public float GetSSELength(string arg_name, float arg_interval = 0f) {
		for (int i=0; i<sse_list.Length; i++) {
			if (sse_list[i].Clip.name == arg_name) {
				return (sse_list[i].Length + arg_interval);
			}
		}
		return 0f;
	}
	
	void _PlaySE(string arg_name, float arg_pitch)
	{
		// First pass: a source that already holds this clip is restarted even while it is still
		// playing, so repeated calls cut the sound off rather than layer it.
		foreach (AudioSource source in se_source) {
			if (source.clip != null && source.clip.name == arg_name) {
				source.Play();
				source.pitch = arg_pitch;
				return;
			}
		}
		
		// Second pass: the first idle source is loaded with the clip. The warning below is also
		// logged when all 10 sources are busy, not only when the name is unknown.
		foreach (AudioSource source in se_source) {
			if(source.isPlaying == false)
			{
				foreach (SE se in se_list) {
					if (se.Clip != null && se.Clip.name == arg_name) {
						source.clip = se.Clip;
						source.pitch = arg_pitch;
						source.Play();
						return;
					}
				}
			}
		}
		
		
		Debug.LogWarning("SEName \"" + arg_name + "\" Not Found");
	}

	public static void PlaySE(string arg_name, float arg_pitch = 1f)
	{
		Instance._PlaySE(arg_name, arg_pitch);
	}


	/// <summary>
	/// Does not reuse sources by clip: each call takes the first idle source of the 30, so one clip
	/// can overlap itself up to 30 times.
	/// </summary>
	void _PlaySSE(string arg_name)
	{
		foreach (AudioSource source in sse_source) {
			if(source.isPlaying == false)
			{
				foreach (SimultaneousSE sse in sse_list) {
					if (sse.Clip != null && sse.Clip.name == arg_name) {
						source.clip = sse.Clip;
						source.Play();
						return;
					}
				}
			}
		}
		
		
		Debug.LogWarning("SEName \"" + arg_name + "\" Not Found");
	}

	public static void PlaySSE(string arg_name)
	{
		Instance._PlaySSE(arg_name);
	}


	/// <summary>
	/// Calls Play on all 40 SE sources, including those that have no clip.
	/// </summary>
	public void _PlayAllSE()
	{
		foreach (AudioSource source in se_source) {
			source.Play();
		}
		
		foreach (AudioSource source in sse_source) {
			source.Play();
		}
	}

	public static void PlayAllSE()
	{
		Instance._PlayAllSE();
	}


	/// <summary>
	/// Checks only the regular SE sources, and only the first one that holds the clip.
	/// </summary>
	bool _IsPlaySE(string arg_name)
	{
		foreach (AudioSource source in se_source) {
			if (source.clip != null && source.clip.name == arg_name) {
				return source.isPlaying;
			}
		}
		
		return false;
	}

	public static bool IsPlaySE(string arg_name)
	{

		return Instance._IsPlaySE(arg_name);
	}

	
	void _PauseAllSE()
	{
		foreach (AudioSource source in se_source) {
			source.Pause();
		}
		
		foreach (AudioSource source in sse_source) {
			source.Pause();
		}
	}

	public static void PauseAllSE()
	{
		Instance._PauseAllSE();
	}


	/// <summary>
	/// Stops every regular SE source that holds the clip. The overlapping sources are not touched.
	/// </summary>
	void _StopSE(string arg_name)
	{
		foreach (AudioSource source in se_source) {
			if (source.clip != null && source.clip.name == arg_name) {
				source.Stop();
			}
		}
	}

	public static void StopSE(string arg_name)
	{
		Instance._StopSE(arg_name);
	}


	void _StopAllSE()
	{
		foreach (AudioSource source in se_source) {
			source.Stop();
		}
		
		foreach (AudioSource source in sse_source) {
			source.Pause();
		}
	}

	public static void StopAllSE()
	{
		Instance._StopAllSE();
	}

}
