using UnityEngine;

/// <summary>
/// The result's team record: a title and the team's batting totals of the game.
/// </summary>
public class MatchResultTeamRecUI : UIBase
{
	[SerializeField] private UILabel label_Title;
	[SerializeField] private Unit.PlayerRecordUI uiRecord;

	public void Apply(int titleID, TeamRecord record)
	{
		UIUtil.SetLabel(label_Title, titleID);

		if (uiRecord != null)
			uiRecord.Apply(record != null ? record.GetTeamBatterRecord() : null);
	}
}
