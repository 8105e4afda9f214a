using System.Collections.Generic;
using Match;

/// <summary>
/// Builds the match teams of season play from the team lineup table, and keeps the user's match
/// team in step with his cards.
/// </summary>
public static class TeamFactory
{
	/// <summary>
	/// A season team from its lineup row: the starting batters, the starter of index starter, then
	/// the subs, every card at enchant and rank. The team is set on the data manager's side
	/// fieldType.
	/// </summary>
	public static TeamInfo BuildSeasonAITeam(DataManager mgr, FieldType fieldType, int teamID, int userCode, int enchant, int rank,
											 int starter, int playStyle, bool isUserTeam)
	{
		SeasonTeamLineupData lineup = SeasonTeamLineupTBL.GetData(teamID);
		if (lineup == null)
			return null;

		TeamInfo info = new TeamInfo();
		info.teamID = teamID;
		info.teamNo = lineup.teamNo;
		info.teamName = lineup.teamName;
		info.userCode = userCode;
		info.fieldType = fieldType;
		info.isUserTeam = isUserTeam;

		List<PlayerBase> players = new List<PlayerBase>();
		foreach (int uid in lineup.startingBatterLineUp)
			AddPlayer(players, uid, enchant, rank);
		if (lineup.startingPitcher.Length > 0)
			AddPlayer(players, lineup.startingPitcher[starter % lineup.startingPitcher.Length], enchant, rank);
		foreach (int uid in lineup.subBatter)
			AddPlayer(players, uid, enchant, rank);
		foreach (int uid in lineup.subPitcher)
			AddPlayer(players, uid, enchant, rank);
		info.players = players.ToArray();

		if (mgr != null)
			mgr.teamMgr.SetTeam(info);
		return info;
	}

	/// <summary>
	/// The user's match team takes the present condition of his cards.
	/// </summary>
	public static void RefreshMyTeamPlayerStatus(TeamInfo info)
	{
		if (info == null || info.players == null)
			return;

		foreach (PlayerBase player in info.players)
		{
			if (player == null)
				continue;

			PlayerBase card = Manage.Utility.FindPlayerCard(player.uniqueID);
			if (card != null && card != player)
				player.condition = card.condition;
		}
	}

	static void AddPlayer(List<PlayerBase> players, int uid, int enchant, int rank)
	{
		if (uid <= 0)
			return;

		PlayerBase player = PlayerFactory.BuildNewCard(uid, enchant, rank);
		if (player != null)
			players.Add(player);
	}
}
