/*
 * Holds season reward state: what the server granted, what the user team's current rank would
 * earn, and where an interrupted game stopped. RewardInfo owns one provided record and one
 * expected record and clears both together. ResumeInfo stands apart and stores scores as away/home
 * rather than as user/opponent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 서버가 지급한 시즌/시리즈 보상
	public class ProvidedRewardInfo
	{
		public int seasonMVP;
		public int seasonRank;
		public int goldenGlove;
		public int playerRecord;
		public int seriesMVP;
		public int seriesRank;
		public List<ItemUnit> rewardItems = new List<ItemUnit>();

		public void Clear()
		{
			// Zeroes every counter and empties the items list in place, keeping the same list
			// instance.
			seasonMVP = seasonRank = goldenGlove = playerRecord = seriesMVP = seriesRank = 0;
			rewardItems.Clear();
		}

		public override string ToString()
		{
			return string.Format("seasonMVP:{0} seasonRank:{1} goldenGlove:{2} playerRecord:{3} seriesMVP:{4} seriesRank:{5} items:{6}",
				seasonMVP, seasonRank, goldenGlove, playerRecord, seriesMVP, seriesRank, rewardItems.Count);
		}
	}

	// 지금 순위로 받을 것으로 예상되는 보상
	public class ExpectedRewardInfo
	{
		public int teamRank { get; private set; }
		public List<ItemUnit> rankRewards { get; private set; }

		public ExpectedRewardInfo()
		{
			rankRewards = new List<ItemUnit>();
		}

		public void Clear()
		{
			teamRank = 0;
			rankRewards.Clear();
		}

		public void RefreshRewardInfo(SeasonManager mgr)
		{
			// Clears first, so with no user team the result is rank 0 and no rewards rather than
			// stale values.
			Clear();
			Team team = mgr.userTeam;
			if (team == null) {
				return;
			}
			teamRank = team.ranking;
			// The rewards depend on both the rank and the seasonLevel. A null table result leaves
			// the list empty.
			ItemUnit[] items = Utility.GetTeamRankReward(teamRank, mgr.seasonLevel);
			if (items != null) {
				rankRewards.AddRange(items);
			}
		}
	}

	// 시즌 보상 정보 (미션, 상훈)
	public class RewardInfo
	{
		public ProvidedRewardInfo providedRewardInfo { get; private set; }
		public ExpectedRewardInfo expectedRewardInfo { get; private set; }

		public RewardInfo()
		{
			providedRewardInfo = new ProvidedRewardInfo();
			expectedRewardInfo = new ExpectedRewardInfo();
		}

		public void Clear()
		{
			providedRewardInfo.Clear();
			expectedRewardInfo.Clear();
		}
	}

	// 이어하기 정보 (중단된 경기의 이닝과 점수)
	public class ResumeInfo
	{
		public int inning { get; private set; }
		public Match.InningType inningType { get; private set; }
		public int awayScore { get; private set; }
		public int homeScore { get; private set; }

		public void SetInning(int no, Match.InningType type)
		{
			inning = no;
			inningType = type;
		}

		// 유저팀 점수와 상대팀 점수를 유저팀이 원정인지에 따라 원정/홈으로 둔다.
		public void SetScore(int myScore, int enemyScore)
		{
			// When there is no user match play, isUserAway is false and the user's score is stored
			// as the home score. Example: myScore 3 and enemyScore 5 with the user away give
			// awayScore 3 and homeScore 5.
			MatchPlay play = Utility.seasonMgr.GetUserMatchPlay();
			bool isUserAway = (play != null) && Utility.seasonMgr.IsUserTeam(play.awayTeamID);
			awayScore = isUserAway ? myScore : enemyScore;
			homeScore = isUserAway ? enemyScore : myScore;
		}

		public void Clear()
		{
			inning = 0;
			inningType = default(Match.InningType);
			awayScore = 0;
			homeScore = 0;
		}
	}
}
