/*
 * Drives an options panel for graphics quality, frame rate, real-time shadows, vibration and four
 * volume channels, reading from and writing to the static GameSetting. Init copies the current
 * settings into the toggles and sliders, fills the labels through SetString, and hooks the
 * sliders' drag-end events. Each toggle callback and slider drag-end pushes one value through
 * GameSetting.UpdateSetting, then relabels from what GameSetting now holds. Volume changes go
 * through SetSound, which keeps each channel's toggle and slider in agreement, relabels and
 * applies the sound, and plays a test sound at the new level.
 */
using System;
using Manage;
using UnityEngine;

public class OptionEnvironmentUI : UIBase
{
	/// <summary>
	/// Indexes 0 to 10 are all filled by SetString, so the array must hold at least 11 labels.
	/// </summary>
	[SerializeField]
	private UILabel[] label = new UILabel[11];

	[SerializeField]
	private UILabel label_cpu;

	[SerializeField]
	private UILabel label_ram;

	/// <summary>
	/// One toggle per GameSetting.GrapicQuality value below total; a toggle's index is the quality
	/// value passed to UpdateSetting.
	/// </summary>
	[SerializeField]
	private UIToggleEx[] Toggle_Graphic = new UIToggleEx[(int)GameSetting.GrapicQuality.total];

	[SerializeField]
	private UIToggleEx[] Toggle_Frame = new UIToggleEx[3];

	[SerializeField]
	private UIToggleEx Toggle_shadow;

	[SerializeField]
	private UIToggleEx Toggle_vibrate;

	/// <summary>
	/// Init addresses these by fixed index 0 to 3 in BGM, effect, commentary, cheer song order,
	/// while SetSound indexes by (int)GameSetting.VOLUME, so the two orders must agree.
	/// </summary>
	[SerializeField]
	private UIToggleEx[] Toggle_volume = new UIToggleEx[(int)GameSetting.VOLUME.MAX];

	[SerializeField]
	private UISlider[] Slider_volume = new UISlider[(int)GameSetting.VOLUME.MAX];

	public override void Init()
	{
		SetString();
		Toggle_Graphic[(int)GameSetting.gQuality].value = true;
		// Only 60, 50 and 30 select a frame toggle; any other stored rate leaves all three as they
		// were.
		if (GameSetting.framerate == 60)
		{
			Toggle_Frame[0].value = true;
		}
		else if (GameSetting.framerate == 50)
		{
			Toggle_Frame[1].value = true;
		}
		else if (GameSetting.framerate == 30)
		{
			Toggle_Frame[2].value = true;
		}
		Toggle_shadow.value = GameSetting.IsRealTimeShadowDrawing;
		Toggle_vibrate.value = GameSetting.IsVibrate;
		// A channel's toggle is on exactly when its stored volume is nonzero; the slider carries
		// the level itself.
		Toggle_volume[0].value = (GameSetting.fVolume_BGM != 0f);
		Toggle_volume[1].value = (GameSetting.fVolume_EFFECT != 0f);
		Toggle_volume[2].value = (GameSetting.fVolume_COMMENTARY != 0f);
		Toggle_volume[3].value = (GameSetting.fVolume_CHEERSONG != 0f);
		Slider_volume[0].value = GameSetting.fVolume_BGM;
		Slider_volume[1].value = GameSetting.fVolume_EFFECT;
		Slider_volume[2].value = GameSetting.fVolume_COMMENTARY;
		Slider_volume[3].value = GameSetting.fVolume_CHEERSONG;
		// += appends, so each Init call adds one more handler per slider. These fire when a
		// drag ends, not when code sets a slider's value.
		Slider_volume[0].onDragFinished += OnSliderBGM;
		Slider_volume[1].onDragFinished += OnSliderEffect;
		Slider_volume[2].onDragFinished += OnSliderCommentary;
		Slider_volume[3].onDragFinished += OnSliderCheersong;
	}

	/// <summary>
	/// Graphics and frame toggles take consecutive string IDs, e.g. frame toggle 2 gets 991046 + 2
	/// = 991048.
	/// </summary>
	private void SetString()
	{
		UIUtil.SetLabel(label[0], 991032);
		UIUtil.SetLabel(label[1], 991044);
		UIUtil.SetLabel(label[2], 991045);
		int qualityIndex = 0;
		while (qualityIndex < (int)GameSetting.GrapicQuality.total)
		{
			UIUtil.SetLabel(Toggle_Graphic[qualityIndex].textLabel, 991041 + qualityIndex);
			qualityIndex++;
		}
		int frameIndex = 0;
		while (frameIndex < 3)
		{
			UIUtil.SetLabel(Toggle_Frame[frameIndex].textLabel, 991046 + frameIndex);
			frameIndex++;
		}
		UIUtil.SetLabel(label[3], 991049);
		UIUtil.SetLabel(label[4], 991050);
		// Toggle labels use 991023 when the setting is on and 991024 when off, the same pair used
		// for every toggle here.
		UIUtil.SetLabel(Toggle_shadow.textLabel, (!GameSetting.IsRealTimeShadowDrawing) ? 991024 : 991023);
		UIUtil.SetLabel(label[5], 991051);
		UIUtil.SetLabel(label[6], 991052);
		UIUtil.SetLabel(label[7], 991053);
		UIUtil.SetLabel(label[8], 991054);
		UIUtil.SetLabel(label[9], 991055);
		UIUtil.SetLabel(label[10], 991056);
		UIUtil.SetLabel(Toggle_vibrate.textLabel, (!GameSetting.IsVibrate) ? 991024 : 991023);
		RefreshVolume();
	}

	/// <summary>
	/// A volume at or below zero gets 991024, anything above gets 991023. Ends by applying the
	/// sound, so every SetString and SetSound call pushes the current volumes to AppSound.
	/// </summary>
	private void RefreshVolume()
	{
		if (GameSetting.fVolume_BGM > 0f)
		{
			UIUtil.SetLabel(Toggle_volume[0].textLabel, 991023);
		}
		else
		{
			UIUtil.SetLabel(Toggle_volume[0].textLabel, 991024);
		}
		if (GameSetting.fVolume_EFFECT > 0f)
		{
			UIUtil.SetLabel(Toggle_volume[1].textLabel, 991023);
		}
		else
		{
			UIUtil.SetLabel(Toggle_volume[1].textLabel, 991024);
		}
		if (GameSetting.fVolume_COMMENTARY > 0f)
		{
			UIUtil.SetLabel(Toggle_volume[2].textLabel, 991023);
		}
		else
		{
			UIUtil.SetLabel(Toggle_volume[2].textLabel, 991024);
		}
		if (GameSetting.fVolume_CHEERSONG > 0f)
		{
			UIUtil.SetLabel(Toggle_volume[3].textLabel, 991023);
		}
		else
		{
			UIUtil.SetLabel(Toggle_volume[3].textLabel, 991024);
		}
		AppSound.ApplySound();
	}

	/// <summary>
	/// Relabels everything, then re-applies whichever graphics toggle is checked so the CPU and RAM
	/// labels match it.
	/// </summary>
	public void Refresh()
	{
		SetString();
		OnGraphicQuality();
	}

	/// <summary>
	/// A checked toggle stores its index as the quality; the CPU label then uses 991035 plus the
	/// stored quality and the RAM label 991038 plus it, e.g. quality 2 gives 991037 and 991040.
	/// </summary>
	public void OnGraphicQuality()
	{
		for (int i = 0; i < Toggle_Graphic.Length; i++)
		{
			if (Toggle_Graphic[i].value)
			{
				GameSetting.UpdateSetting(SettingType.GrapicQuility, i);
				UIUtil.SetLabel(label_cpu, Utility.GetStringFormat(991033, Utility.GetString(991035 + (int)GameSetting.gQuality)));
			}
		}
		UIUtil.SetLabel(label_ram, Utility.GetStringFormat(991034, Utility.GetString(991038 + (int)GameSetting.gQuality)));
	}

	/// <summary>
	/// Maps toggle index 0, 1, 2 to 60, 50, 30, the reverse of the mapping in Init.
	/// </summary>
	public void OnFrame()
	{
		for (int i = 0; i < Toggle_Frame.Length; i++)
		{
			if (Toggle_Frame[i].value)
			{
				if (i == 0)
				{
					GameSetting.UpdateSetting(SettingType.FrameRate, 60);
				}
				else if (i == 1)
				{
					GameSetting.UpdateSetting(SettingType.FrameRate, 50);
				}
				else if (i == 2)
				{
					GameSetting.UpdateSetting(SettingType.FrameRate, 30);
				}
			}
		}
	}

	/// <summary>
	/// Saves the toggle first, then labels from the value GameSetting now holds rather than from
	/// the toggle.
	/// </summary>
	public void OnShadow()
	{
		GameSetting.UpdateSetting(SettingType.RealTimeShadowDrawing, Toggle_shadow.value);
		if (GameSetting.IsRealTimeShadowDrawing)
		{
			UIUtil.SetLabel(Toggle_shadow.textLabel, 991023);
		}
		else
		{
			UIUtil.SetLabel(Toggle_shadow.textLabel, 991024);
		}
	}

	public void OnVibrate()
	{
		GameSetting.UpdateSetting(SettingType.Vivrate, Toggle_vibrate.value);
		if (GameSetting.IsVibrate)
		{
			UIUtil.SetLabel(Toggle_vibrate.textLabel, 991023);
		}
		else
		{
			UIUtil.SetLabel(Toggle_vibrate.textLabel, 991024);
		}
		// Runs after saving, for either state, so the new setting is already in place.
		GameSetting.PlayVibrate();
	}

	/// <summary>
	/// Toggle handlers for the four channels; the OnSlider handlers below are the drag-end
	/// counterparts hooked in Init.
	/// </summary>
	public void OnBGM()
	{
		SetSound(GameSetting.VOLUME.BGM);
	}

	public void OnEffect()
	{
		SetSound(GameSetting.VOLUME.EFFECT);
	}

	public void OnCommentary()
	{
		SetSound(GameSetting.VOLUME.COMMENTARY);
	}

	public void OnCheersong()
	{
		SetSound(GameSetting.VOLUME.CHEERSONG);
	}

	public void OnSliderBGM()
	{
		SetSound(GameSetting.VOLUME.BGM, true);
	}

	public void OnSliderEffect()
	{
		SetSound(GameSetting.VOLUME.EFFECT, true);
	}

	public void OnSliderCommentary()
	{
		SetSound(GameSetting.VOLUME.COMMENTARY, true);
	}

	public void OnSliderCheersong()
	{
		SetSound(GameSetting.VOLUME.CHEERSONG, true);
	}

	/// <summary>
	/// From a slider (bSlider true), the toggle turns on for any nonzero value and the slider value
	/// is stored; from a toggle, the volume becomes 0 when off or 0.5 when on and the slider moves
	/// to that stored value. For example, switching BGM on stores 0.5 and puts the BGM slider at
	/// 0.5.
	/// </summary>
	private void SetSound(GameSetting.VOLUME type, bool bSlider = false)
	{
		switch (type)
		{
		case GameSetting.VOLUME.BGM:
			if (bSlider)
			{
				Toggle_volume[(int)type].value = (Slider_volume[(int)type].value != 0f);
				GameSetting.UpdateSetting(SettingType.Volume_BGM, Slider_volume[(int)type].value);
			}
			else
			{
				GameSetting.UpdateSetting(SettingType.Volume_BGM, (!Toggle_volume[(int)type].value) ? 0f : 0.5f);
				Slider_volume[(int)type].value = GameSetting.fVolume_BGM;
			}
			break;
		case GameSetting.VOLUME.EFFECT:
			if (bSlider)
			{
				Toggle_volume[(int)type].value = (Slider_volume[(int)type].value != 0f);
				GameSetting.UpdateSetting(SettingType.Volume_EFFECT, Slider_volume[(int)type].value);
			}
			else
			{
				GameSetting.UpdateSetting(SettingType.Volume_EFFECT, (!Toggle_volume[(int)type].value) ? 0f : 0.5f);
				Slider_volume[(int)type].value = GameSetting.fVolume_EFFECT;
			}
			break;
		case GameSetting.VOLUME.COMMENTARY:
			if (bSlider)
			{
				Toggle_volume[(int)type].value = (Slider_volume[(int)type].value != 0f);
				GameSetting.UpdateSetting(SettingType.Volume_COMMENTARY, Slider_volume[(int)type].value);
			}
			else
			{
				GameSetting.UpdateSetting(SettingType.Volume_COMMENTARY, (!Toggle_volume[(int)type].value) ? 0f : 0.5f);
				Slider_volume[(int)type].value = GameSetting.fVolume_COMMENTARY;
			}
			break;
		case GameSetting.VOLUME.CHEERSONG:
			if (bSlider)
			{
				Toggle_volume[(int)type].value = (Slider_volume[(int)type].value != 0f);
				GameSetting.UpdateSetting(SettingType.Volume_CHEERSONG, Slider_volume[(int)type].value);
			}
			else
			{
				GameSetting.UpdateSetting(SettingType.Volume_CHEERSONG, (!Toggle_volume[(int)type].value) ? 0f : 0.5f);
				Slider_volume[(int)type].value = GameSetting.fVolume_CHEERSONG;
			}
			break;
		}
		// Relabel and apply the sound before the test sound so it plays under the new settings.
		RefreshVolume();
		PlayTestSound(type);
	}

	/// <summary>
	/// Uses the channel slider's value as volume, so the user hears the level just chosen.
	/// </summary>
	private void PlayTestSound(GameSetting.VOLUME type)
	{
		AppSound.PlayUISound(UIEffectSound.Ok, Slider_volume[(int)type].value);
	}

	public void OnPlayClickOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}
}
