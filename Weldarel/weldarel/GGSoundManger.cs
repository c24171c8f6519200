/*
 * Static pass-through wrappers that forward each music and sound-effect call to SoundManager and
 * return its result.
 */
using UnityEngine;
namespace weldarel
{
	public class GGSoundManger
	{
		public static AudioSource PlaySFX(AudioClip clip)
		{
			return SoundManager.PlaySFX(clip);
		}
		public static bool IsMusicMuted()
		{
			return SoundManager.IsMusicMuted();
		}
		public static bool IsSFXMuted()
		{
			return SoundManager.IsSFXMuted();
		}
		public static bool MuteMusic()
		{
			return SoundManager.MuteMusic();
		}
		public static bool MuteSFX()
		{
			return SoundManager.MuteSFX();
		}
	}
}
