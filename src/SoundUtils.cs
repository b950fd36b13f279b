using UnityEngine;

/// <summary>
/// Sound and music settings, kept in PlayerPrefs: a volume from 0 to 1 and a mute flag each.
/// A muted channel reports volume 0 and keeps its last volume for when it is unmuted.
/// </summary>
public static class SoundUtils
{
	private const string Sound = "Sound";

	private const string Music = "Music";

	private static AudioSource source;

	public static void ToggleSound()
	{
		SoundUtils.SetMuted(SoundUtils.Sound, !SoundUtils.IsSoundMuted());
	}

	public static void ToggleMusic()
	{
		SoundUtils.SetMuted(SoundUtils.Music, !SoundUtils.IsMusicMuted());
	}

	public static bool IsSoundMuted()
	{
		return SoundUtils.IsMuted(SoundUtils.Sound);
	}

	public static bool IsMusicMuted()
	{
		return SoundUtils.IsMuted(SoundUtils.Music);
	}

	public static float GetSoundsVolume()
	{
		return SoundUtils.GetVolume(SoundUtils.Sound);
	}

	public static void SetSoundsVolume(float value)
	{
		SoundUtils.SetVolume(SoundUtils.Sound, value);
	}

	public static float GetMusicVolume()
	{
		return SoundUtils.GetVolume(SoundUtils.Music);
	}

	public static void SetMusicVolume(float value)
	{
		SoundUtils.SetVolume(SoundUtils.Music, value);
	}

	/// <summary>
	/// Plays the clip once at the given share of the sounds volume; nothing when sound is muted.
	/// </summary>
	public static void PlaySound(AudioClip clip, float volume)
	{
		if (SoundUtils.IsSoundMuted())
		{
			return;
		}
		if (SoundUtils.source == null)
		{
			GameObject gameObject = new GameObject("SoundUtils");
			Object.DontDestroyOnLoad(gameObject);
			SoundUtils.source = gameObject.AddComponent<AudioSource>();
		}
		SoundUtils.source.PlayOneShot(clip, volume * SoundUtils.GetSoundsVolume());
	}

	private static bool IsMuted(string channel)
	{
		return PlayerPrefs.GetInt(channel + "Muted", 0) == 1;
	}

	private static void SetMuted(string channel, bool muted)
	{
		PlayerPrefs.SetInt(channel + "Muted", muted ? 1 : 0);
	}

	private static float GetVolume(string channel)
	{
		return SoundUtils.IsMuted(channel) ? 0f : PlayerPrefs.GetFloat(channel + "Volume", 1f);
	}

	/// <summary>
	/// Zero mutes and keeps the last volume; a volume above zero is kept and unmutes.
	/// </summary>
	private static void SetVolume(string channel, float value)
	{
		if (value > 0f)
		{
			PlayerPrefs.SetFloat(channel + "Volume", Mathf.Min(value, 1f));
		}
		SoundUtils.SetMuted(channel, value <= 0f);
	}
}
