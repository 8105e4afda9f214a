using Match;

/// <summary>
/// Sets up the tutorial match in the tutorial's match data: the user's team (teamNo) at home
/// against the team that its tutorial setup (TutorialInGameTBL) names, each side with the setup's
/// pitcher and batter, played by the tutorial module. With a designated hitter the batter bats as
/// DH; without, the pitcher bats too.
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

		PlayerBase pitcher = PlayerFactory.BuildNewCard(data.Pitcher[side]);
		PlayerBase batter = PlayerFactory.BuildNewCard(data.Batter[side]);
		if (pitcher == null || batter == null)
			return info;

		pitcher.pitcherIndex = 0;
		pitcher.pitcherPosition = PlayerPosition.SP;
		batter.batterIndex = 0;
		batter.batterPosition = withDH ? PlayerPosition.DH : PlayerPosition.C;
		if (!withDH)
		{
			pitcher.batterIndex = 1;
			pitcher.batterPosition = PlayerPosition.P;
		}
		info.players = new PlayerBase[] { pitcher, batter };
		return info;
	}
}
