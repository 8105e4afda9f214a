/*
 * Drives the regular season. Initialize builds the schedule from the season level's schedule
 * table, and ApplyNextRound turns the manager's current round into a MatchPlaying. The match start
 * and result calls forward to that MatchPlaying. ApplyRoundResult reranks the teams once every
 * match of the round has a result.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 페넌트레이스 : 시즌 일정표의 라운드를 차례로 진행한다.
	public class PennantRace
	{
		public MatchSchedule matchSchedule { get; private set; }
		public MatchPlaying matchPlaying { get; private set; }

		public bool isValid { get { return (matchSchedule != null && 0 < matchSchedule.matchInfos.Count); } }

		public PennantRace()
		{
			matchSchedule = new MatchSchedule();
		}

		public void Destroy()
		{
			matchSchedule.Clear();
			matchPlaying = null;
		}

		// 시즌 난이도의 일정표로 경기 일정을 만든다.
		public bool Initialize(SeasonManager mgr)
		{
			Destroy();

			List<SeasonScheduleData> dataList = Utility.GetSeasonScheduleList(mgr.seasonLevel);
			if (dataList == null || dataList.Count <= 0) {
				return false;
			}
			foreach (SeasonScheduleData data in dataList) {
				MatchInfo info = new MatchInfo();
				info.seriesType = SeasonSeries.PennantRace;
				info.round = data.round;
				info.match = data.match;
				// Table team IDs pass through ConvertToUserTeamID before they are stored.
				info.homeTeamID = mgr.ConvertToUserTeamID(data.homeTeamID);
				info.awayTeamID = mgr.ConvertToUserTeamID(data.awayTeamID);
				info.hrDerby = data.hrDerby;
				info.allStar = data.allStar;
				info.stadiumID = data.stadiumID;
				matchSchedule.Add(info);
			}
			return true;
		}

		// 지금 라운드(roundNumber)의 경기들을 진행 정보로 만든다.
		public bool ApplyNextRound(SeasonManager mgr)
		{
			int round = mgr.roundNumber;
			List<MatchInfo> infos = matchSchedule.FindRound(round);
			if (infos.Count <= 0) {
				return false;
			}
			matchPlaying = new MatchPlaying(round);
			foreach (MatchInfo info in infos) {
				bool isUser = mgr.IsUserTeam(info.homeTeamID) || mgr.IsUserTeam(info.awayTeamID);
				// Only user matches get a match number. If the user plays in rounds 1 to 3, the
				// round-3 play gets 3.
				int matchNo = isUser ? matchSchedule.GetMatchPlayNo(round, mgr.userTeamID) : 0;
				// Any positive allStar value marks the match as an all-star game.
				matchPlaying.Add(new MatchPlay(info, isUser, 0 < info.allStar, matchNo));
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

		// 라운드 결과 : 팀 순위 갱신
		public bool ApplyRoundResult(SeasonManager mgr)
		{
			// Returns false until every play of the round has a result.
			if (matchPlaying == null || !matchPlaying.IsRoundEnd()) {
				return false;
			}
			mgr.teamRanking.ApplyRanking();
			return true;
		}

		// 팀의 이번 라운드까지의 경기 번호
		public int GetMatchPlayNo(int teamID)
		{
			if (matchPlaying == null) {
				return 0;
			}
			return matchSchedule.GetMatchPlayNo(matchPlaying.roundNumber, teamID);
		}
	}
}
