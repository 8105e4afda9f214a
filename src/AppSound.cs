/*
 * Static front for background music and UI effect sounds. Initialize sets up both managers on
 * goRoot, registers GameSoundBGM with Match.GameSound and applies volumes; Destroy releases them
 * in reverse. Each volume is the group table value times the user setting times 0.01.
 */
using UnityEngine;

public class AppSound : Singleton<AppSound>
{
	private SoundList				lstSound		= new SoundList("Assets/dbdata/tblSoundList.txt");
	private UIBGMManager			uiBGMMgr		= new UIBGMManager();
	private UISoundManager			uiSoundMgr		= new UISoundManager();

	public static bool Initialize(GameObject goRoot)
	{
		Inst.uiBGMMgr.Initialize(goRoot);
		Inst.uiSoundMgr.Initialize(goRoot);

		Match.GameSound.RegisterBGMSound(new Match.GameSoundBGM());

		ApplySound();

		return true;
	}

	public static void Destroy()
	{
		Match.GameSound.RemoveBGMSound();
		Inst.uiSoundMgr.Destroy();
		Inst.uiBGMMgr.Destroy();
		Inst.lstSound.Clear();
	}

	public static SoundData GetSound(SoundGroupType groupType, int playType)
	{
		// The table is consulted first; the file-based list is the fallback when it returns null.
		SoundData data = SoundListTBL.GetSound(groupType, playType);
		if (data == null) { data = Inst.lstSound.GetSound(groupType, playType); }

		return data;
	}

	public static void PlayRandomBGM()
	{
		bool checkLoop = false;
		// Checks BGM types 1 and 2; if either is not playing, music is stopped and a random track
		// started. checkLoop limits that to once: with 1 playing and 2 stopped, PlayRandom runs
		// once.
		for (int idx = 1; idx < 3; idx++)
		{
			if (Inst.uiBGMMgr.IsPlaying((BGMSoundType)idx) == false)
			{
				if (checkLoop == false)
				{
					checkLoop = true;
					Inst.uiBGMMgr.StopBGM();
					Inst.uiBGMMgr.PlayRandom();
				}
			}
		}
	}

	#region SoundBGM
	public static void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f)
	{
		Inst.uiBGMMgr.Play(eType, forcePlay, fadeTime, delayTime);
	}

	public static void StopBGMSound()
	{
		Inst.uiBGMMgr.StopBGM();
	}

	public static void StopBGMSound(BGMSoundType eType, float fadeTime = 0f)
	{
		Inst.uiBGMMgr.Stop(eType, fadeTime);
	}

	public static void ApplyBGMVolume(float value)
	{
		Inst.uiBGMMgr.SetVolume(value);
	}

	public static void ApplyBGMVolume()
	{
		// Example: group value 1.0 and setting 80 give 1.0 × 80 × 0.01 = 0.8.
		ApplyBGMVolume(SoundGroupTBL.GetData(SoundGroupType.BGM) * GameSetting.fVolume_BGM * 0.01f);
	}
	#endregion

	#region SoundUI
	public static void PlayUISound(UIEffectSound type, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f)
	{
		Inst.uiSoundMgr.Play(type, forcePlay, fadeTime, delayTime);
	}

	public static void PlayUISound(UIEffectSound type, float volume, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f)
	{
		Inst.uiSoundMgr.Play(type, volume, forcePlay, fadeTime, delayTime);
	}

	public static void StopUISound(UIEffectSound type, float fadeTime = 0f)
	{
		Inst.uiSoundMgr.Stop(type, fadeTime);
	}

	public static void ApplyUIVolume(float value)
	{
		Inst.uiSoundMgr.SetVolume(value);
	}

	public static void ApplyUIVolume()
	{
		ApplyUIVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.fVolume_EFFECT * 0.01f);
	}
	#endregion

	public static void ApplySound()
	{
		// Same formulas as the parameterless ApplyBGMVolume and ApplyUIVolume.
		ApplyBGMVolume(SoundGroupTBL.GetData(SoundGroupType.BGM) * GameSetting.fVolume_BGM * 0.01f);
		ApplyUIVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.fVolume_EFFECT * 0.01f);
	}
}
