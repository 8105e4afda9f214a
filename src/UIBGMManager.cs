using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The background music: one track per BGMSoundType, as the sound tables name them (group BGM).
/// </summary>
public class UIBGMManager : TSoundManager<BGMSoundType>
{
	public bool Initialize(GameObject root)
	{
		if (Initialize(root, null) == false)
			return false;

		foreach (BGMSoundType type in Enum.GetValues(typeof(BGMSoundType)))
		{
			SoundData data = AppSound.GetSound(SoundGroupType.BGM, (int)type);
			if (data == null)
				continue;

			AudioClip clip = AssetLoader.LoadAsset<AudioClip>(data.filepath);
			if (clip != null)
				Add(type, clip, data.adjustVolume / 100f, data.loop);
		}

		return true;
	}

	public void StopBGM()
	{
		StopAll();
	}

	/// <summary>
	/// Plays one of the loaded tracks, chosen at random.
	/// </summary>
	public void PlayRandom()
	{
		if (isValid == false || sounds.Count == 0)
			return;

		List<BGMSoundType> types = new List<BGMSoundType>(sounds.Keys);
		Play(types[UnityEngine.Random.Range(0, types.Count)]);
	}
}
