/*
 * Static helpers for the season mode: they keep play settings in PlayerPrefs, read season,
 * schedule, difficulty, reward and mission tables, and pull live state from the SeasonManager and
 * CardManager singletons. They also raise AI player stats and copy a team's season records,
 * ongoing streaks and ranking values into the match DataManager's GameLoader, creating that loader
 * when it is absent. For a forced simulation they can also write a random finished result. The
 * only mutable fields are a cached player-to-team map and the season level it was built for; the
 * map is rebuilt when another level is asked for. Most lookups fall back to 0, null, an empty
 * string or a fixed default when table data is missing.
 */
namespace Season
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using Manage;
	using Match;
	using static Roster;

	/// <summary>
	/// 시즌에 관련된 정보를 제공하는 유틸리티 클래스.
	/// </summary>
	public static partial class Utility
	{
		/// <summary>
		/// Season level that dicPlayerTeam was last built for; it is read and written only by
		/// GetSeasonTeamIDFromPlayerID.
		/// </summary>
		private static int						seasonLevel;
		/// <summary>
		/// Cache mapping a player UID to the season team ID whose lineup lists it; it stays null
		/// until the first lookup.
		/// </summary>
		private static Dictionary<int, int>		dicPlayerTeam;

		/// <summary>
		/// Both managers are read through their singletons on every access, so nothing is captured
		/// here and each call sees the current instance.
		/// </summary>
		public static SeasonManager		seasonMgr		{ get { return Singleton<SeasonManager>.Inst; } }
		public static CardManager		cardMgr			{ get { return Singleton<CardManager>.Inst; } }	
		
		/// <summary>
		/// The team ID is derived from the user's team number on each read. It is not stored, so it
		/// follows any change to UserBase.TeamNo.
		/// </summary>
		public static int		userTeamNO				{ get { return Singleton<UserBase>.Inst.TeamNo; } }
		public static int		userTeamID				{ get { return Manage.Utility.GetTeamIDFromTeamNO(userTeamNO); } }

		/// <summary>
		/// Fixed constants used by the regulation checks below: batting needs 3.1 plate appearances
		/// per game and pitching needs 3.0 outs per game.
		/// </summary>
		public static int		gamePlayInning			{ get { return 9; } }	// 9..
		public static float		regulationsBats			{ get { return 3.1f; } }	// 타석
		public static float		regulationsOuts			{ get { return 3.0f; } }	// 3이닝
		/// <summary>
		/// These settings persist through PlayerPrefs under keys declared elsewhere in this partial
		/// class, so values survive restarts; an unset play type reads back as enum value 2.
		/// </summary>
		public static Match.PlayType playType			
		{ 
			get { return (Match.PlayType)PlayerPrefs.GetInt (playTypeKey, 2); } 
			set { PlayerPrefs.SetInt (playTypeKey, (int)value); } 
		}
		public static Boolean		playQuick
		{
			// Any stored value of 0 or below reads as false, and the setter only ever writes 1 or
			// 0.
			get { return (PlayerPrefs.GetInt (quickKey, 0) <= 0) ? false : true; }
			set { PlayerPrefs.SetInt (quickKey, value ? 1 : 0); }
		}
		public static int			playCount
		{ 
			get { return PlayerPrefs.GetInt (playCountKey, 0); } 
			set { PlayerPrefs.SetInt (playCountKey, value); } 
		}
		/// <summary>
		/// The getter reads through Roster.Utility.GetRosterRegister while the setter writes
		/// PlayerPrefs directly, so what is read back depends on that helper's handling of the same
		/// key.
		/// </summary>
		public static int			playRoster
		{ 
			get { return Roster.Utility.GetRosterRegister (playRosterKey); } 
			set { PlayerPrefs.SetInt (playRosterKey, value); } 
		}
		public static Match.PlayPart	playStyle
		{
			get { return (Match.PlayPart)PlayerPrefs.GetInt (playStyleKey, 0); } 
			set { PlayerPrefs.SetInt (playStyleKey, (int)value); } 
		}
		public static int		passInning
		{ 
			get { return PlayerPrefs.GetInt (passInningKey, 0); } 
			set { PlayerPrefs.SetInt (passInningKey, value); } 
		}
		/// <summary>퀵 플레이일 때 플레이 타입을 고려하지 않기 위한 수.</summary>
		public static int		quickCount
		{ 
			get { return PlayerPrefs.GetInt (quickCountKey, 100); } 
			set { PlayerPrefs.SetInt (quickCountKey, value); } 
		}
		/// <summary>시뮬 플레이일 때 플레이 타입을 고려하지 않기 위한 수.</summary>
		public static int		simulCount
		{ 
			get { return PlayerPrefs.GetInt (simulCountKey, 100); } 
			set { PlayerPrefs.SetInt (simulCountKey, value); } 
		}

		#region.. 팀 정보 ..
		/// <summary>해당하는 시즌 정보에 팀이 포함되었는지 확인.</summary>
		public static bool IsVaildSeason(int level, int selTeamID)
		{
			// A missing spec logs an error and counts as invalid, so callers get false for an
			// unknown level as well as for an absent team.
			SeasonSpecData seasonInfo = GetSeasonSpecData(level);
			if (seasonInfo == null) {
				Debug.LogErrorFormat("시즌레벨 : {0} 스플데이터가 없습니다.", level);
				return false;
			}

			bool isVaild = false;
			// Linear scan of the level's team list; the first match stops the loop.
			foreach (int teamID in seasonInfo.teams) {
				if (teamID == selTeamID) {
					isVaild = true;
					break;
				}                
			}
			if (!isVaild) {
				Debug.LogErrorFormat("시즌레벨 : {0} 스플데이터에 팀:{1} 가 없습니다.", level, selTeamID);
			}

			return isVaild;
		}

		/// <summary>해당 구단을 시즌 매니지먼트의 유저팀과 비교.</summary>
		public static bool IsUserTeam(int teamID)
		{ return seasonMgr.IsUserTeam(teamID); }

		/// <summary>팀 ID로 팀 그룹 정보를 반환.</summary>
		public static TeamGroupData GetTeamGroupData(int teamID)
		{
			// Team IDs and team numbers are separate keys, so the ID is converted to a number
			// before the group table is queried.
			int teamNO = Manage.Utility.GetTeamNoFromTeamID(teamID);
			return Manage.Utility.GetTeamGroupData(teamNO);
		}
		#endregion

		#region//.. 스케줄를 정보를 반환하는 공통 인터페이스.
		/// <summary>해당 레벨의 시즌 정보를 반환.</summary>
		public static SeasonSpecData GetSeasonSpecData(int level)
		{ return SeasonSpecTBL.GetData (level); }

		/// <summary>해당 레벨의 시즌 정규리그 스케줄을 반환.</summary>
		public static List<SeasonScheduleData> GetSeasonScheduleList (int level)
		{ return SeasonScheduleTBL.GetSchedule(level); }
	
		/// <summary>해당하는 시리즈의 포스트시즌 경기 리스트를 반환.</summary>
		public static List<PostSeasonMatchData> GetPostSeasonMatchList (int seriesCase)
		{ return SeasonPostSeasonTBL.GetMatchDataList (seriesCase); }
	
		/// <summary>해당 시즌의 시리즈 정보 반환.</summary>
		public static List<PostSeasonScheduleData> GetPostSeasonScheduleList(SeasonSeries seriesType)
		{ return SeasonPostSeasonTBL.GetScheduleDataList((int)seriesType); }

		/// <summary>홈런 토너먼트 스케줄 리스트를 반환.</summary>
		public static List<SeasonHomerunTournament> GetHomerunTournamentList()
		{ return SeasonHomerunTournamentTBL.GetDataList(); }
		
		/// <summary>유저팀에 해당하는 포스트시즌 경기 정보를 반환.</summary>
		public static PostSeasonMatchData GetPostSeasonMatchData(SeasonSeries type)
		{
			// First finds the user's own series entry. The season's post-season case then picks
			// which match list to search, and the result must match both the series type and the
			// user's seriesMatchNo; otherwise it is null.
			PostSeasonSchedule userInfo = seasonMgr.postSeason.FindScheduleByUserMatch(type);
			if (userInfo == null) {
				return null;
			}

			List<PostSeasonMatchData> dataList = Season.Utility.GetPostSeasonMatchList(seasonMgr.seasonInfo.postSeasonCase);
			for (int index = 0; index < dataList.Count; index++) {
				if ((int)type != dataList[index].seriesType) {
					continue;
				} else if (userInfo.seriesMatchNo != dataList[index].seriesMatchNo) {
					continue;
				}
				return dataList[index];
			}
			return null;
		}
		#endregion

		#region.. 시즌 데이터 공통 인터페이스.
		/// <summary>해당 플레이어 UID 가 있는 시즌 구단을 반환.</summary>
		public static int GetSeasonTeamIDFromPlayerID(int level, int playerID)
		{
			// The player-to-team map is rebuilt only when the requested level differs from the
			// cached one or no map exists yet; calls with the same level reuse the map built earlier.
			if (seasonLevel != level || dicPlayerTeam == null) {
				seasonLevel = level;
				// The map is reset before the spec lookup, so an unknown level leaves an empty map
				// and every lookup for it logs an error and returns 0.
				dicPlayerTeam = new Dictionary<int, int>();
				SeasonSpecData spec = GetSeasonSpecData(level);
				if (spec != null) {
					// The capacity of 26 per team only sizes the dictionary up front; it is not a
					// limit on entries.
					dicPlayerTeam = new Dictionary<int, int>(spec.teams.Count * 26);
					foreach (int teamID in spec.teams) {
						SeasonTeamLineupData lineupInfo = SeasonTeamLineupTBL.GetData(teamID);
						// Teams without lineup data add no players, and their players then resolve
						// to 0.
						if (lineupInfo == null)
							continue;

						// 투타 라인업 정리.
						int[] tradLineUp = lineupInfo.startingBatterLineUp;
						// Starting batters, starting pitchers, substitute batters and substitute
						// pitchers all map to the same team. Slots with a UID of 0 or below are
						// empty and are skipped. Dictionary.Add throws if a UID is already
						// present.
						for (int loop = 0; loop < tradLineUp.Length; loop++) {
							int loopUID = tradLineUp[loop];
							if (loopUID <= 0)
								continue;
							dicPlayerTeam.Add(loopUID, teamID);
						}
						int[] tradPitcher = lineupInfo.startingPitcher;
						for (int loop = 0; loop < tradPitcher.Length; loop++) {
							int loopUID = tradPitcher[loop];
							if (loopUID <= 0)
								continue;
							dicPlayerTeam.Add(loopUID, teamID);
						}

						// 대타, 구원.
						int[] tradSubBatter = lineupInfo.subBatter;
						for (int loop = 0; loop < tradSubBatter.Length; loop++) {
							int loopUID = tradSubBatter[loop];
							if (loopUID <= 0)
								continue;
							dicPlayerTeam.Add(loopUID, teamID);
						}
						int[] tradSubPitcher = lineupInfo.subPitcher;
						for (int loop = 0; loop < tradSubPitcher.Length; loop++) {
							int loopUID = tradSubPitcher[loop];
							if (loopUID <= 0)
								continue;
							dicPlayerTeam.Add(loopUID, teamID);
						}
					}
				}
			}

			// Returns 0 when the player is not in any lineup of the level, after logging an error.
			int retTeamID = 0;
			if (!dicPlayerTeam.TryGetValue(playerID, out retTeamID)) {
				Debug.LogErrorFormat("단장UID : {0} teamID 확인 불가.", playerID);
			}
			return retTeamID;
		}

		/// <summary>해당 난이도의 시즌 정보를 반환.</summary>
		public static SeasonSettingDifficult GetSeasonDifficultData(int level)
		{ return SeasonSettingDifficultTBL.GetData (level); }
		/// <summary>해당 난이도의 금액배수 정보를 반환.</summary>
		public static float GetSeasonDifficultRewardCostRate(int level)
		{
			// With no difficulty row the rate is 0.0, so anything multiplied by it becomes zero.
			SeasonSettingDifficult diffInfo = GetSeasonDifficultData (level);
			if (diffInfo != null)
				return (float)diffInfo.rewardRate;
			return 0.0f;
		}

		/// <summary>해당 난이도의 AI 레벨을 반환.</summary>
		public static Match.GameLevel GetSeasonDifficultAISensitive(int level)
		{
			Match.GameLevel retAI;
			SeasonSettingDifficult diffInfo = GetSeasonDifficultData (level);
			// Debug.Break pauses the Unity editor. Both a missing row and an AI value outside 0..4
			// log, pause and return Normal.
			if (diffInfo != null)
				retAI = (Match.GameLevel)diffInfo.aiSensitive;
			else {
				Debug.LogErrorFormat("시즌레벨 : {0} 난이도를 확인 불가능.", level);
				Debug.Break();
				return Match.GameLevel.Normal;
			}

			if (0 > (int)retAI || 4 < (int)retAI) {
				Debug.LogErrorFormat("시즌레벨 : {0} 난이도를 확인 불가능.", level);
				Debug.Break();
				retAI = Match.GameLevel.Normal;
			}

			return retAI;
		}

		/// <summary>해당 난이도의 인챈트 정보를 반환.</summary>
		public static byte GetSeasonDifficultEnchant(int level)
		{
			// Enchant and rank both fall back to 3 when the difficulty row is missing.
			SeasonSettingDifficult diffInfo = GetSeasonDifficultData (level);
			if (diffInfo != null)
				return diffInfo.playerEnchant;
			return 3;
		}

		/// <summary>해당 난이도의 돌파단계(Rank) 정보를 반환.</summary>
		public static byte GetSeasonDifficultRankup(int level)
		{
			SeasonSettingDifficult diffInfo = GetSeasonDifficultData (level);
			if (diffInfo != null)
				return diffInfo.playerRank;
			return 3;
		}

		
		/// <summary>해당 난이도의 AI 팀 덱 정보를 반환.</summary>
		public static int[] GetSeasonDifficultAITeamDeck(int level)
		{
			// Without difficulty data the caller gets a fresh array of five zeros. Otherwise the
			// table's ability ID array is returned in its place.
			int[] retDeck = new int[5];

			SeasonSettingDifficult diffInfo = GetSeasonDifficultData (level);
			if (diffInfo != null)
				retDeck = diffInfo.aiTeamAbilityIDs;

			return retDeck;
		}
		#endregion

		#region.. 시즌 매치 데이터 공통 인터페이스.
		/// <summary>해당 구단의 선발 투타 라인업에서 작전을 취합.</summary>
		public static int GetSeasonTeamPlayStyle(int teamID)
		{
			// Reads the play style from the team lineup table and returns 0 when the team has no
			// lineup row.
			SeasonTeamLineupData data = SeasonTeamLineupTBL.GetData (teamID);
			if (data != null) {
				return data.teamPlayStyle;
			}
			return 0;
		}
		
		/// <summary>해당 팀ID 가 포함된 경기의 id teamA, TeamB 체크해서 리턴함.</summary>
		public static int GetSeasonMatchStadiumID(int homeTeamID, MatchPlay match = null)
		{
			// Only in a pennant race is the scheduled match consulted: the given match, or one
			// found by the home team. Its stadium wins if its ID is positive; in every other case
			// the home team's default stadium is used.
			if (seasonMgr.isPennantRace) {
				MatchPlaying matchPlaying = seasonMgr.GetMatchPlaying();
				if (matchPlaying != null) {
					if (match == null) {
						match = matchPlaying.FindMatchPlayByTeamID(homeTeamID);
					}
					if (match != null && 0 < match.stadiumID) {
						return match.stadiumID;
					}
				}
			}
			return Manage.Utility.GetStadiumIDFromTeamID (homeTeamID);
		}

		/// <summary>해당 난이도의 홈런 구장 ID.</summary>
		public static int GetSeasonHomerunStadiumID(int level)
		{
			SeasonSettingDifficult data = GetSeasonDifficultData (level);
			if (data != null) {
				return data.homerunStadiumID;
			}
			return 0;
		}

		/// <summary>Match.Play.Type -> PlayerType</summary>
		public static Match.PlayModuleType GetModuleType (Match.PlayType type)
		{
			// View, Simul and Relay map to their module types, and every other play type falls
			// back to SingleView.
			switch (type) {
				case Match.PlayType.View:		return Match.PlayModuleType.SingleView;

				case Match.PlayType.Simul:		return Match.PlayModuleType.SingleAI;

				case Match.PlayType.Relay:		return Match.PlayModuleType.Single;
			}

			return Match.PlayModuleType.SingleView;
		}


		/// <summary>시물레이션 적용을 시도함.</summary>
		public static Boolean ApplySimulation (Match.DataManager matchMgr)
		{
			// Runs a full headless simulation: initialize, load, run the simulator, then destroy
			// the instance. Any exception is logged and the method still returns true.
			try {
				Match.Instance.Initialize (matchMgr, null, true);
				Match.Instance.Loading ();
				Match.Instance.matchSimulator.Start ();
				Match.Instance.Destroy ();
			} catch (Exception e) {
				Debug.LogError (e);
			}

			return true;
		}

		/// <summary>강제 시물레이션 적용을 시도함.</summary>
		public static Boolean ApplySimulationEx (Match.DataManager matchMgr, Boolean isRandom)
		{
			Match.GameScore		gameData;
			// The random branch writes a made-up finished score straight into gameResult without
			// running the simulator. The non-random branch delegates to ApplySimulation.
			if (isRandom) {
				gameData = new Match.GameScore ();
				gameData.Reset (1, 12);
				// UnityEngine.Random.Range with ints excludes the maximum, so the inning is 2 to 5
				// and the inning type is 0 or 1.
				gameData.SetInning (UnityEngine.Random.Range (2, 6));
				gameData.SetInningType ((Match.InningType)UnityEngine.Random.Range (0, 2));

				// The first AddScore, before ChangeInning, adds awaryScore minus pass and the
				// second, after it, adds awaryScore plus add. For example 4, 2 and 3 give 2 and 7,
				// and the second is always larger by at least 1.
				int		awaryScore = UnityEngine.Random.Range (3, 5);
				int		pass = UnityEngine.Random.Range (0, 3);
				int		add = UnityEngine.Random.Range (1, 4);
				gameData.AddScore (awaryScore - pass);
				gameData.ChangeInning ();

				gameData.AddScore (awaryScore + add);
				// Moving to the ninth and choosing the half from the score comparison leaves the
				// game in a finished state.
				gameData.SetInning (9);	// 필요한 데이터만 수정하여 게임 완료처리..
				gameData.SetInningType ((gameData.awayScore < gameData.homeScore) ? Match.InningType.Top : Match.InningType.Bottom);

				// Fresh team records are built with each team ID passed for both arguments. They
				// replace whatever records gameResult held.
				TeamRecord		awayRecord = new TeamRecord (matchMgr.awayTeamID, matchMgr.awayTeamID);
				TeamRecord		homeRecord = new TeamRecord (matchMgr.homeTeamID, matchMgr.homeTeamID);

				matchMgr.gameResult.gameScore = gameData;
				matchMgr.gameResult.homeTeamRecord = homeRecord;
				matchMgr.gameResult.awayTeamRecord = awayRecord;

				Match.TeamInfo	aT = matchMgr.teamMgr.awayTeam;
				Match.TeamInfo	hT = matchMgr.teamMgr.homeTeam;
				// Win and loss go to the two starting pitchers, picked by whichever side has a
				// positive delta score. If both are positive, the home check runs last and wins.
				if (0 < matchMgr.gameResult.awayDeltaScore) {
					matchMgr.gameResult.winPitcherUID = aT.startPitcherID;
					matchMgr.gameResult.losePitcherUID = hT.startPitcherID;
				}
				if (0 < matchMgr.gameResult.homeDeltaScore) {
					matchMgr.gameResult.winPitcherUID = hT.startPitcherID;
					matchMgr.gameResult.losePitcherUID = aT.startPitcherID;
				}

            } else {
				return ApplySimulation (matchMgr);
			}

            return true;
		}
		#endregion

		#region.. PlayerRecord 함수들..
		public static void ApplyFillFullStamina ()
		{
			// Every pitcher card owned in CardManager gets full stamina, not only those in a
			// lineup.
			foreach (PlayerBase pitcher in cardMgr.GetPitchers()) {
				pitcher.staminaRate = 1.0f;
			}
		}

		/// <summary>AI 팀 스탯 적용.</summary>
		public static void ApplyAITeamStat (Match.TeamInfo team, int difficult)
		{
			PlayerBase[] players = team.players;
			// Each slot is passed on, and null players are skipped inside ApplyAIPlayerStat.
			for (int index = 0; index < players.Length; index++) {
				PlayerBase player = players[index];
				ApplyAIPlayerStat (player, difficult);
			}
        }

		/// <summary>해당 선수에 AI 일 때 스탯 적용.</summary>
		public static void ApplyAIPlayerStat (PlayerBase player, int difficult)
		{
			if (player != null) {
				byte[] stats = null;

				// A per-player boost row for this difficulty takes priority. Only when it yields
				// no stats is the default row for the player's main position used.
				SeasonPlayerUpStatData	playerStat = SeasonPlayerUpStatTBL.GetData (difficult, player.playerID);
				if (playerStat != null) {
					stats = playerStat.stats;
				}
				if (stats == null) {
					SeasonDefaultUpStatData	defaultStat = SeasonDefaultUpStatTBL.GetData (difficult, player.mainPosition);
					if (defaultStat != null) {
						stats = defaultStat.stats;
					}
				}

				if (stats != null) {
					// Each array index is cast to PlayerAddStat, so the stat order in the table
					// must follow that enum.
					for (int index = 0; index < stats.Length; index++) {
						player.trainingStatus.Set ((PlayerAddStat)index, stats[index]);
                    }
				}
			}
		}

		/// <summary>해당 플레이어의 플레이 스타일 얻기.</summary>
		public static byte GetAIPlayStyle(int UID)
		{
			byte retStyle = 0;

			// The player's table team ID selects a lineup row, whose team play style is returned
			// as a byte. A UID of 0 or below, or any missing row, gives 0.
			if (0 < UID) {
				PlayerData pData = PlayerTBL.GetData(UID);
				if (pData != null) {
					SeasonTeamLineupData lData = SeasonTeamLineupTBL.GetData(pData.teamID);
					if (lData != null) {
						retStyle = (byte)lData.teamPlayStyle;
					}
				}
			}

			return retStyle;
		}
		#endregion

		#region.. Record 함수들..
		/// <summary>기록 정보에 해당하는 PlayerBase 정보 얻기.</summary>
		public static PlayerBase GetPlayerBase (IRecord record)
		{
			PlayerBase retBase = null;
		
			if (record != null) {
				// 내 선수면 보유한 선수 정보를 얻기.
				if (IsUserTeam (record.teamID)) {
					retBase = Manage.Utility.FindPlayerCard (record.uID);	// 선수 UID 로 검색하기 때문에 구단정보는 상관없음..
				}
				//상대 선수면 메모리 상에서 등록하기.
				if (retBase == null) {
					retBase = PlayerFactory.BuildNewCard (record.subID, record.enchant, record.rank);
				}
				if (retBase != null) {
					// The record's play style overrides the card's, including on an owned card.
					retBase.playStyle = (PlayStyle)record.playStyle;
				}
			}

			return retBase;
		}

		/// <summary>팀ID 와 UID 로 Bat or Pit 기록 정보를 얻음.</summary>
		public static IRecord GetPlayerRecord (int teamId, int uniqueId)
		{
			IRecord record;
			// Pitcher records are searched before batter records, so a UID found in both returns
			// the pitcher record. An unknown team gives null.
			Team	team = seasonMgr.teamMgr.FindTeam (teamId);
			if (team == null) {
				return null;
			}
			record = team.recordInfo.FindPitcherRecord (uniqueId);
			if (record != null) {
				return record;
			}

			record = team.recordInfo.FindBatterRecord (uniqueId);
			if (record != null) {
				return record;
			}

			return null;
		}

		/// <summary>타율 규정에 맞는 선수인지 체크.</summary>	
		public static Boolean IsRegulationsBats (IRecord record, int gameCount)
		{
			// The record must be a BatterRecord; the as-cast gives null for other types and the
			// call would then throw. Example: 10 games need at least 31 at bats.
			if (gameCount * regulationsBats <= (record as BatterRecord).GetRecord (BatterRecord.Type.Bat)) {
				return true;
			}
			return false;
		}

		/// <summary>이닝 규정에 맞는 선수인지 체크.</summary>
		public static Boolean IsRegulationsInning (IRecord record, int gameCount)
		{
			// The record must be a PitcherRecord. Example: 10 games need at least 30 outs, meaning
			// ten full innings.
			if (gameCount * regulationsOuts <= (record as PitcherRecord).GetRecord (PitcherRecord.Type.Outs)) {
				return true;
			}
			return false;
		}

		/// <summary>해당하는 야수의 시즌 어워드 포인트 계산값.</summary>
		public static int GetFielderAwardPoint (IRecord record) { return SeasonAwardPointFielderTBL.GetPoint (record); }
		/// <summary>해당하는 선발투수의 시즌 어워드 포인트 계산값.</summary>
		public static int GetStarterAwardPoint (IRecord record) { return SeasonAwardPointStarterTBL.GetPoint (record); }
		/// <summary>해당하는 중간계투의 시즌 어워드 포인트 계산값.</summary>
		public static int GetRelieferAwardPoint (IRecord record) { return SeasonAwardPointRelieferTBL.GetPoint (record); }
		/// <summary>해당하는 마무리투수의 시즌 어워드 포인트 계산값.</summary>
		public static int GetCloserAwardPoint (IRecord record) { return SeasonAwardPointCloserTBL.GetPoint (record); }

		/// <summary>펜타넌트 레이스에서 순위별 보상 아이템.</summary>
		public static ItemUnit[] GetTeamRankReward (int teamRank, int difficult)
		{
			// Returns null when there is no reward row for this rank and difficulty.
			SeasonPennantRaceRewardData data = SeasonPennantRaceRewardTBL.GetData (teamRank, difficult);
			ItemUnit[] rewards = (data == null) ? null : data.rewardItems;
			return rewards;
		}
	
		/// <summary>플레이어 레이스 포인트 얻기.</summary>
		public static int GetPlayerRewardPoint (PlayerAwardType type, int ranking)
		{
			SeasonPlayerRewardData data = SeasonPlayerRewardTBL.GetData (type, ranking);
			// A missing reward row gives 0 gold.
			int point = (data == null) ? 0 : data.gold;
			return point;
		}
		/// <summary>플레이어 레이스 아이템 보상 얻기.</summary>
		public static ItemUnit GetPlayerRewardItem (PlayerAwardType type, int ranking)
		{
			SeasonPlayerRewardData data = SeasonPlayerRewardTBL.GetData (type, ranking);
			// A missing reward row gives a new ItemUnit(0, 0) in place of null.
			return (data == null) ? new ItemUnit(0, 0) : data.item;
		}
		#endregion

		#region.. 시즌 보상 관련 ..
		/// <summary>해당 경기 결과에 따른 보상 아이템.</summary>
		public static List<ItemUnit> GetMatchDecoRewardItems (Boolean isUseTicket, Boolean isQuick, Boolean isGameWin, int count, ItemUnit skipItem)
		{
			return SeasonGameRewardItemTBL.GetRewardItems (isUseTicket, isQuick, isGameWin, count, skipItem);
		}
		public static ItemUnits GetMatchDecoRewardItemsEx (Boolean isUseTicket, Boolean isQuick, Boolean isGameWin, int count, ItemUnit skipItem)
		{
			// Same table query as the list version, wrapped in an ItemUnits container.
			return new ItemUnits (GetMatchDecoRewardItems (isUseTicket, isQuick, isGameWin, count, skipItem));
		}
		
		/// <summary>포스트시즌 보상 티어제로와 난이도에 따른 정보를 얻는다.</summary>
		public static SeasonPostSeasonRewardData GetPostSeasonRewardData(SeasonSeries series, Boolean isWinner, int level)
		{
			// Winning a series ranks one tier above losing it. For example, the PostSeason_S
			// winner gets rank 1 and its loser rank 2, while the PostSeason_C loser gets 5. Other
			// series use rank 0.
			int rewardRank = 0;
			switch (series)
			{
				case SeasonSeries.PostSeason_C: rewardRank = isWinner ? 4 : 5;		break;
				case SeasonSeries.PostSeason_B: rewardRank = isWinner ? 3 : 4;		break;
				case SeasonSeries.PostSeason_A: rewardRank = isWinner ? 2 : 3;		break;
				case SeasonSeries.PostSeason_S: rewardRank = isWinner ? 1 : 2;		break;
				default:						rewardRank = 0;						break;
			}
			return SeasonPostSeasonRewardTBL.GetData (rewardRank, level);
		}
		#endregion

		#region.. 시즌 랭킹 정보 관련 ..
		/// <summary>시즌에 해당하는 선수 랭킹 정보.</summary>
		public static long	GetPlayerRecRankInfo (int league, int uniqueId, int limitRanking = 5)
		{
			// The limit is clamped to 0..15, and only rankings at or below it are stored. With the
			// default of 5, a player ranked 6th in a category is left out.
			limitRanking = Mathf.Clamp (limitRanking, 0, 15);
			PlayerRecRank rec = default (PlayerRecRank);

			// A league without ranking data returns 0, meaning no rankings.
			PlayerRecRanking playerRank = seasonMgr.playerRecRankingEx.GetRecRanking (league);
			if (playerRank == null) {
				return 0;
			}

			List<TopRankerInfo>	rankList;
			// 투수 찾기.
			rankList = playerRank.recTopRankers.GetTopRankInfoOfPitcher(uniqueId);
			if (0 < rankList.Count) {
				foreach (TopRankerInfo info in rankList) {
					if (info.ranking > limitRanking) {
						continue;
					}
					rec.SetRanking(info.recType, info.ranking);
                }
            }

			// 타자 찾기.
			rankList = playerRank.recTopRankers.GetTopRankInfoOfBatter(uniqueId);
			if (0 < rankList.Count) {
				foreach (TopRankerInfo info in rankList) {
					if (info.ranking > limitRanking) {
						continue;
					}
					rec.SetRanking(info.recType, info.ranking);
				}
			}

			return rec.value;
		}

		/// <summary>시뮬레이션 완료 후 유저 선수 정보 랭킹 정보를 업데이트 함.</summary>
		public static Boolean BuildPlayerRecRankInfo (Match.DataManager matchMgr, FieldType fieldType, int limitRanking = 5)
		{
			Match.TeamInfo info = matchMgr.teamMgr.GetTeam (fieldType);
			if (info == null) {
				return false;
			}

			// The league defaults to the user team's league and is replaced by the team group's
			// league when the team number has group data.
			int league = seasonMgr.userTeamLeague;
			TeamGroupData groupData = Manage.Utility.GetTeamGroupData(info.teamNo);
			if (groupData != null) {
				league = groupData.teamLeague;
			}

			PlayerBase[] players = info.players;
			// Each non-null player's ranking is overwritten with a freshly computed value.
			for (int index = 0; index < players.Length; index++) {
				PlayerBase player = players[index];
				if (player == null)
					continue;

				player.ranking = GetPlayerRecRankInfo (league, player.uniqueID, limitRanking);
			}
			return true;
		}

		/// <summary>해당 경기에서 연속기록을 동기화 함.</summary>
		public static Boolean BuildUserStreakRecords (Match.DataManager matchMgr)
		{
			// Streaks are copied only during a pennant race and for a user team that has both a
			// streak list and match team info. An empty list returns true without touching the
			// loader.
			if (!seasonMgr.isPennantRace) {
				return false;
			}

			Team				team = seasonMgr.userTeam;
			if (team == null) {
				return false;
			}
			Match.TeamInfo		teamMgrInfo = matchMgr.teamMgr.GetUserTeam ();
			TeamRecordInfo		info = team.recordInfo;
			if (info.streakRecords == null || teamMgrInfo == null) {
				return false;
			}
			if (0 >= info.streakRecords.Count) {
				return true;
			}

			Match.GameLoader			gameLoader = matchMgr.gameLoader;
			// A GameLoader is created and attached when the match has none yet, with play type and
			// quick flag copied from the DataManager.
			if (gameLoader == null) {
				gameLoader = new Match.GameLoader ();
				gameLoader.playType = matchMgr.playType;
				gameLoader.playQuick = matchMgr.playQuick;
				matchMgr.ApplyGameLoader (gameLoader);
			}

			// The capacity of eight per streak record only presizes the list.
			List<Match.xStreakRecord>	recordList = new List<Match.xStreakRecord> (info.streakRecords.Count * 8);
			PlayerBase[]				players = teamMgrInfo.players;
			for (int index = 0; index < players.Length; index++) {
				PlayerBase player = players [index];
				if (player == null) {
					continue;
				}

				StreakRecord item = info.FindStreakRecord (player.uniqueID);
				if (item == null) {
					continue;
				}

				// Every streak type below RecordMax with an ongoing count above zero becomes one
				// entry. For example, a player with two active streaks adds two entries.
				for (StreakRecord.Type sType = 0; sType < StreakRecord.Type.RecordMax; sType++) {
					StreakRecord.Value streak = item [(int)sType];
					if (0 >= streak.ongoing) {
						continue;
					}
					recordList.Add (new Match.xStreakRecord (item.playerUID, sType, (int)streak.ongoing));
				}
			}

			// Records go to the loader side that matches the user team's field, and any list set
			// there earlier is replaced.
			if (FieldType.Home != teamMgrInfo.fieldType) {
				gameLoader.awayTeamInfo.streakRecords = recordList;
			} else {
				gameLoader.homeTeamInfo.streakRecords = recordList;
			}

            return true;
		}

		/// <summary>유저 선수의 시즌 기록을 동기화.</summary>
		public static Boolean BuildSeasonPlayerRecords (Match.DataManager matchMgr, FieldType fieldType)
		{
			// Returns false when the match has no team on this field or, outside an all-star game,
			// when the season has no team with that ID.
			Match.TeamInfo info = matchMgr.teamMgr.GetTeam (fieldType);
			if (info == null)
				return false;

			int			teamID = info.teamID;
			Team		team = seasonMgr.teamMgr.FindTeam (teamID);
			// 올스타전은 가상의 팀이라 선수마다 구단을 다시 찾는다.
			if (team == null && !matchMgr.isAllStar)
				return false;

			Match.GameLoader		gameLoader = matchMgr.gameLoader;
			if (gameLoader == null) {
				gameLoader = new Match.GameLoader ();
				gameLoader.playType = matchMgr.playType;
				gameLoader.playQuick = matchMgr.playQuick;
				matchMgr.ApplyGameLoader (gameLoader);
			}

			// The initial capacity of 36 only presizes the list.
			List<IRecord>			recordList = new List<IRecord> (36);

			PlayerBase[] players = info.players;
			for (int index = 0; index < players.Length; index++) {
				PlayerBase player = players [index];
				if (player == null)
					continue;

				IRecord item = null;

				// In an all-star game each player's team is resolved again: owned cards use the
				// user team, and others use the season lineup map for the current season level.
				if (matchMgr.isAllStar) {
					// 보유한 선수면 유저 구단, 아니면 시즌 라인업의 구단에서 기록을 찾는다.
					teamID = 0;
					if (cardMgr.FindCard (player.uniqueID) != null) {
						teamID = seasonMgr.userTeamID;
					} else {
						teamID = GetSeasonTeamIDFromPlayerID(seasonMgr.seasonLevel, player.playerID);
					}
					if (0 < teamID) {
						team = seasonMgr.teamMgr.FindTeam (teamID);
					}
					if (team == null)
						continue;
				}

				// 타자 기록부터 찾기.
				item = team.recordInfo.FindBatterRecord (player.uniqueID);
				if (item != null) {
					recordList.Add (item);
					continue;
				}

				// 투수 기록 찾기.
				item = team.recordInfo.FindPitcherRecord (player.uniqueID);
				if (item != null) {
					recordList.Add (item);
				}
			}

			// The list replaces the season records on the loader side matching the team's field.
			if (FieldType.Home != info.fieldType) {
				gameLoader.awayTeamInfo.seasonRecords = recordList;
			} else {
				gameLoader.homeTeamInfo.seasonRecords = recordList;
			}

			return true;
		}
		#endregion

		#region.. 시즌 미션 관련 ..
		/// <summary>현재 시리즈에서 체크해야하는 스태프 TBL Index.</summary>
		public static Boolean CheckPostSeasonResultTBLIndex(out int index)
		{ 
			// Maps the season's current series rank to a table index, from 5 for PostSeason_C down
			// to 1 for SeriesResult. Any other series gives index 0 and false.
			SeasonSeries series = (SeasonSeries)seasonMgr.seasonInfo.seriesRank;
			switch (series) {
				case SeasonSeries.PostSeason_C: index = 5;		return true;		
				case SeasonSeries.PostSeason_B: index = 4;		return true;
				case SeasonSeries.PostSeason_A: index = 3;		return true;
				case SeasonSeries.PostSeason_S: index = 2;		return true;
				case SeasonSeries.SeriesResult:	index = 1;		return true;
			}

			index = 0;
			return false;
		}
		
		/// <summary>선발 투수들 중에 스테미너가 50% 도달한 선수의 수를 반환.</summary>
		public static int GetWarningStaminaPitcherCount()
		{
			int count = 0;

			// Uses the user team's lineup pitchers in the season match data and counts those below
			// half stamina. A missing team gives 0.
			Match.TeamInfo info = seasonMgr.matchDataMgr.teamMgr.GetTeam(Singleton<UserBase>.Inst.TeamID);
			if (info != null) {
				PlayerBase[] pitchers = info.GetLineupPitchers();
				for (int index = 0; index < pitchers.Length; index++) {
					PlayerBase pitcher = pitchers[index];
					if (pitcher == null) {
						continue;
					}
					if (0.5f > pitcher.staminaRate) {
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>경기 출전중인 선수들 중에 컨디션이 나쁨 이하인 선수 수를 리턴.</summary>
		public static int GetWarningConditionPlayerCount()
		{
			int count = 0;

			// Counts lineup pitchers and batters whose condition enum value is below 2. A player
			// in both lists is counted twice.
			Match.TeamInfo info = seasonMgr.matchDataMgr.teamMgr.GetTeam(Singleton<UserBase>.Inst.TeamID);
			if (info != null) {
				PlayerBase[] pitchers = info.GetLineupPitchers();
				for (int index = 0; index < pitchers.Length; index++) {
					PlayerBase pitcher = pitchers[index];
					if (pitcher == null) {
						continue;
					}
					if (2 > (int)pitcher.condition) {
						count++;
					}
				}

				PlayerBase[] batters = info.GetLineupBatters();
				for (int index = 0; index < batters.Length; index++) {
					PlayerBase batter = batters[index];
					if (batter == null) {
						continue;
					}

					if (2 > (int)batter.condition) {
						count++;
					}
				}
            }
			return count;
		}

		/// <summary>해당 미션ID에 해당하는 타이틀 정보를 반환.</summary>
		public static string GetGameMissionDesc(int missionID, int level, int goals, int streakRecord)
		{
			// Only the first level entry equal to level produces text. The format receives goals,
			// then streakRecord, then goals again. No match, or an unknown mission, gives an empty
			// string.
			SeasonGameMissionData mData = SeasonGameMissionTBL.GetData(missionID);
			if (mData != null) {
				for (int index = 0; index < mData.levels.Length; index++) {
					if (mData.levels[index].level != level) {
						continue;
					}
                
					return Manage.Utility.GetStringFormat(mData.stringID, goals, streakRecord, goals);
				}
			}
			return string.Empty;
		}

		/// <summary>해당 미션에 레벨과 일치하는 보상 아이템 텍스트를 반환.</summary>
		public static string GetGameMissionReward (int missionID, int level)
		{
			// Takes the item of the first level entry equal to level and returns its display name,
			// or an empty string when none matches.
			SeasonGameMissionData mData = SeasonGameMissionTBL.GetData(missionID);
			if (mData != null) {
				for (int index = 0; index < mData.levels.Length; index++) {
					if (mData.levels[index].level != level) {
						continue;
					}

					return Manage.Utility.GetItemName (mData.levels [index].itemID, mData.levels [index].itemValue);
				}
			}
			return string.Empty;
		}

		/// <summary>해당 레벨에 연속 미션 최대 카운트를 반환.</summary>
		public static int GetComboMissionMaxCount(int level)
		{
			int maxCount = 0;
			List<SeasonGameMissionComboRewardData> rewards = SeasonGameMissionComboRewardTBL.GetMissionRewards (level);
			if (rewards != null) {
				// Reads missionCombo from the last entry of the reward list; a null list gives 0.
				maxCount = rewards [rewards.Count - 1].missionCombo;
			}
			return maxCount;
		}

		/// <summary>해당 그룹에 속한 최초의 미션ID를 반환.</summary>
		public static int GetFirstSeasonMissionByGroup(int group)
		{
			MissionManager mMgr = seasonMgr.missionMgr;
			if (mMgr == null)
				return 0;

			// Finds the smallest uID in the group. Entries larger than the current best are
			// skipped before the group test. For example, group 1 entries 7 and 5 give 7 first,
			// then 5; 0 means the group has none.
			int count = mMgr.lstInfo.Count;
			int firstID = 0;
			for (int index = 0; index < count; index++) {
				MissionInfo info = mMgr.lstInfo [index];
				if (0 < firstID && info.uID > firstID) {
					continue;
				}

				if (info.group != group) {
					continue;
				}

				firstID = info.uID;
			}
			return firstID;
		}
		
		/// <summary>해당 미션ID의 미션 정보를 반환.</summary>
		public static MissionInfo GetSeasonMissionInfoByID(int missionID)
		{
			// Returns null when the season has no mission manager.
			MissionManager mMgr = seasonMgr.missionMgr;
			if (mMgr == null)
				return null;

			return mMgr.GetMissionInfo (missionID);
		}
		#endregion

		#region.. 시즌 랭킹 관련 정보 ..

		/// <summary>투수 시즌 어워드 타입을 Enumerator.PlayerRecord.Type 로 변환.</summary>
		public static UnitEnum.PlayerRecord TranslatePitcherAwardRecordType(SeasonPitcherAwardType type)
		{
			// Award types without a case map to None.
			switch (type) {
				case SeasonPitcherAwardType.P_Win: return UnitEnum.PlayerRecord.P_Win;
                case SeasonPitcherAwardType.P_Save: return UnitEnum.PlayerRecord.P_Save;
				case SeasonPitcherAwardType.P_Inning: return UnitEnum.PlayerRecord.P_Inning;
				case SeasonPitcherAwardType.P_WHIP: return UnitEnum.PlayerRecord.P_WHIP;
				case SeasonPitcherAwardType.P_ERA: return UnitEnum.PlayerRecord.P_ERA;
				case SeasonPitcherAwardType.P_PStrikeOut: return UnitEnum.PlayerRecord.P_PStrikeOut;
				case SeasonPitcherAwardType.P_Hold: return UnitEnum.PlayerRecord.P_Hold;
			}
			return UnitEnum.PlayerRecord.None;
		}
		/// <summary>타자 시즌 어워드 타입을 Enumerator.PlayerRecord.Type 로 변환.</summary>
		public static UnitEnum.PlayerRecord TranslateBatterAwardRecordType(SeasonBatterAwardType type)
		{
			// Award types without a case map to None.
			switch (type) {
				case SeasonBatterAwardType.B_AVG: return UnitEnum.PlayerRecord.B_AVG;
				case SeasonBatterAwardType.B_HIT: return UnitEnum.PlayerRecord.B_HIT;
				case SeasonBatterAwardType.B_Homerun: return UnitEnum.PlayerRecord.B_Homerun;
				case SeasonBatterAwardType.B_RBI: return UnitEnum.PlayerRecord.B_RBI;
				case SeasonBatterAwardType.B_Runs: return UnitEnum.PlayerRecord.B_Runs;
				case SeasonBatterAwardType.B_SLG: return UnitEnum.PlayerRecord.B_SLG;
				case SeasonBatterAwardType.B_OBP: return UnitEnum.PlayerRecord.B_OBP;
				case SeasonBatterAwardType.B_StealSuccess: return UnitEnum.PlayerRecord.B_StealSuccess;
			}
			return UnitEnum.PlayerRecord.None;
		}

		/// <summary>해당 팀이 속한 선수 수를 반환.</summary>
		public static int GetAwardRaceTopPlayerCountByTeamID(int teamID, int rankerCount)
		{
			int count = 0;

			// 투수 랭커들.
			for (int index = 0; index < (int)SeasonPitcherAwardType.P_MAX; index++) {
				UnitEnum.PlayerRecord rType = TranslatePitcherAwardRecordType ((SeasonPitcherAwardType)index);
				List<TopRankerInfo> list = seasonMgr.playerRecRanking.GetTopPlayers (rType, false, rankerCount);
				if (list == null) {
					continue;
				}

				foreach (TopRankerInfo info in list) {
					if (teamID != info.teamID) {
						continue;
					}
					count++;
				}
			}

			// 타자 랭커들.
			for (int index = 0; index < (int)SeasonBatterAwardType.B_MAX; index++) {
				UnitEnum.PlayerRecord rType = TranslateBatterAwardRecordType ((SeasonBatterAwardType)index);
				List<TopRankerInfo> list = seasonMgr.playerRecRanking.GetTopPlayers (rType, true, rankerCount);
				if (list == null) {
					continue;
				}

				foreach (TopRankerInfo info in list) {
					if (teamID != info.teamID) {
						continue;
					}
					count++;
				}
			}

			// 포지션랭킹 체크.
			for (PlayerPosition pos = PlayerPosition.P; pos < PlayerPosition.Max; pos = (pos == PlayerPosition.DH) ? PlayerPosition.Max : pos + 1) {
				// 투수블럭 구간.
				if (PlayerPosition.RF < pos) {
					pos = PlayerPosition.DH;
				}

				PlayerPosInfo	posInfo = Singleton<SeasonManager>.Inst.playerPosRanking.FindPlayerPosInfo (pos);
				if (posInfo != null && 0 < posInfo.players.Count) {
					// Only the first rankerCount entries per position are checked; null entries
					// and other teams are not counted.
					for (int index = 0; index < posInfo.players.Count; index++) {
						if (rankerCount <= index) {
							break;
						}

						PlayerPoint point = posInfo.players[index];
						if (point != null && teamID == point.teamID) {
							count++;
						}
					}
				}
			}

			return count;
		}
		#endregion

		/// <summary>현재 게이머 어워드 타이틀 형식으로 변환.</summary>
		public static string GetStringPlayerAwardTitle(PlayerAwardType type)
		{
			
			// Award types without a case keep 0 for both the format and the text IDs. Golden
			// awards fill the shared format with a position-specific string, and the others use
			// their format alone.
			int format = 0;
			int text = 0;
			switch (type) {
				case PlayerAwardType.Season_MVP:		format = 911111;		break;
				case PlayerAwardType.Series_MVP:		format = 911111;		break;
				case PlayerAwardType.Best_Batter:		format = 911134;		break;
				case PlayerAwardType.Best_Pitcher:		format = 911133;		break;
                case PlayerAwardType.Best_CP:           format = 911213;		break;

				case PlayerAwardType.Golden_P:			format = 911216;		text = 900021;		break;
				case PlayerAwardType.Golden_C:			format = 911216;		text = 900043;		break;
				case PlayerAwardType.Golden_1B:			format = 911216;		text = 900044;		break;
				case PlayerAwardType.Golden_2B:			format = 911216;		text = 900045;		break;
				case PlayerAwardType.Golden_3B:			format = 911216;		text = 900046;		break;
				case PlayerAwardType.Golden_SS:			format = 911216;		text = 900047;		break;
				case PlayerAwardType.Golden_LF:			format = 911216;		text = 900048;		break;
				case PlayerAwardType.Golden_CF:			format = 911216;		text = 900049;		break;
				case PlayerAwardType.Golden_RF:			format = 911216;		text = 900050;		break;
				case PlayerAwardType.Golden_DH:			format = 911216;		text = 900042;		break;
			}
			return Manage.Utility.GetStringFormat (format, Manage.Utility.GetString(text));
		}

		#region.. 시즌 홈런더비 정보 ..
		/// <summary>해당 팀이 홈런 더비에 몇 라운드째 진출하는지 체크함. -1(진출 못함), 0(라운드 없음), 1(16강), 2(8강), 3(준결승), 4(결승)</summary>
		public static int GetSeasonHomerunDerbyRoundIndex()
		{
			byte teamNO = default(byte);
			List<SeasonScheduleData> MatchData = null;

			// Missing schedule data returns -1 before the user's team number is resolved.
			List<SeasonScheduleData> data = GetSeasonScheduleList (seasonMgr.seasonLevel);
			if (data != null) {
				teamNO = Manage.Utility.GetTeamNoFromTeamID(seasonMgr.userTeamID);
				MatchData = new List<SeasonScheduleData>();
			} else {
				return -1;
			}

			// Entries are kept when either side converts to the user's team number, in schedule
			// order.
			foreach (SeasonScheduleData info in data) {
				byte homeTeam = Manage.Utility.GetTeamNoFromTeamID(info.awayTeamID);
				byte awayTeam = Manage.Utility.GetTeamNoFromTeamID(info.homeTeamID);
				if (homeTeam != teamNO && awayTeam != teamNO) {
					continue;
				}
				MatchData.Add(info);
			}
			// The round of the first kept entry with a positive hrDerby value is returned, and -1
			// when no entry has one.
			foreach (SeasonScheduleData match in MatchData) {
				if (0 >= match.hrDerby) {
					continue;
				}
				return match.round;
			}

			return -1;
		}
		#endregion
	}

}				// namespace Season
