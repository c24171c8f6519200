// Audio device stand-in: the sound manager plugin; it keeps the two mute switches and plays nothing.
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	static bool musicMuted;
	static bool sfxMuted;

	public static AudioSource PlaySFX(AudioClip clip)
	{
		return new AudioSource();
	}

	public static bool MuteMusic()
	{
		return musicMuted = !musicMuted;
	}

	public static bool MuteSFX()
	{
		return sfxMuted = !sfxMuted;
	}

	public static bool IsMusicMuted()
	{
		return musicMuted;
	}

	public static bool IsSFXMuted()
	{
		return sfxMuted;
	}
}
