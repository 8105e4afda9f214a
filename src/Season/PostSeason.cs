/*
 * Runs a post-season bracket. PostSeason holds one PostSeasonSchedule per series of the season's
 * bracket case, and each schedule pairs two TEAM slots and owns its MatchSchedule. Initialize
 * builds the series, ApplySeries seeds teams from the regular-season ranking, and ApplySchedules
 * creates games only for series whose two teams are known. Each round, ApplyNextRound collects
 * unfinished games into matchPlaying, which ApplyMatchStart and ApplyMatchResult need.
 * ApplyRoundResult then recounts wins for the current series, and ApplyNextSeries moves finished
 * winners into their next series and builds its games.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 포스트시즌 한 시리즈(두 팀의 대결)
	public class PostSeasonSchedule
	{
		/// <summary>
		/// One side of a series: its seed and its win/lose/draw tallies. RefreshSeries rebuilds the
		/// tallies from finished games instead of adding to them.
		/// </summary>
		public class TEAM
		{
			public int teamID;
			public int seedNo;
			public bool isUserTeam;
			public int winCount;
			public int loseCount;
			public int drawCount;

			/// <summary>
			/// Resets the tallies together with the identity, so a slot reused for another team
			/// never carries old results.
			/// </summary>
			public void Set(int tID, int seed, bool isUser)
			{
				teamID = tID;
				seedNo = seed;
				isUserTeam = isUser;
				winCount = loseCount = drawCount = 0;
			}
		}

		public SeasonSeries seriesType { get; private set; }
		public PostSeasonMatchData data { get; private set; }
		public int seriesMatchNo { get { return data.seriesMatchNo; } }

		public TEAM firstTeam { get; private set; }
		public TEAM secondTeam { get; private set; }
		public int firstTeamID { get { return firstTeam.teamID; } }

		public MatchSchedule matchSchedule { get; private set; }

		public int winTeamID { get; private set; }
		/// <summary>
		/// Resolves the stored winner ID to a slot. A value of 0 means there is no winner yet and
		/// gives null.
		/// </summary>
		public TEAM winTeam { get { return (winTeamID == 0) ? null : (firstTeam.teamID == winTeamID ? firstTeam : secondTeam); } }
		/// <summary>
		/// Gives the other slot's ID once a winner exists, and 0 before that.
		/// </summary>
		public int loseTeamID { get { return (winTeamID == 0) ? 0 : (firstTeam.teamID == winTeamID ? secondTeam.teamID : firstTeam.teamID); } }

		/// <summary>
		/// winTeamID is set only inside RefreshSeries, and this class never sets it back to 0, so
		/// an ended series stays ended.
		/// </summary>
		public bool isSeriesEnding { get { return (winTeamID != 0); } }
		/// <summary>
		/// A series is playable only when both slots hold positive team IDs. A seed of 0, or a
		/// winner not yet advanced, leaves a slot at ID 0.
		/// </summary>
		public bool isSeriesEnable { get { return (0 < firstTeam.teamID && 0 < secondTeam.teamID); } }
		public bool isUserMatch { get { return firstTeam.isUserTeam || secondTeam.isUserTeam; } }

		/// <summary>
		/// Both slots start with team ID 0, so a new series is neither enabled nor ended until its
		/// teams are set.
		/// </summary>
		public PostSeasonSchedule(PostSeasonMatchData matchData)
		{
			data = matchData;
			seriesType = (SeasonSeries)matchData.seriesType;
			firstTeam = new TEAM();
			secondTeam = new TEAM();
			matchSchedule = new MatchSchedule();
		}

		public bool IsMatchTeam(int teamID)
		{
			// Rejects 0 and negative IDs first, so an empty slot never matches an unset team ID.
			return (0 < teamID) && (firstTeam.teamID == teamID || secondTeam.teamID == teamID);
		}

		/// <summary>
		/// Slot 1 fills firstTeam; any other value, not only 2, fills secondTeam.
		/// </summary>
		public void SetTeam(int slot, int teamID, int seedNo, bool isUser)
		{
			(slot == 1 ? firstTeam : secondTeam).Set(teamID, seedNo, isUser);
		}

		// 시리즈의 경기 일정 (홈/원정 1 은 firstTeam, 2 는 secondTeam)
		public void BuildMatches()
		{
			// Team IDs are copied into each MatchInfo at build time, so teams must be set before
			// this runs. A slot changed afterwards leaves the games with the old IDs. With no
			// table rows for the series, the schedule stays empty.
			matchSchedule.Clear();
			List<PostSeasonScheduleData> rows = Utility.GetPostSeasonScheduleList(seriesType);
			if (rows == null) {
				return;
			}
			foreach (PostSeasonScheduleData row in rows) {
				MatchInfo info = new MatchInfo();
				info.seriesType = seriesType;
				info.round = row.round;
				// Example: a row with homeTeam 2 and awayTeam 1 makes secondTeam the home side and
				// firstTeam the visitor.
				info.homeTeamID = (row.homeTeam == 1) ? firstTeam.teamID : secondTeam.teamID;
				info.awayTeamID = (row.awayTeam == 1) ? firstTeam.teamID : secondTeam.teamID;
				matchSchedule.Add(info);
			}
		}

		public MatchInfo FindRoundMatch(int round, int awayTeamID, int homeTeamID)
		{
			return matchSchedule.Find(round, awayTeamID, homeTeamID);
		}

		/// <summary>
		/// Returns -1 for a team in neither slot, so a caller can tell it apart from a team with
		/// zero wins.
		/// </summary>
		public int GetTeamWinCount(int teamID)
		{
			if (firstTeam.teamID == teamID) return firstTeam.winCount;
			if (secondTeam.teamID == teamID) return secondTeam.winCount;
			return -1;
		}

		// 끝난 경기로 승패를 다시 세고, 승리 점수(victoryPoint)에 먼저 닿은 팀이 시리즈 승자.
		public void RefreshSeries(SeasonManager mgr)
		{
			// The tallies are rebuilt from zero on every call, so repeating the call over the same
			// results gives the same counts.
			firstTeam.winCount = firstTeam.loseCount = firstTeam.drawCount = 0;
			secondTeam.winCount = secondTeam.loseCount = secondTeam.drawCount = 0;
			foreach (MatchInfo info in matchSchedule.matchInfos) {
				if (!info.isMatchEnd) {
					continue;
				}
				// Example: home 5 and away 3 give a delta of 2, which is a win for the home team
				// and a loss for the away team. Equal scores give both teams a draw.
				int delta = info.homeTeamScore - info.awayTeamScore;
				CountResult(info.homeTeamID, delta);
				CountResult(info.awayTeamID, -delta);
			}
			// A victoryPoint of 0 or less is treated as 1. Example: with victoryPoint 4, the first
			// team to reach four wins takes the series. firstTeam is checked first, so if both
			// have reached it, firstTeam wins.
			int victory = Mathf.Max(1, data.victoryPoint);
			// If every game is finished and neither team reached the victory count, equal win
			// counts go to firstTeam. The Count check stops an empty schedule from ending the
			// series, because TrueForAll on an empty list is true.
			if (firstTeam.winCount >= victory) winTeamID = firstTeam.teamID;
			else if (secondTeam.winCount >= victory) winTeamID = secondTeam.teamID;
			else if (0 < matchSchedule.matchInfos.Count && matchSchedule.matchInfos.TrueForAll(x => x.isMatchEnd)) {
				// 모든 경기를 치르고도 승부가 나지 않으면 상위 시드가 올라간다.
				winTeamID = (firstTeam.winCount >= secondTeam.winCount) ? firstTeam.teamID : secondTeam.teamID;
			}
		}

		/// <summary>
		/// A delta of 0 counts as a draw. An ID that is in neither slot is ignored.
		/// </summary>
		void CountResult(int teamID, int delta)
		{
			TEAM team = (firstTeam.teamID == teamID) ? firstTeam : (secondTeam.teamID == teamID ? secondTeam : null);
			if (team == null) return;
			if (0 < delta) team.winCount++;
			else if (delta < 0) team.loseCount++;
			else team.drawCount++;
		}
	}

	// 포스트시즌 : 시즌 순위로 시드를 정하고 시리즈를 차례로 진행한다.
	public class PostSeason
	{
		/// <summary>
		/// Holds one entry per series of the bracket case, in the table's order. The Find-based
		/// lookups return the first entry that matches.
		/// </summary>
		public List<PostSeasonSchedule> schedules { get; private set; }
		/// <summary>
		/// Holds the games of the current round. It is null until ApplyNextRound runs and again
		/// after Destroy; while it is null, ApplyMatchStart and ApplyMatchResult return false.
		/// </summary>
		public MatchPlaying matchPlaying { get; private set; }
		public bool isValid { get { return (0 < schedules.Count); } }

		public PostSeason()
		{
			schedules = new List<PostSeasonSchedule>();
		}

		public void Destroy()
		{
			schedules.Clear();
			matchPlaying = null;
		}

		// 시즌의 포스트시즌 대진(case)으로 시리즈를 만든다.
		public bool Initialize()
		{
			// Clears earlier series first, so initializing again never appends a second bracket.
			// Returns false when the match list is missing or empty.
			Destroy();
			List<PostSeasonMatchData> dataList = Utility.GetPostSeasonMatchList(Utility.seasonMgr.seasonInfo.postSeasonCase);
			if (dataList == null) {
				return false;
			}
			foreach (PostSeasonMatchData data in dataList) {
				schedules.Add(new PostSeasonSchedule(data));
			}
			return isValid;
		}

		// 정규시즌 순위를 시드로 삼아 시리즈의 팀을 채운다.
		public bool ApplySeries(SeasonManager mgr)
		{
			// Every team's seed becomes its current ranking, which FindTeamBySeedNo then looks up.
			foreach (Team team in mgr.teamMgr.teams) {
				team.SetSeedNo(team.ranking);
			}
			foreach (PostSeasonSchedule schedule in schedules) {
				ApplySeed(mgr, schedule, 1, schedule.data.firstSeedNo);
				ApplySeed(mgr, schedule, 2, schedule.data.secondSeedNo);
			}
			return true;
		}

		/// <summary>
		/// A seed of 0 or less leaves the slot empty for a winner that ApplyNextSeries moves in
		/// later. A seed that no team holds also leaves the slot at ID 0.
		/// </summary>
		void ApplySeed(SeasonManager mgr, PostSeasonSchedule schedule, int slot, int seedNo)
		{
			if (seedNo <= 0) {
				return;
			}
			Team team = mgr.teamMgr.FindTeamBySeedNo(seedNo);
			if (team != null) {
				schedule.SetTeam(slot, team.teamID, seedNo, mgr.IsUserTeam(team.teamID));
			}
		}

		// 팀이 다 정해진 시리즈의 경기 일정을 만든다.
		public bool ApplySchedules(SeasonManager mgr)
		{
			foreach (PostSeasonSchedule schedule in schedules) {
				// Builds games only for series that have both teams and no games yet. Calling this
				// again after winners move up adds games for newly completed pairings and does not
				// wipe games already played.
				if (schedule.isSeriesEnable && schedule.matchSchedule.matchInfos.Count <= 0) {
					schedule.BuildMatches();
				}
			}
			return true;
		}

		// 끝난 시리즈의 승자를 다음 시리즈(nextSeriesMatchNo, nextSeriesSeedNo 자리)로 올린다.
		public bool ApplyNextSeries(SeasonManager mgr, SeasonSeries nextSeries)
		{
			foreach (PostSeasonSchedule schedule in schedules) {
				// Only series earlier than nextSeries that already have a winner are moved up.
				if (schedule.seriesType >= nextSeries || !schedule.isSeriesEnding) {
					continue;
				}
				PostSeasonSchedule next = FindScheduleByMatchNo(nextSeries, schedule.data.nextSeriesMatchNo);
				// Skips a winner that is already in the target series, so this can run after every
				// round without rewriting slots.
				if (next == null || next.IsMatchTeam(schedule.winTeamID)) {
					continue;
				}
				PostSeasonSchedule.TEAM win = schedule.winTeam;
				// nextSeriesSeedNo is passed as the slot: 1 fills firstTeam and any other value
				// fills secondTeam. The winner keeps its original seed.
				next.SetTeam(schedule.data.nextSeriesSeedNo, win.teamID, win.seedNo, win.isUserTeam);
			}
			// Ends with ApplySchedules, so the target series gets its games as soon as both of its
			// slots are filled.
			return ApplySchedules(mgr);
		}

		// 지금 시리즈의 라운드(roundNumber) 경기들을 진행 정보로 만든다.
		public bool ApplyNextRound(SeasonManager mgr)
		{
			// Each call replaces the previous round's MatchPlaying with a new one.
			matchPlaying = new MatchPlaying(mgr.roundNumber);
			foreach (PostSeasonSchedule schedule in schedules) {
				// Only enabled, unfinished series of the manager's current series type add games.
				if (schedule.seriesType != mgr.seriesType || !schedule.isSeriesEnable || schedule.isSeriesEnding) {
					continue;
				}
				foreach (MatchInfo info in schedule.matchSchedule.FindRound(mgr.roundNumber)) {
					if (info.isMatchEnd) {
						continue;
					}
					// Series without the user team get play number 0.
					int matchNo = schedule.isUserMatch ? schedule.matchSchedule.GetMatchPlayNo(info.round, mgr.userTeamID) : 0;
					matchPlaying.Add(new MatchPlay(info, schedule.isUserMatch, false, matchNo));
				}
			}
			return true;
		}

		public bool ApplyMatchStart(SeasonManager mgr)
		{
			return (matchPlaying != null) && matchPlaying.ApplyMatchStart(mgr);
		}

		public bool ApplyMatchResult(SeasonManager mgr)
		{
			return (matchPlaying != null) && matchPlaying.ApplyMatchResult(mgr);
		}

		public bool ApplyRoundResult(SeasonManager mgr)
		{
			// Recounts only series of the current type; other series keep their last result.
			foreach (PostSeasonSchedule schedule in schedules) {
				if (schedule.seriesType == mgr.seriesType) {
					schedule.RefreshSeries(mgr);
				}
			}
			return true;
		}

		public PostSeasonSchedule FindScheduleByMatchNo(SeasonSeries type, int matchNo)
		{
			return schedules.Find(x => x.seriesType == type && x.seriesMatchNo == matchNo);
		}

		public PostSeasonSchedule FindScheduleByMatchTeam(SeasonSeries type, int teamA, int teamB)
		{
			return schedules.Find(x => x.seriesType == type && x.IsMatchTeam(teamA) && x.IsMatchTeam(teamB));
		}

		public PostSeasonSchedule FindScheduleByUserMatch(SeasonSeries type)
		{
			return schedules.Find(x => x.seriesType == type && x.isUserMatch);
		}

		public bool IsSeriesEnable(SeasonSeries type)
		{
			return schedules.Exists(x => x.seriesType == type && x.isSeriesEnable);
		}

		// 케이스에 없는 시리즈는 치를 경기가 없으니 끝난 것으로 본다.
		public bool IsSeriesEnding(SeasonSeries type)
		{
			return schedules.FindAll(x => x.seriesType == type).TrueForAll(x => x.isSeriesEnding);
		}

		// 시리즈 결과 순위의 팀 (1 = 승자, 2 = 패자)
		public int GetTeamIDByResult(SeasonSeries type, int rank)
		{
			// Reads only the first series of the type, so if one type has several series this
			// reports the first one's result. Returns 0 before that series ends. Any rank other
			// than 1 gives the loser.
			PostSeasonSchedule schedule = schedules.Find(x => x.seriesType == type);
			if (schedule == null || !schedule.isSeriesEnding) {
				return 0;
			}
			return (rank == 1) ? schedule.winTeamID : schedule.loseTeamID;
		}

		public int GetMatchPlayNo(int teamID)
		{
			// Uses the manager's current series type and matchPlaying's round. Returns 0 when the
			// team plays no series of that type or no round has been set up.
			PostSeasonSchedule schedule = schedules.Find(x => x.seriesType == Utility.seasonMgr.seriesType && x.IsMatchTeam(teamID));
			if (schedule == null || matchPlaying == null) {
				return 0;
			}
			return schedule.matchSchedule.GetMatchPlayNo(matchPlaying.roundNumber, teamID);
		}
	}
}
