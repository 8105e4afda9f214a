/*
 * Picks the home run derby field from one league's home run ranking. The field is the top batters
 * plus exactly one batter from the user's team. That batter's slot is kept in myIndex for
 * GetMyRanker, and GetAIRanker serves every other slot.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 홈런더비에 나갈 홈런 순위 선수들 (유저팀 최다 홈런 타자 한 명 + 리그 상위 타자)
	public class HomerunRankers
	{
		List<BatterRecord> rankers;
		public int maxCount { get; private set; }
		public int Count { get { return rankers.Count; } }
		// 유저팀 선수의 자리 (없으면 -1)
		public int myIndex { get; private set; }
		/// <summary>
		/// False when no user-team batter exists or the ranking has fewer batters than maxCount.
		/// </summary>
		public bool isValid { get { return (0 < maxCount && rankers.Count == maxCount && 0 <= myIndex); } }

		public HomerunRankers(int count)
		{
			maxCount = count;
			rankers = new List<BatterRecord>(count);
			myIndex = -1;
		}

		public void Clear()
		{
			rankers.Clear();
			myIndex = -1;
		}

		// 리그의 홈런 순위에서 뽑는다. 유저팀 타자는 꼭 한 명 들어간다.
		public bool Apply(PlayerRecRankingEx recRankingEx, int userTeamID, int league)
		{
			Clear();
			PlayerRecRanking recRanking = (recRankingEx != null) ? recRankingEx.GetRecRanking(league) : null;
			if (recRanking == null) {
				return false;
			}
			List<BatterRecord> list = recRanking.GetBatterRecordRanking(UnitEnum.PlayerRecord.B_Homerun, false, true);
			if (list == null) {
				return false;
			}
			BatterRecord mine = list.Find(x => x.teamID == userTeamID);
			foreach (BatterRecord rec in list) {
				// Holds one slot back until the user's batter is in. Example with maxCount 4 and
				// the user's best batter ranked sixth: the top three other batters fill slots 0 to
				// 2, the loop stops, and the user's batter is appended as slot 3. If he is ranked
				// second instead, he is added in place and four batters fill the list.
				if (rankers.Count >= maxCount - ((mine != null && !rankers.Contains(mine)) ? 1 : 0)) {
					break;
				}
				// Other batters of the user's team are skipped, so only one of them takes part.
				if (rec.teamID == userTeamID && rec != mine) {
					continue;
				}
				rankers.Add(rec);
			}
			if (mine != null && !rankers.Contains(mine)) {
				rankers.Add(mine);
			}
			myIndex = (mine != null) ? rankers.IndexOf(mine) : -1;
			return isValid;
		}

		public bool GetMyRanker(int userTeamID, ref int master, ref BatterRecord record)
		{
			if (myIndex < 0 || rankers[myIndex].teamID != userTeamID) {
				return false;
			}
			master = myIndex;
			record = rankers[myIndex];
			return true;
		}

		public bool GetAIRanker(int index, ref BatterRecord record)
		{
			if (index < 0 || index >= rankers.Count || index == myIndex) {
				return false;
			}
			record = rankers[index];
			return true;
		}
	}
}
