/*
 * Tracks which of three record tabs (match, pitcher, batter) is selected and tells a listener when
 * the selection changes. Apply sets the tab from outside and repaints the tab titles. The three
 * click handlers play a sound and go through OnChangeTap, which updates currTap and raises
 * onClickTap only for a different tab. The toggle and title arrays are read by index 0 to 2, so
 * both need at least three entries.
 */
using System;
using UnityEngine;
using Manage;

public class MatchRecordTapUI : UIBase {
	public enum Tap {
		None = -1,
		Match = 0,
		Pitcher = 1, 
		Batter = 2,
		/// <summary>
		/// Situation shares value 0 with Match, so the two are the same tab everywhere in this
		/// class.
		/// </summary>
		Situation = Match,
	}

	[SerializeField] UIToggle[]	uiToggle = new UIToggle[3];
	[SerializeField] UILabel[]	uiToggleTitle = new UILabel[3];

	private Tap currTap = Tap.Match;

	public Action<Tap>	onClickTap { get; set; }


	/// <summary>
	/// currTap is assigned before OnChangeTap runs, so its equality check returns early and Apply
	/// does not invoke onClickTap; it only repaints the tabs.
	/// </summary>
	public void Apply(Tap type) 
	{
		currTap = type;

		SetTitle();
		SetTitleColor();

		OnChangeTap(currTap);
	}

	private void SetTitle() 
	{
		UIUtil.SetLabel(uiToggleTitle[0], 910985);
		UIUtil.SetLabel(uiToggleTitle[1], 900025);
		UIUtil.SetLabel(uiToggleTitle[2], 900051);
	}

	/// <summary>
	/// Every title is first reset to Color_10, then the selected index gets Color_20 and its toggle
	/// is turned on; None falls back to index 0.
	/// </summary>
	private void SetTitleColor() 
	{
		for(int i = 0; i < uiToggleTitle.Length; ++i) 
		{
			uiToggleTitle[i].color = CustomColor.Color_10;
		}

		int selectNumber = 0;
		switch (currTap)
		{
		case Tap.None:
		case Tap.Match:
			selectNumber = 0;
			break;
		case Tap.Pitcher:
			selectNumber = 1;
			break;
		case Tap.Batter:
			selectNumber = 2;
			break;
		}

		for(int i = 0; i < uiToggleTitle.Length; ++i) 
		{
			if(selectNumber == i) 
			{
				uiToggleTitle[i].color = CustomColor.Color_20;
				uiToggle[i].Set(true, true);
			}
		}
	}

	public void OnClickMatchRecord() 
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		OnChangeTap(Tap.Match);
	}

	public void OnClickPitcherRecord() 
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		OnChangeTap(Tap.Pitcher);
	}

	public void OnClickBatterRecord() 
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		OnChangeTap(Tap.Batter);
	}

	/// <summary>
	/// Repeated clicks on the current tab are ignored. Click handlers do not call SetTitleColor, so
	/// title colours change only through Apply.
	/// </summary>
	private void OnChangeTap(Tap type) 
	{
		if(currTap == type) 
		{
			return;
		}

		currTap = type;

		if( onClickTap != null ) {
			onClickTap(currTap);
		}
	}
}
