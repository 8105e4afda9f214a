/*
 * Holds the season schedule and runs one round of it. MatchInfo is a schedule entry with its
 * result, and MatchSchedule lists these entries and answers round and team queries. MatchPlay
 * wraps one entry for the current round together with the built teams and the received result, and
 * MatchPlaying holds a round's plays. A match is played by calling ApplyMatchStart, which loads
 * the teams into the match data manager and remembers currentPlay. ApplyMatchResult then copies
 * the data manager's result into the play, its schedule entry, and both teams' ranking and
 * records.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 경기 일정 한 건 (라운드, 홈/원정팀, 결과)
	public class MatchInfo
	{
		public SeasonSeries seriesType;
		public int round;
		public int match;
		public int homeTeamID;
		public int awayTeamID;
		public int homeTeamScore;
		public int awayTeamScore;
		public int homePitcherUID;
		public int awayPitcherUID;
		public int hrDerby;
		public int allStar;
		public int stadiumID;

		// 결과가 반영된 경기
		public bool isMatchEnd { get; private set; }

		public bool IsMatchTeam(int teamID)
		{
			return (homeTeamID == teamID || awayTeamID == teamID);
		}

		public bool IsMatchTeam(int awayID, int homeID)
		{
			// The pair is found with the sides either way round.
			return (awayTeamID == awayID && homeTeamID == homeID) || (awayTeamID == homeID && homeTeamID == awayID);
		}

		public void Result(int awayScore, int homeScore)
		{
			awayTeamScore = awayScore;
			homeTeamScore = homeScore;
			// Only Result marks the match ended. ResultEx stores the pitchers without changing
			// isMatchEnd.
			isMatchEnd = true;
		}

		public void ResultEx(int awayPitcher, int homePitcher)
		{
			awayPitcherUID = awayPitcher;
			homePitcherUID = homePitcher;
		}

		public void ClearResult()
		{
			awayTeamScore = 0;
			homeTeamScore = 0;
			awayPitcherUID = 0;
			homePitcherUID = 0;
			isMatchEnd = false;
		}

		// 팀을 다시 정한다 (올스타전처럼 서버가 팀을 정할 때). clearResult 면 결과도 지운다.
		public void ResetAwayTeamID(int teamID, bool clearResult)
		{
			awayTeamID = teamID;
			if (clearResult) ClearResult();
		}

		public void ResetHomeTeamID(int teamID, bool clearResult)
		{
			homeTeamID = teamID;
			if (clearResult) ClearResult();
		}
	}

	// 서버가 보낸 포스트시즌 경기 결과 한 건
	public class MatchInfoEx
	{
		public SeasonSeries seriesType;
		public int roundNumber;
		public int homeTeamID;
		public int awayTeamID;
		public int homePitcherID;
		public int awayPitcherID;
		public int homeTeamScore;
		public int awayTeamScore;

		// 시리즈 순서, 그다음 라운드 순서
		public static int Compare(MatchInfoEx a, MatchInfoEx b)
		{
			if (a.seriesType != b.seriesType)
				return a.seriesType.CompareTo(b.seriesType);
			return a.roundNumber.CompareTo(b.roundNumber);
		}
	}

	// 시리즈의 경기 일정
	public class MatchSchedule
	{
		public List<MatchInfo> matchInfos { get; private set; }

		public MatchSchedule()
		{
			matchInfos = new List<MatchInfo>();
		}

		public void Clear()
		{
			matchInfos.Clear();
		}

		public void Add(MatchInfo info)
		{
			if (info != null) matchInfos.Add(info);
		}

		public int maxRoundNumber
		{
			get {
				int max = 0;
				// Returns 0 for an empty schedule.
				foreach (MatchInfo info in matchInfos) max = Mathf.Max(max, info.round);
				return max;
			}
		}

		// 라운드의 경기들
		public List<MatchInfo> FindRound(int round)
		{
			return matchInfos.FindAll(x => x.round == round);
		}

		public MatchInfo Find(int round, int awayTeamID, int homeTeamID)
		{
			return matchInfos.Find(x => x.round == round && x.IsMatchTeam(awayTeamID, homeTeamID));
		}

		public MatchInfo FindByTeamID(int round, int teamID)
		{
			return matchInfos.Find(x => x.round == round && x.IsMatchTeam(teamID));
		}

		// 팀이 치른 경기 수 (해당 라운드 이전)
		public int GetMatchPlayNo(int round, int teamID)
		{
			int no = 0;
			foreach (MatchInfo info in matchInfos) {
				// Counts matches up to and including round. For a team playing every round, the
				// match in round 3 gives 3.
				if (info.round <= round && info.IsMatchTeam(teamID)) no++;
			}
			return no;
		}
	}

	// 한 라운드에서 진행하는 경기
	public class MatchPlay
	{
		public MatchInfo matchInfo { get; private set; }
		public int awayTeamID { get { return matchInfo.awayTeamID; } }
		public int homeTeamID { get { return matchInfo.homeTeamID; } }
		public int stadiumID { get { return matchInfo.stadiumID; } }

		public Match.TeamInfo awayTeam { get; private set; }
		public Match.TeamInfo homeTeam { get; private set; }
		public Match.GameResult matchResult { get; private set; }
		public Match.GameReward matchReward { get; private set; }

		public bool isUserMatch { get; private set; }
		public bool isAllStar { get; private set; }

		// 시즌 중 유저팀 경기 번호
		public int userMatchNo { get; private set; }

		public MatchPlay(MatchInfo info, bool isUser, bool allStar, int matchNo)
		{
			matchInfo = info;
			isUserMatch = isUser;
			isAllStar = allStar;
			userMatchNo = matchNo;
		}

		public bool IsMatchTeam(int teamID)
		{
			return matchInfo.IsMatchTeam(teamID);
		}

		public bool IsExitsResult()
		{
			// A play counts as finished once it holds a valid copied result or its schedule entry
			// was marked ended.
			return (matchResult != null && matchResult.isValid) || matchInfo.isMatchEnd;
		}

		public void OnMatchTeams(Match.TeamInfo away, Match.TeamInfo home)
		{
			awayTeam = away;
			homeTeam = home;
		}

		// 경기 결과를 받아 일정에 반영
		public void OnMatchResult(Match.GameResult result)
		{
			matchResult = new Match.GameResult();
			// Copies the result, so later reuse of the data manager's result object does not
			// change this play. result must not be null.
			result.CopyTo(matchResult);
			matchInfo.Result(matchResult.awayScore, matchResult.homeScore);
			matchInfo.ResultEx(matchResult.awayPitcherUID, matchResult.homePitcherUID);
		}

		public void OnMatchReward(Match.GameReward reward)
		{
			matchReward = reward;
		}
	}

	// 라운드 진행 정보
	public class MatchPlaying
	{
		public int roundNumber { get; private set; }
		public List<MatchPlay> roundMatches { get; private set; }

		// 라운드 MVP 기록
		public IRecord mvpRecord { get; private set; }

		public MatchPlaying(int round)
		{
			roundNumber = round;
			roundMatches = new List<MatchPlay>();
		}

		public void Add(MatchPlay play)
		{
			if (play != null) roundMatches.Add(play);
		}

		public void SetMVPRecord(IRecord record)
		{
			mvpRecord = record;
		}

		// 라운드의 모든 경기가 끝남
		public bool IsRoundEnd()
		{
			foreach (MatchPlay play in roundMatches) {
				if (!play.IsExitsResult()) return false;
			}
			return true;
		}

		// 결과가 없는 다음 경기
		public MatchPlay FindNextMatchPlay(bool includeUser)
		{
			foreach (MatchPlay play in roundMatches) {
				if (play.IsExitsResult()) continue;
				// Plays are returned in list order. User plays are skipped unless includeUser is
				// set.
				if (play.isUserMatch && !includeUser) continue;
				return play;
			}
			return null;
		}

		// 진행 중인 경기 (ApplyMatchStart 에서 정하고 ApplyMatchResult 에서 결과 반영)
		public MatchPlay currentPlay { get; private set; }

		// 결과가 없는 다음 경기(유저 경기 먼저)의 두 팀을 경기 데이터에 싣는다. 남은 경기가 없으면 false.
		// 유저팀 선수는 경기 시작 응답이 채운다.
		public bool ApplyMatchStart(SeasonManager mgr)
		{
			// The user's unfinished match is always started first. Only after that are AI matches
			// taken, in list order.
			MatchPlay play = roundMatches.Find(x => x.isUserMatch && !x.IsExitsResult());
			if (play == null) {
				play = FindNextMatchPlay(false);
			}
			if (play == null) {
				currentPlay = null;
				return false;
			}
			Match.DataManager dataMgr = mgr.matchDataMgr;
			// Clears the last match before loading. The new empty GameResult is what
			// ApplyMatchResult later reads back.
			dataMgr.Destroy();
			dataMgr.isAllStar = play.isAllStar;
			play.OnMatchTeams(BuildTeamInfo(mgr, play.awayTeamID, FieldType.Away), BuildTeamInfo(mgr, play.homeTeamID, FieldType.Home));
			dataMgr.teamMgr.SetTeam(play.awayTeam);
			dataMgr.teamMgr.SetTeam(play.homeTeam);
			dataMgr.gameResult = new Match.GameResult();
			currentPlay = play;
			return true;
		}

		// 경기 데이터의 결과를 경기와 팀 순위정보에 반영한다.
		public bool ApplyMatchResult(SeasonManager mgr)
		{
			// Falls back to the manager's user play when no start was recorded. currentPlay is
			// cleared before the checks, so even a failed call leaves no play pending.
			MatchPlay play = (currentPlay != null) ? currentPlay : mgr.GetUserMatchPlay();
			currentPlay = null;
			Match.GameResult result = mgr.matchDataMgr.gameResult;
			if (play == null || result == null || !result.isValid) {
				return false;
			}
			// Teams missing on the play, as with the fallback, are taken from the data manager.
			if (play.awayTeam == null || play.homeTeam == null) {
				play.OnMatchTeams(mgr.matchDataMgr.teamMgr.awayTeam, mgr.matchDataMgr.teamMgr.homeTeam);
			}
			play.OnMatchResult(result);

			ApplyTeamResult(mgr, play.awayTeamID, result.awayDeltaScore, result.awayTeamRecord);
			ApplyTeamResult(mgr, play.homeTeamID, result.homeDeltaScore, result.homeTeamRecord);
			return true;
		}

		static void ApplyTeamResult(SeasonManager mgr, int teamID, int deltaScore, TeamRecord record)
		{
			Team team = mgr.teamMgr.FindTeam(teamID);
			if (team == null) {
				return;
			}
			// The game count is derived from the updated rank info, so the rank info must be
			// updated first.
			team.rankInfo.ApplyGameResult(deltaScore);
			team.SetGameCountFromRankInfo();
			if (record != null) {
				foreach (BatterRecord r in record.batterRecords) team.recordInfo.AddBatterRecord(r);
				foreach (PitcherRecord r in record.pitcherRecords) team.recordInfo.AddPitcherRecord(r);
			}
		}

		// 시즌 팀의 경기용 팀 정보: 팀 라인업 표의 선발 타자, 이번 차례 선발 투수, 후보 선수.
		static Match.TeamInfo BuildTeamInfo(SeasonManager mgr, int teamID, FieldType fieldType)
		{
			Match.TeamInfo info = new Match.TeamInfo();
			info.teamID = teamID;
			info.teamNo = Manage.Utility.GetTeamNoFromTeamID(teamID);
			info.fieldType = fieldType;
			info.isUserTeam = mgr.IsUserTeam(teamID);

			Team team = mgr.teamMgr.FindTeam(teamID);
			// The user team and any team without a lineup entry get an empty player array.
			SeasonTeamLineupData lineup = info.isUserTeam ? null : SeasonTeamLineupTBL.GetData(teamID);
			if (lineup == null) {
				info.players = new PlayerBase[0];
				return info;
			}
			int enchant = Utility.GetSeasonDifficultEnchant(mgr.seasonLevel);
			int rank = Utility.GetSeasonDifficultRankup(mgr.seasonLevel);
			List<PlayerBase> players = new List<PlayerBase>();
			for (int i = 0; i < lineup.startingBatterLineUp.Length; i++) {
				AddPlayer(players, lineup.startingBatterLineUp[i], enchant, rank, (PlayerPosition)lineup.startingBatterPosition[i], i, PlayerPosition.Max, 0);
			}
			// team.starter rotates through the table's starters modulo their count. With 5
			// starters, a starter value of 7 picks index 2. An unknown team uses 0.
			int starter = (team != null) ? team.starter : 0;
			// Batter index 9 and position Max mark the non-batting slots. The starter is SP with
			// pitcher index 0, and relievers are RP numbered from 1 in table order.
			AddPlayer(players, lineup.startingPitcher[starter % lineup.startingPitcher.Length], enchant, rank, PlayerPosition.Max, 9, PlayerPosition.SP, 0);
			foreach (int uid in lineup.subBatter) AddPlayer(players, uid, enchant, rank, PlayerPosition.Max, 9, PlayerPosition.Max, 0);
			for (int i = 0; i < lineup.subPitcher.Length; i++) {
				AddPlayer(players, lineup.subPitcher[i], enchant, rank, PlayerPosition.Max, 9, PlayerPosition.RP, i + 1);
			}
			info.players = players.ToArray();
			return info;
		}

		// 표의 자리: 타순과 수비 위치, 투수 순서.
		static void AddPlayer(List<PlayerBase> players, int uid, int enchant, int rank, PlayerPosition batterPos, int batterIdx, PlayerPosition pitcherPos, int pitcherIdx)
		{
			// Non-positive IDs are skipped, as is a card that could not be built.
			if (uid <= 0) {
				return;
			}
			PlayerBase player = PlayerFactory.BuildNewCard(uid, enchant, rank);
			if (player != null) {
				// A computer team's player is known by his player ID (as the match start's lists give
				// him), so his records of every game are one record.
				player.uniqueID = uid;
				player.batterPosition = batterPos;
				player.batterIndex = batterIdx;
				player.pitcherPosition = pitcherPos;
				player.pitcherIndex = pitcherIdx;
				players.Add(player);
			}
		}

		// 이번 라운드 AI 팀 경기의 선수 기록 (league 가 0 이면 모든 리그)
		public bool GatherAIPlayerRecords(out List<BatterRecord> batters, out List<PitcherRecord> pitchers, int league)
		{
			batters = new List<BatterRecord>();
			pitchers = new List<PitcherRecord>();
			foreach (MatchPlay play in roundMatches) {
				// User matches and AI matches without a result are left out. The method always
				// returns true.
				if (play.isUserMatch || play.matchResult == null) {
					continue;
				}
				GatherRecords(play.awayTeamID, play.matchResult.awayTeamRecord, league, batters, pitchers);
				GatherRecords(play.homeTeamID, play.matchResult.homeTeamRecord, league, batters, pitchers);
			}
			return true;
		}

		static void GatherRecords(int teamID, TeamRecord record, int league, List<BatterRecord> batters, List<PitcherRecord> pitchers)
		{
			if (record == null) {
				return;
			}
			Team team = Utility.seasonMgr.teamMgr.FindTeam(teamID);
			// With league 0 every team's records pass, including those whose team is not found.
			if (0 < league && (team == null || team.league != league)) {
				return;
			}
			batters.AddRange(record.batterRecords);
			pitchers.AddRange(record.pitcherRecords);
		}

		public MatchPlay FindMatchPlayByTeamID(int teamID)
		{
			return roundMatches.Find(x => x.IsMatchTeam(teamID));
		}

		// 이번 라운드에 홈런더비가 있음 (hrDerbyIndex 는 지금까지 치른 홈런더비 수)
		public bool IsPlayHRDerby(int hrDerbyIndex)
		{
			foreach (MatchPlay play in roundMatches) {
				// hrDerby on a schedule entry is compared as a count. An entry with 1 triggers the
				// derby while hrDerbyIndex is 0, but not once one derby has been played.
				// IsPlayAllStar works the same way with allStar.
				if (hrDerbyIndex < play.matchInfo.hrDerby) return true;
			}
			return false;
		}

		// 이번 라운드에 올스타전이 있음 (allStarIndex 는 지금까지 치른 올스타전 수)
		public bool IsPlayAllStar(int allStarIndex)
		{
			foreach (MatchPlay play in roundMatches) {
				if (allStarIndex < play.matchInfo.allStar) return true;
			}
			return false;
		}
	}
}
