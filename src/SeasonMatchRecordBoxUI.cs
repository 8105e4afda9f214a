using UnityEngine;

/// <summary>
/// Record popup of the user's season match: the same three tabs (situation, pitcher, batter) as the
/// versus record box, opened under the season's own UI slot.
/// </summary>
public class SeasonMatchRecordBoxUI : VersusMatchRecordBoxUI
{
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		Close();
		return true;
	}

	/// <summary>
	/// teamRec is the user's team record, otherRec the opponent's.
	/// </summary>
	public static new SeasonMatchRecordBoxUI Open(Match.GameSituation situation, TeamRecord teamRec, TeamRecord otherRec, string awayTeam, string homeTeam)
	{
		SeasonMatchRecordBoxUI uiBox = MainUI.ActiveUI<SeasonMatchRecordBoxUI>(UI.SeasonMatchRecordBoxUI, new UIResc("Social_Versus/Popup_Sit_Versus_RecordResultGroup"));
		if (uiBox != null)
			uiBox.Apply(situation, teamRec, otherRec, awayTeam, homeTeam);
		return uiBox;
	}

	public static new void Close()
	{
		MainUI.InactiveUI<SeasonMatchRecordBoxUI>(UI.SeasonMatchRecordBoxUI);
	}
}
