using UnityEngine;

/// <summary>
/// Stat rows of a player or staff card: one label per stat (pitcher stats or batter stats), and
/// for two players the difference of the second against the first.
/// </summary>
public class TeamManagePlayerStatCompareUI : MonoBehaviour
{
	[SerializeField] UILabel[] label_StatName;
	[SerializeField] UILabel[] label_StatValue;
	[SerializeField] UILabel[] label_StatDiff;

	static readonly PlayerAddStat[] pitcherStats = { PlayerAddStat.P_Stamina, PlayerAddStat.P_Recovery, PlayerAddStat.P_Spirits, PlayerAddStat.P_Control, PlayerAddStat.P_Speed, PlayerAddStat.P_Movement, PlayerAddStat.P_Power };
	static readonly PlayerAddStat[] batterStats = { PlayerAddStat.B_LContact, PlayerAddStat.B_RContact, PlayerAddStat.B_Power, PlayerAddStat.B_Throw, PlayerAddStat.B_Speed, PlayerAddStat.B_Defense, PlayerAddStat.B_Eye };

	/// <summary>
	/// Shows the main player's stats and how far the sub player's stats differ from them.
	/// </summary>
	public void Apply(PlayerBase mainPlayer, PlayerBase subPlayer, bool isPitcher)
	{
		PlayerAddStat[] stats = isPitcher ? pitcherStats : batterStats;
		for (int i = 0; i < stats.Length; i++)
		{
			int mainValue = mainPlayer == null ? 0 : mainPlayer.GetStat(stats[i]);
			int subValue = subPlayer == null ? 0 : subPlayer.GetStat(stats[i]);
			SetRow(i, stats[i], mainValue, subPlayer == null ? 0 : subValue - mainValue);
		}
	}

	/// <summary>
	/// Shows the staff member's stat bonuses; a staff card has no comparison.
	/// </summary>
	public void Apply(StaffBase staff)
	{
		PlayerAddStat[] stats = (staff != null && staff.staffPosition == Staff.Position.Pitcher) ? pitcherStats : batterStats;
		for (int i = 0; i < stats.Length; i++)
		{
			SetRow(i, stats[i], staff == null ? 0 : staff.GetStatValue(stats[i]), 0);
		}
	}

	void SetRow(int index, PlayerAddStat type, int value, int diff)
	{
		if (label_StatName != null && index < label_StatName.Length)
			UIUtil.SetLabel(label_StatName[index], Manage.Utility.GetAddStatName(type));
		if (label_StatValue != null && index < label_StatValue.Length)
			UIUtil.SetLabel(label_StatValue[index], value.ToString());
		if (label_StatDiff != null && index < label_StatDiff.Length)
			UIUtil.SetLabel(label_StatDiff[index], diff == 0 ? string.Empty : (0 < diff ? "+" + diff : diff.ToString()));
	}
}
