using UnityEngine;

/// <summary>
/// Plays the music on one source and the sounds on another. Made on first use and kept across scene
/// loads; the music starts muted while bit 0x01 of LightsPersistence.AudioMute is set. Clips load from
/// Resources/Audio.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public float BGM_VOLUME = 1f;
	public float SFX_VOLUME = 1f;

	private AudioSource bgmSource;
	private AudioSource sfxSource;

	private float fadeFrom;
	private float fadeTo;
	private float fadeMs;
	private float fadeT = 1f;
	private bool stopAfterFade;

	private static AudioManager instance;

	public static AudioManager Instance
	{
		get
		{
			if (!instance)
				new GameObject("AudioManager").AddComponent<AudioManager>();
			return instance;
		}
	}

	public void Awake()
	{
		if (!instance)
			instance = this;
		DontDestroyOnLoad(gameObject);

		bgmSource = gameObject.AddComponent<AudioSource>();
		sfxSource = gameObject.AddComponent<AudioSource>();
		bgmSource.mute = (LightsPersistence.Instance.AudioMute & 0x01) == 0x01;
	}

	/// <summary>
	/// The volume fades run on unscaled time, so a fade-out also ends during a pause.
	/// </summary>
	public void Update()
	{
		if (fadeT >= 1f)
			return;

		fadeT = fadeMs <= 0f ? 1f : fadeT + SceneManager.DtMs / fadeMs;
		bgmSource.volume = Mathf.Lerp(fadeFrom, fadeTo, fadeT);
		if (fadeT >= 1f && stopAfterFade)
			bgmSource.Stop();
	}

	/// <summary>
	/// A volume of -1 takes BGM_VOLUME; with fadeInMs the music rises from silence.
	/// </summary>
	public void PlayBgm(string name, bool loop = true, float volume = -1f, float fadeInMs = 0f)
	{
		bgmSource.Stop();
		bgmSource.clip = Resources.Load<AudioClip>("Audio/" + name);
		bgmSource.loop = loop;
		startFade(0f, volume < 0f ? BGM_VOLUME : volume, fadeInMs, false);
		bgmSource.Play();
	}

	public void PlaySfx(string name, float volume = -1f, float pitch = 1f)
	{
		sfxSource.pitch = pitch;
		sfxSource.PlayOneShot(Resources.Load<AudioClip>("Audio/" + name), volume < 0f ? SFX_VOLUME : volume);
	}

	public void FadeOutBgm(float ms, bool stop)
	{
		startFade(bgmSource.volume, 0f, ms, stop);
	}

	public void PauseBgm()
	{
		bgmSource.Pause();
	}

	/// <summary>
	/// restart plays the music from its start instead of where it was paused.
	/// </summary>
	public void ResumeBgm(bool restart)
	{
		if (restart)
			bgmSource.Play();
		else
			bgmSource.UnPause();
	}

	public void MuteBgm(bool mute)
	{
		bgmSource.mute = mute;
	}

	private void startFade(float from, float to, float ms, bool stop)
	{
		fadeFrom = from;
		fadeTo = to;
		fadeMs = ms;
		fadeT = 0f;
		stopAfterFade = stop;
		bgmSource.volume = ms <= 0f ? to : from;
	}
}
