using UnityEngine;

/// <summary>
/// The team part of the versus record history: the user's team, rank and rank point.
/// </summary>
public class VersusHistoryTeamInfo : UIBase
{
	[SerializeField] UILabel	label_TeamName;
	[SerializeField] UILabel	label_Rank;
	[SerializeField] UILabel	label_RankPoint;

	public void Apply(VersusInfo info)
	{
		if (info == null)
			return;

		UIUtil.SetLabel(label_TeamName, Singleton<UserBase>.Inst.TeamName);
		UIUtil.SetLabel(label_Rank, 0 < info.nowRank ? Manage.Utility.GetMoneyText(info.nowRank) : "-");
		UIUtil.SetLabel(label_RankPoint, Manage.Utility.GetMoneyText(info.nowRankPoint));
	}
}
