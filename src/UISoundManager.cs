using System;
using UnityEngine;

/// <summary>
/// The sounds of the screens: one per UIEffectSound, as the sound tables name them (group Effect).
/// </summary>
public class UISoundManager : TSoundManager<UIEffectSound>
{
	public bool Initialize(GameObject root)
	{
		if (Initialize(root, null) == false)
			return false;

		foreach (UIEffectSound type in Enum.GetValues(typeof(UIEffectSound)))
		{
			SoundData data = AppSound.GetSound(SoundGroupType.Effect, (int)type);
			if (data == null)
				continue;

			AudioClip clip = AssetLoader.LoadAsset<AudioClip>(data.filepath);
			if (clip != null)
				Add(type, clip, data.adjustVolume / 100f, data.loop);
		}

		return true;
	}
}
