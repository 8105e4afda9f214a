/*
 * Ranks each league's players by award point, position by position. RefreshPlayerPosRanking walks
 * the league's teams and turns each batter and pitcher record into a PlayerPoint under its
 * position. A point goes in the ranked list if it meets the regulation and in others if not, and
 * both lists are then sorted by point. The award and all-star code read these lists through
 * FindPlayerPosInfo, GetTopPlayerList and Pick. PlayerPosRankingEx keeps one ranking per league.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 포지션 순위의 선수 한 명 (상훈 점수)
	public class PlayerPoint
	{
		public IRecord record { get; private set; }
		public PlayerPosition position { get; private set; }
		public int point { get; private set; }
		public bool userTeam { get; private set; }
		public int teamID { get { return record.teamID; } }
		public int uniqueID { get { return record.uID; } }

		public PlayerPoint(IRecord rec, PlayerPosition pos, int pt, bool isUserTeam)
		{
			record = rec;
			position = pos;
			point = pt;
			userTeam = isUserTeam;
		}

		// 점수가 높은 순
		public static int CompareByPoint(PlayerPoint left, PlayerPoint right)
		{
			// Comparing right to left sorts the highest point first.
			return right.point.CompareTo(left.point);
		}
	}

	// 한 포지션의 선수 순위
	public class PlayerPosInfo
	{
		public PlayerPosition position { get; private set; }
		public List<PlayerPoint> players { get; private set; }
		// 규정에 못 미친 선수 (올스타 선발에서 순위 선수 다음)
		public List<PlayerPoint> others { get; private set; }

		public PlayerPosInfo(PlayerPosition pos)
		{
			position = pos;
			players = new List<PlayerPoint>();
			others = new List<PlayerPoint>();
		}

		// 순위의 index 번째 선수, 순위 다음은 규정 미달 선수 (없으면 null)
		public PlayerPoint Pick(int index)
		{
			// Example with 3 ranked players and 2 others: index 4 gives others[1], and index 5
			// gives null.
			if (index < players.Count) return players[index];
			index -= players.Count;
			return (index < others.Count) ? others[index] : null;
		}
	}

	// 리그의 포지션별 선수 순위
	public class PlayerPosRanking
	{
		public int league { get; private set; }
		TeamManager teamMgr;
		List<PlayerPosInfo> posInfos = new List<PlayerPosInfo>();
		public bool isValid { get; private set; }

		public PlayerPosRanking(int league)
		{
			this.league = league;
		}

		public void Init(TeamManager tMgr)
		{
			teamMgr = tMgr;
			ClearPlayerPosList();
		}

		public void Clear()
		{
			teamMgr = null;
			ClearPlayerPosList();
		}

		public void ClearPlayerPosList()
		{
			posInfos.Clear();
			isValid = false;
		}

		// 리그 팀들의 시즌 기록으로 포지션별 점수 순위를 만든다.
		public void RefreshPlayerPosRanking(bool isForce)
		{
			// Results stay cached until isForce is set or a clear runs.
			if (isValid && !isForce) {
				return;
			}
			ClearPlayerPosList();
			// Without a team manager the lists stay empty and isValid stays false.
			if (teamMgr == null) {
				return;
			}
			foreach (Team team in teamMgr.teams) {
				if (team.league != league) {
					continue;
				}
				foreach (BatterRecord rec in team.recordInfo.batterRecords) {
					PlayerBase pb = Utility.GetPlayerBase(rec);
					if (pb == null) continue;
					// Batters without a main position are ranked as DH.
					PlayerPosition pos = (pb.mainPosition == PlayerPosition.None) ? PlayerPosition.DH : pb.mainPosition;
					AddPoint(new PlayerPoint(rec, pos, Utility.GetFielderAwardPoint(rec), team.isUserTeam), Utility.IsRegulationsBats(rec, team.gameCount));
				}
				foreach (PitcherRecord rec in team.recordInfo.pitcherRecords) {
					AddPoint(new PlayerPoint(rec, PlayerPosition.P, Utility.GetStarterAwardPoint(rec), team.isUserTeam), Utility.IsRegulationsInning(rec, team.gameCount));
				}
			}
			foreach (PlayerPosInfo info in posInfos) {
				// List.Sort is not stable, so players with equal points may come out in any order.
				info.players.Sort(PlayerPoint.CompareByPoint);
				info.others.Sort(PlayerPoint.CompareByPoint);
			}
			isValid = true;
		}

		void AddPoint(PlayerPoint point, bool isRegulation)
		{
			PlayerPosInfo info = FindPlayerPosInfo(point.position);
			if (info == null) {
				info = new PlayerPosInfo(point.position);
				posInfos.Add(info);
			}
			(isRegulation ? info.players : info.others).Add(point);
		}

		public PlayerPosInfo FindPlayerPosInfo(PlayerPosition pos)
		{
			return posInfos.Find(x => x.position == pos);
		}

		// 상훈 그룹의 점수 순 선수 (groupKey 0 : 전체, 1 : 투수, 2 : 타자, 3 : 컨트롤 포인트(전체))
		List<PlayerPoint> GetGroupList(int groupKey)
		{
			List<PlayerPoint> list = new List<PlayerPoint>();
			foreach (PlayerPosInfo info in posInfos) {
				bool isPitcher = (info.position == PlayerPosition.P);
				// Groups 0 and 3 both take every position. Only ranked players count here, not
				// others.
				if ((groupKey == 1 && !isPitcher) || (groupKey == 2 && isPitcher)) continue;
				list.AddRange(info.players);
			}
			list.Sort(PlayerPoint.CompareByPoint);
			return list;
		}

		// 그룹의 상위 count 명
		public List<PlayerPoint> GetTopPlayerList(int groupKey, int count)
		{
			List<PlayerPoint> list = GetGroupList(groupKey);
			if (count < list.Count) {
				list.RemoveRange(count, list.Count - count);
			}
			return list;
		}

		// 그룹에서 팀 선수 중 가장 높은 순위 (없으면 0)
		public int GetTopPlayerRankOfTeam(int teamID, int groupKey)
		{
			int index = GetGroupList(groupKey).FindIndex(x => x.teamID == teamID);
			// The rank is 1-based, so a team whose best player sits at index 0 gets 1.
			return (index < 0) ? 0 : index + 1;
		}
	}

	// 리그별 포지션 순위
	public class PlayerPosRankingEx
	{
		List<PlayerPosRanking> posRankings;

		public PlayerPosRankingEx(int capacity = 0)
		{
			// Capacity is at least 1.
			posRankings = new List<PlayerPosRanking>(Mathf.Max(1, capacity));
		}

		public void Init(TeamManager tMgr)
		{
			foreach (Team team in tMgr.teams) {
				// Adds one ranking per league, in the order leagues first appear among the teams.
				// Existing leagues are kept, so calling Init again adds only new ones.
				if (GetPosRanking(team.league) == null) {
					PlayerPosRanking ranking = new PlayerPosRanking(team.league);
					ranking.Init(tMgr);
					posRankings.Add(ranking);
				}
			}
		}

		public void Clear()
		{
			foreach (PlayerPosRanking ranking in posRankings) ranking.Clear();
			posRankings.Clear();
		}

		public void ClearPlayerPosList()
		{
			foreach (PlayerPosRanking ranking in posRankings) ranking.ClearPlayerPosList();
		}

		public void RefreshPlayerPosRanking(bool isForce)
		{
			foreach (PlayerPosRanking ranking in posRankings) ranking.RefreshPlayerPosRanking(isForce);
		}

		public PlayerPosRanking GetPosRanking(int league)
		{
			return posRankings.Find(x => x.league == league);
		}
	}
}
