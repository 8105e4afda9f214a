using System.Collections.Generic;
using Match;

/// <summary>
/// Sets up the tutorial match in the tutorial's match data: the user's team (teamNo) at home
/// against the team that its tutorial setup (TutorialInGameTBL) names, each side with its team's
/// line-up (SeasonTeamLineupTBL), the setup's pitcher starting and its batter leading off, played
/// by the tutorial module. With a designated hitter the line-up's DH bats; without, the starting
/// pitcher bats in his place.
/// </summary>
public static class TutorialLoader
{
	public static void Start(DataManager dataMgr, int teamNo, bool withDH)
	{
		if (dataMgr == null)
		{
			dataMgr = new DataManager(GameMode.Tutorial);
			Singleton<TutorialManager>.Inst.matchDataMgr = dataMgr;
		}
		else
		{
			dataMgr.Initialize();
		}

		dataMgr.SetModuleType(PlayModuleType.Tutorial);
		GameData.OnMatchMode(GameMode.Tutorial);

		int teamID = Manage.Utility.GetTeamIDFromTeamNO(teamNo);
		TutorialInGameData data = TutorialInGameTBL.GetData(teamID);

		dataMgr.teamMgr.SetTeam(MakeTeam(teamID, FieldType.Home, true, data, 0, withDH));
		dataMgr.teamMgr.SetTeam(MakeTeam(data != null ? data.TeamID[1] : 0, FieldType.Away, false, data, 1, withDH));
	}

	static TeamInfo MakeTeam(int teamID, FieldType fieldType, bool isUser, TutorialInGameData data, int side, bool withDH)
	{
		TeamInfo info = new TeamInfo();
		info.teamID = teamID;
		info.teamNo = Manage.Utility.GetTeamNoFromTeamID(teamID);
		info.fieldType = fieldType;
		info.isUserTeam = isUser;
		if (data == null)
			return info;
		SeasonTeamLineupData lineup = SeasonTeamLineupTBL.GetData(teamID);
		if (lineup == null)
			return info;

		List<PlayerBase> players = new List<PlayerBase>();

		// The staff: the setup's pitcher starts, the team's starters and relievers follow.
		List<int> staff = new List<int>();
		staff.Add(data.Pitcher[side]);
		staff.AddRange(lineup.startingPitcher);
		staff.AddRange(lineup.subPitcher);
		PlayerBase starter = null;
		foreach (int playerID in staff)
		{
			if (playerID == 0 || players.Exists(p => p.playerID == playerID))
				continue;
			PlayerBase pitcher = PlayerFactory.BuildNewCard(playerID);
			if (pitcher == null)
				continue;
			pitcher.pitcherIndex = players.Count;
			pitcher.pitcherPosition = players.Count == 0 ? PlayerPosition.SP : pitcher.mainPosition;
			players.Add(pitcher);
			if (starter == null)
				starter = pitcher;
		}

		// The batting order from the setup's batter on, each at his line-up position.
		int first = System.Math.Max(0, System.Array.IndexOf(lineup.startingBatterLineUp, data.Batter[side]));
		for (int i = 0; i < Team.BATTER_COUNT; ++i)
		{
			int slot = (first + i) % Team.BATTER_COUNT;
			PlayerPosition position = (PlayerPosition)lineup.startingBatterPosition[slot];
			if (withDH == false && position == PlayerPosition.DH && starter != null)
			{
				starter.batterIndex = i;
				starter.batterPosition = PlayerPosition.P;
				continue;
			}
			PlayerBase batter = PlayerFactory.BuildNewCard(lineup.startingBatterLineUp[slot]);
			if (batter == null)
				continue;
			batter.batterIndex = i;
			batter.batterPosition = position;
			players.Add(batter);
		}

		info.teamName = lineup.teamName;
		info.players = players.ToArray();
		return info;
	}
}
