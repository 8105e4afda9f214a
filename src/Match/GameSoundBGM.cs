/*
 * Implements ISoundBGM for the match code by forwarding each call unchanged to AppSound;
 * AppSound.Initialize registers it.
 */
namespace Match
{
    public class GameSoundBGM : ISoundBGM
    {
		public void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f)
		{
			AppSound.PlayBGMSound(eType, forcePlay, fadeTime, delayTime);
		}

		public void StopBGMSound(BGMSoundType eType, float fadeTime = 0f)
		{
			AppSound.StopBGMSound(eType, fadeTime);
		}

		public void StopBGMSound()
		{
			AppSound.StopBGMSound();
		}
    }
}
