using UnityEngine;

/// <summary>
/// The versus match start screen's middle: both teams and the countdown to the start.
/// </summary>
public class VersusMatchMiddle : UIBase
{
	[SerializeField] UILabel	label_AwayTeamName;
	[SerializeField] UILabel	label_HomeTeamName;
	[SerializeField] ControlTimerUI	timer;

	public ControlTimerUI uiTimer { get { return timer; } }

	public override void Init()
	{
		base.Init();
		if (timer != null)
			timer.Init();
	}

	public void Apply(VersusInfo info)
	{
		if (info == null)
			return;

		UIUtil.SetLabel(label_AwayTeamName, info.vsMatchInfo.awayTeam.teamName);
		UIUtil.SetLabel(label_HomeTeamName, info.vsMatchInfo.homeTeam.teamName);
	}
}
