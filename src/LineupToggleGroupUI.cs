using UnityEngine;

/// <summary>
/// The lineup box's toggles: pitchers or batters, and the DH rule, set from the box's set info.
/// </summary>
public class LineupToggleGroupUI : UIBase
{
	[SerializeField] UIToggle	toggle_Pitcher;
	[SerializeField] UIToggle	toggle_Batter;
	[SerializeField] UIToggle	toggle_DHo;
	[SerializeField] UIToggle	toggle_DHx;

	public void Apply(LineupBoxSetInfo setInfo)
	{
		if (setInfo == null)
			return;

		SetToggle(toggle_Pitcher, setInfo.isPitcherType);
		SetToggle(toggle_Batter, !setInfo.isPitcherType);
		SetToggle(toggle_DHo, setInfo.isDH);
		SetToggle(toggle_DHx, !setInfo.isDH);
	}

	void SetToggle(UIToggle toggle, bool value)
	{
		if (toggle != null)
			toggle.value = value;
	}
}
