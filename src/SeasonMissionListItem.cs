using UnityEngine;

/// <summary>
/// One season mission row: its text, how many players achieved it, and the selection mark. A click
/// reports the mission's uid.
/// </summary>
public class SeasonMissionListItem : UIBase
{
	[SerializeField] UILabel	label_MissionDesc;
	[SerializeField] UILabel	label_AchieveCount;
	[SerializeField] GameObject	goSelectMark;

	public dgOnUIEventArg1 onClickSeasonMission;

	public int SEASON_MISSON_UID { get; private set; }

	public void Apply(Season.MissionInfo info)
	{
		SEASON_MISSON_UID = info.uID;
		UIUtil.SetLabel(label_MissionDesc, Manage.Utility.GetStringFormat(info.data.stringID, info.data.goals));
		UIUtil.SetLabel(label_AchieveCount, info.players.Count.ToString());
		RefreshSelectMark(false);
	}

	public void RefreshSelectMark(bool refresh)
	{
		if (goSelectMark != null)
			goSelectMark.SetActive(refresh);
	}

	public void OnClickMission()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (onClickSeasonMission != null)
			onClickSeasonMission(SEASON_MISSON_UID);
	}
}
