using System.Collections.Generic;

/// <summary>
/// Homerun derby mode data; its screens and packets fill it in.
/// </summary>
public class HomerunManager : Singleton<HomerunManager>
{
	int specialBallGroupID;

	public Homerun.HomerunState sceneState { get; private set; }

	Homerun.BaseInfo baseInfo = new Homerun.BaseInfo();
	Homerun.RankListInfo rankInfo = new Homerun.RankListInfo();
	List<Homerun.RankRecordInfo> lstMyRecord = new List<Homerun.RankRecordInfo>();
	Homerun.SpecialBallEventInfo specialBallInfo = new Homerun.SpecialBallEventInfo();
	Homerun.GameSetInfo gameSetInfo = new Homerun.GameSetInfo();
	Homerun.ResultInfo resultInfo = new Homerun.ResultInfo();
	Homerun.RewardInfo rewardInfo = new Homerun.RewardInfo();
	Homerun.WeeklyRewardInfo weeklyRewardInfo = new Homerun.WeeklyRewardInfo();

	/// <summary> The match of the game started last (GameData hands it to GamePlayScene). </summary>
	public Match.DataManager matchDataMgr { get; private set; }

	public void Initialize()
	{
		specialBallGroupID = 0;
		sceneState = Homerun.HomerunState.Main;
		baseInfo = new Homerun.BaseInfo();
		rankInfo = new Homerun.RankListInfo();
		lstMyRecord.Clear();
		specialBallInfo = new Homerun.SpecialBallEventInfo();
		gameSetInfo = new Homerun.GameSetInfo();
		resultInfo = new Homerun.ResultInfo();
		rewardInfo = new Homerun.RewardInfo();
		weeklyRewardInfo = new Homerun.WeeklyRewardInfo();
	}

	public void SetSpecialBallGroupID(int groupID)
	{
		specialBallGroupID = groupID;
		specialBallInfo.specialBallGroupID = groupID;
	}

	public void Cleanup()
	{
		Initialize();
	}

	/// <summary>
	/// Remembers which sub-scene HomerunScene opens next time.
	/// </summary>
	public void OnStatus(Homerun.HomerunState state)
	{
		sceneState = state;
	}

	public Homerun.BaseInfo GetBaseInfo()						{ return baseInfo; }
	public Homerun.RankListInfo GetRankInfo()					{ return rankInfo; }
	public Homerun.SpecialBallEventInfo GetSpecialBallInfo()	{ return specialBallInfo; }
	public Homerun.GameSetInfo GetGameSetInfo()				{ return gameSetInfo; }
	public Homerun.ResultInfo GetResult()						{ return resultInfo; }
	public Homerun.RewardInfo GetRewardInfo()					{ return rewardInfo; }
	public Homerun.WeeklyRewardInfo GetWeeklyRewardInfo()		{ return weeklyRewardInfo; }

	public Homerun.RankRecordInfo GetMyRankInfo()
	{
		return rankInfo.myRankInfo;
	}

	/// <summary>
	/// Clears the ranking and my records before a new ranking answer fills them.
	/// </summary>
	public void ResetRankInfo()
	{
		rankInfo.Clear();
		lstMyRecord.Clear();
	}

	public void AddRankInfo(Homerun.RankListInfo info)
	{
		rankInfo = info;
	}

	public void AddRecordInfo(Homerun.RankRecordInfo info)
	{
		lstMyRecord.Add(info);
	}

	/// <summary>
	/// My weekly record of one HomerunRecordType; a record the server has not sent counts as 0.
	/// </summary>
	public Homerun.RankRecordInfo GetMyRecordInfo(int index)
	{
		if (index >= 0 && index < lstMyRecord.Count && lstMyRecord[index] != null)
			return lstMyRecord[index];
		return new Homerun.RankRecordInfo(0, 0);
	}

	public int GetSelectBatterUID()
	{
		return gameSetInfo.selectBatterUniqueID;
	}

	/// <summary>
	/// No packet carries an unlock of the keep item slot, so it stays locked.
	/// </summary>
	public bool IsKeepItemUnlockState()
	{
		return false;
	}

	/// <summary>
	/// What the picked buffs cost in one currency. Buff ids in the table are the effect type + 1.
	/// </summary>
	public int GetBuffItemCost(E_GAME_MONEY moneyType)
	{
		int cost = 0;
		for (int i = 0; i < 4; i++)
		{
			if (!gameSetInfo.selectBuffItemInfo.GetBuffItemState((BuffItemEffectType)i))
				continue;

			HomerunBuffItemData data = HomerunBuffItemTBL.GetData(i + 1);
			if (data == null)
				continue;

			if (moneyType == E_GAME_MONEY.eGM_POINT)
				cost += data.buffMoney;
			else if (moneyType == E_GAME_MONEY.eGM_CASH)
				cost += data.buffCash;
		}
		return cost;
	}

	/// <summary>
	/// Readies a new game once the start answer succeeded: the picked batter must still be owned,
	/// and the last result and rewards are cleared.
	/// </summary>
	public bool MatchStart()
	{
		if (Manage.Utility.FindPlayerCard(gameSetInfo.selectBatterUniqueID) == null)
			return false;

		resultInfo = new Homerun.ResultInfo();
		rewardInfo.Clear();
		matchDataMgr = BuildMatchData();
		return true;
	}

	/// <summary>
	/// The game's match: the picked batter alone is the batting side (first in its order) against
	/// the user's own lineup in the field, the derby's only player of a one-match round, with the
	/// buffs picked for it.
	/// </summary>
	Match.DataManager BuildMatchData()
	{
		Match.DataManager dataMgr = new Match.DataManager(Match.GameMode.HomerunMode);
		dataMgr.SetModuleType(Match.PlayModuleType.HomerunMode);
		dataMgr.setInfo.stadiumID = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_Stadium);
		PlayerBase batter = Manage.Utility.FindPlayerCard(gameSetInfo.selectBatterUniqueID).Clone();
		batter.batterIndex = 0;
		if (batter.batterPosition == PlayerPosition.None || batter.batterPosition == PlayerPosition.Max)
			batter.batterPosition = PlayerPosition.DH;
		Match.TeamInfo batting = BuildTeamInfo(FieldType.Away, true);
		batting.players = new PlayerBase[] { batter };
		dataMgr.teamMgr.SetTeam(batting);
		dataMgr.teamMgr.SetTeam(BuildTeamInfo(FieldType.Home, false));

		Match.HRDerby derby = new Match.HRDerby();
		SeasonHomerunTournament match = new SeasonHomerunTournament();
		match.round = match.index = match.player01 = 1;
		match.player02 = 2;
		derby.ApplyRounds(new List<SeasonHomerunTournament> { match });
		derby.ApplyInfo(1, 1, 0, 1);
		derby.ApplyRanker(Manage.Utility.FindPlayerCard(gameSetInfo.selectBatterUniqueID).Clone(), 1, 0, true);
		derby.ApplyRanker(dataMgr.teamMgr.GetTeam(FieldType.Home).GetLineupPitchers()[0], 2, 0, false);
		for (int i = 0; i < 4; i++)
		{
			if (gameSetInfo.selectBuffItemInfo.GetBuffItemState((BuffItemEffectType)i))
				derby.hrInfo.buffs.Add(HomerunBuffItemTBL.GetData(i + 1));
		}
		derby.hrInfo.specialGroupID = specialBallGroupID;
		dataMgr.ApplyHRDerby(derby);
		return dataMgr;
	}

	static Match.TeamInfo BuildTeamInfo(FieldType fieldType, bool isUserTeam)
	{
		Roster roster = Singleton<RosterManager>.Inst[0];
		List<PlayerBase> players = roster.GetLineupBatters().ConvertAll(p => p.Clone());
		players.AddRange(roster.GetLineupPitchers().ConvertAll(p => p.Clone()));

		Match.TeamInfo info = new Match.TeamInfo();
		info.fieldType = fieldType;
		info.isUserTeam = isUserTeam;
		info.teamNo = Singleton<UserBase>.Inst.TeamNo;		// the user's team on both sides, as its rows of TeamList name it
		info.teamID = Singleton<UserBase>.Inst.TeamID;
		// The roster's uniform, or else the team's own of its TeamList row, as the season's match reads them.
		info.teamUniformID = Manage.Utility.GetUniformSpecID(roster.uniformItemID);
		info.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, info.teamUniformID, info.teamID);
		info.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, info.teamUniformID, info.teamID);
		info.players = players.ToArray();
		return info;
	}
}
