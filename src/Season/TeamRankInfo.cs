/*
 * Holds one team's standings: win, loss and draw counts, a signed streak, win rate, current and
 * previous ranking and games behind, plus static comparers for sorting. Counts arrive in bulk
 * through ApplyTeamRecord or one game at a time through ApplyGameResult, and both recompute
 * winRate. Rankings are set from outside, and only the overload taking a top team also moves the
 * old ranking into prevRanking and recomputes gameBehind.
 */
using System;
using UnityEngine;

namespace Season
{
	[Serializable]
	public class TeamRankInfo
	{
		public int teamID { get; private set; }

		// 정렬 인덱스
		public int sortID { get; private set; }

		// 시즌 또는 포스트시즌일 때 소속리그
		public int league { get; private set; }

		// 포스트시즌일 때 팀 소속리그
		public int division { get; private set; }

		// 이긴 경기수
		public int winCount { get; private set; }

		// 진 경기수
		public int loseCount { get; private set; }

		// 비긴 경기수
		public int drawCount { get; private set; }
		
		// 연승 기록
		public int winContinue { get; private set; }

		// 승리율
		public float winRate { get; private set; }

		// 순위
		public int ranking { get; private set; }

		// 이전 순위
		public int prevRanking { get; private set; }

		// 게임차
		public float gameBehind { get; private set; }

		// 게임 수
		public int gameCount { get { return winCount + loseCount + drawCount; } }

		// 승리율 계산
		public int rateCount { get { return winCount + loseCount; } }


		public TeamRankInfo(int tID, int sID, int league, int division)
		{
            teamID = tID;
			sortID = sID;
			this.league = league;
			this.division = division;
			ranking = 1;
		}

		// 같은 내용의 복사본을 만든다
		public TeamRankInfo Clone()
		{
			TeamRankInfo inst = new TeamRankInfo(teamID, sortID, league, division);
            inst.winCount = winCount;
			inst.loseCount = loseCount;
			inst.drawCount = drawCount;
			inst.winContinue = winContinue;
			inst.winRate = winRate;
			inst.ranking = ranking;
			inst.prevRanking = prevRanking;
			inst.gameBehind = gameBehind;
			return inst;
		}

		public void ApplyTeamRecord(int win, int lose, int draw, int successive)
		{
			winCount = win;
			loseCount = lose;
			drawCount = draw;
			winContinue = successive;
			// Draws are left out of the rate: 6 wins, 4 losses and 2 draws give 6/10 = 0.6. With
			// no wins or losses the rate is 0, which avoids a division by zero.
			winRate = rateCount <= 0 ? 0f : (float)winCount / (float)rateCount;
		}

		public void ApplyGameResult(int deltaScore)
		{
			if (0 < deltaScore)
			{
				// winContinue is positive for a winning streak and negative for a losing one. A
				// win after a losing streak restarts from 0, so -3 becomes 1.
				if (winContinue < 0) winContinue = 0;
				winContinue += 1;
				winCount += 1;
			}
			else if (deltaScore < 0)
			{
				if (0 < winContinue) winContinue = 0;
				winContinue -= 1;
				loseCount += 1;
			}
			else
			{
				// A draw ends either kind of streak.
				winContinue = 0;
				drawCount += 1;
			}
			winRate = rateCount <= 0 ? 0f : (float)winCount / (float)rateCount;
		}

		public void ApplyPrevRanking(int rank)
		{
			prevRanking = rank;
		}

		public void ApplyTeamRanking(int rank)
		{
			ranking = rank;
		}

		public void ApplyTeamRanking(int rank, float gBehind)
		{
			ranking = rank;
			gameBehind = gBehind;
		}

		public void ApplyTeamRanking(TeamRankInfo topRankTeam, int rank)
		{
			prevRanking = ranking;
			ranking = rank;

			ApplyGameBehind(topRankTeam);
		}

		public void ApplyGameBehind(TeamRankInfo topRankTeam)
		{
			// Averages the win gap and the loss gap and ignores draws: a top team at 50-30 and
			// this team at 45-35 give ((50-45)+(35-30))*0.5 = 5. A team ahead of the given one
			// gets a negative value.
			gameBehind = ((topRankTeam.winCount - winCount) + (loseCount - topRankTeam.loseCount)) * 0.5f;
		}

		/// <summary>
		/// 리그에서 게임 기록 비교함
		/// </summary>
		public static int CompareByGameRecords(TeamRankInfo left, TeamRankInfo right)
		{
			// An ascending sort with this comparer puts the lowest win rate first. Ties go to the
			// team with more wins, then to the team with fewer losses.
			if (left.winRate < right.winRate) return -1;
			else if (left.winRate > right.winRate) return 1;

			if (left.winCount < right.winCount) return -1;
			else if (left.winCount > right.winCount) return 1;

			if (left.loseCount > right.loseCount) return -1;
			else if (left.loseCount < right.loseCount) return 1;

			return 0;
		}

		public static int CompareByGameRecordsEx(TeamRankInfo left, TeamRankInfo right)
		{
			int result = CompareByGameRecords(left, right);
			if (0 == result)
			{
				// sortID breaks a full record tie, so this comparer returns 0 only when the
				// sortIDs also match.
				if (left.sortID < right.sortID) return -1;
				else if (left.sortID > right.sortID) return 1;
			}
			return result;
		}
		
		/// <summary>
		/// 리그에서 순위 비교함
		/// </summary>
		public static int CompareByTeamRanking(TeamRankInfo left, TeamRankInfo right)
		{
			if (left.ranking < right.ranking) return -1;
			else if (left.ranking > right.ranking) return 1;
			return 0;
		}

		/// <summary>
		/// 리그에서 이전 순위 비교함
		/// </summary>
		public static int CompareByPrevRanking(TeamRankInfo left, TeamRankInfo right)
		{
			if (left.prevRanking < right.prevRanking) return -1;
			else if (left.prevRanking > right.prevRanking) return 1;
			return 0;
		}
	}
}
