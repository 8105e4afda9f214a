using UnityEngine;

/// <summary>
/// The match mission of the next season match on the playing state panel: its text, the count
/// reached so far and the combo.
/// </summary>
public class SeasonMatchMissionUI : UIBase
{
	[SerializeField] UILabel label_MissionDesc;
	[SerializeField] UILabel label_MissionCount;
	[SerializeField] UILabel label_ComboCount;

	public void Apply(Season.MatchMission matchMission)
	{
		Season.MatchMission.Info info = (matchMission != null) ? matchMission.playMission : null;
		bool isValid = (info != null && 0 < info.uID);
		SetActive(isValid);
		if (!isValid)
			return;

		UIUtil.SetLabel(label_MissionDesc, Season.Utility.GetGameMissionDesc(info.uID, info.level, info.goals, info.currCount));
		UIUtil.SetLabel(label_MissionCount, string.Format("{0} / {1}", info.currCount, info.goals));
		UIUtil.SetLabel(label_ComboCount, matchMission.comboCount.ToString());
	}
}
