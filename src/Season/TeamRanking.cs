/*
 * Groups team ranking entries by league, or by league and division, and ranks each group on its
 * own. TeamRankingEx sends each TeamRankInfo to a TeamRanking and creates the group on first use.
 * Its ApplyRanking and ApplyUniqueRank run the same pass on every group.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 한 순위 그룹(리그/디비전)의 팀 순위
	public class TeamRanking
	{
		public int league { get; private set; }
		public int division { get; private set; }
		public int maxRankCount { get; private set; }
		public List<TeamRankInfo> teamRanks { get; private set; }

		public TeamRanking(int league, int division, int maxCount)
		{
			this.league = league;
			this.division = division;
			maxRankCount = maxCount;
			// Keeps the capacity at least 1, so a negative count never reaches the List
			// constructor, which throws on a negative capacity.
			teamRanks = new List<TeamRankInfo>(Mathf.Max(1, maxCount));
		}

		public void Clear()
		{
			teamRanks.Clear();
		}

		public void Add(TeamRankInfo info)
		{
			teamRanks.Add(info);
		}

		// 승률 순으로 정렬하고 순위와 게임차를 매긴다. 같은 기록은 같은 순위.
		public void ApplyRanking()
		{
			// The arguments are swapped so the best record sorts first. Ties are then judged with
			// CompareByGameRecords, not the Ex comparison used for sorting, and a tied entry takes
			// the rank just given to the entry before it. Example: A and B with equal records and
			// C lower get ranks 1, 1 and 3.
			teamRanks.Sort((l, r) => TeamRankInfo.CompareByGameRecordsEx(r, l));
			for (int i = 0; i < teamRanks.Count; i++) {
				int rank = i + 1;
				if (0 < i && TeamRankInfo.CompareByGameRecords(teamRanks[i], teamRanks[i - 1]) == 0) {
					rank = teamRanks[i - 1].ranking;
				}
				teamRanks[i].ApplyTeamRanking(teamRanks[0], rank);
			}
		}

		// 같은 기록이라도 정렬 순서대로 서로 다른 순위를 매긴다.
		public void ApplyUniqueRank()
		{
			teamRanks.Sort((l, r) => TeamRankInfo.CompareByGameRecordsEx(r, l));
			for (int i = 0; i < teamRanks.Count; i++) {
				// Keeps each entry's existing gameBehind and only replaces its rank, so this pass
				// never recomputes gameBehind.
				teamRanks[i].ApplyTeamRanking(i + 1, teamRanks[i].gameBehind);
			}
		}
	}

	// 순위 그룹들
	public class TeamRankingEx
	{
		public List<TeamRanking> rankings { get; private set; }

		public TeamRankingEx(int maxGroup)
		{
			rankings = new List<TeamRanking>(Mathf.Max(1, maxGroup));
		}

		public void Clear()
		{
			rankings.Clear();
		}

		// 팀 순위정보를 그 리그(디비전별 순위면 디비전)의 그룹에 넣는다.
		public void Add(TeamRankInfo info, int maxRankCount, bool isDivisionRank)
		{
			// Without division ranking, every team goes into its league's division-0 group.
			// Because GetRanking falls back to division 0, a new division group is created only
			// when the league has neither that division nor a division-0 group.
			int division = isDivisionRank ? info.division : 0;
			TeamRanking ranking = GetRanking(info.league, division);
			if (ranking == null) {
				ranking = new TeamRanking(info.league, division, maxRankCount);
				rankings.Add(ranking);
			}
			ranking.Add(info);
		}

		// 리그/디비전의 순위 그룹. 디비전으로 나뉘지 않은 그룹은 리그로 찾는다.
		public TeamRanking GetRanking(int league, int division)
		{
			TeamRanking found = rankings.Find(x => x.league == league && x.division == division);
			if (found == null) {
				found = rankings.Find(x => x.league == league && x.division == 0);
			}
			return found;
		}

		public void ApplyRanking()
		{
			foreach (TeamRanking ranking in rankings) ranking.ApplyRanking();
		}

		public void ApplyUniqueRank()
		{
			foreach (TeamRanking ranking in rankings) ranking.ApplyUniqueRank();
		}
	}
}
