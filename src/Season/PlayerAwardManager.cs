/*
 * Decides player awards from the rankings and keeps each one as a type, ranking and record entry.
 * ApplyPlayerPosAwards adds the top three for each Golden Glove position and for the MVP, best
 * pitcher, best batter and control point groups. ApplyFinalSerisMVP adds the series MVP from the
 * champion's postseason records. The getters then filter the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 선수 상훈 한 건
	public class PlayerAwardInfo
	{
		public PlayerAwardType type { get; private set; }
		public int ranking { get; private set; }
		public IRecord record { get; private set; }
		public int playerID { get { return (record != null) ? record.uID : 0; } }
		public int teamID { get { return (record != null) ? record.teamID : 0; } }
		public bool isValid { get { return (record != null); } }

		public PlayerAwardInfo(PlayerAwardType awardType, int rank, IRecord rec)
		{
			type = awardType;
			ranking = rank;
			record = rec;
		}
	}

	// 선수 상훈 관리 (골든글러브, 베스트 투수/타자, 시즌/시리즈 MVP)
	public class PlayerAwardManager
	{
		List<PlayerAwardInfo> awards = new List<PlayerAwardInfo>();
		public bool isValid { get; private set; }

		// 상훈마다 뽑는 순위 수
		const int AwardRankCount = 3;

		public void Clear()
		{
			ClearPlayerAwards();
		}

		public void ClearPlayerAwards()
		{
			awards.Clear();
			isValid = false;
		}

		// 포지션 순위로 골든글러브(포지션별)와 베스트 투수/타자, 컨트롤 포인트, 시즌 MVP 를 정한다.
		public bool ApplyPlayerPosAwards(PlayerPosRanking posRanking, int userTeamID)
		{
			if (posRanking == null) {
				return false;
			}
			// Entries are appended to the existing list. ClearPlayerAwards empties it.
			posRanking.RefreshPlayerPosRanking(false);
			for (PlayerAwardType type = PlayerAwardType.Golden_P; type <= PlayerAwardType.Golden_DH; type++) {
				// Golden types other than Golden_DH are cast straight to PlayerPosition, which
				// relies on their integer values matching.
				PlayerPosition pos = (type == PlayerAwardType.Golden_DH) ? PlayerPosition.DH : (PlayerPosition)(int)type;
				PlayerPosInfo info = posRanking.FindPlayerPosInfo(pos);
				if (info == null) continue;
				// Only qualifying players (players, not others) are ranked, at most three per
				// position.
				for (int i = 0; i < info.players.Count && i < AwardRankCount; i++) {
					awards.Add(new PlayerAwardInfo(type, i + 1, info.players[i].record));
				}
			}
			AddGroupAwards(posRanking, PlayerAwardType.Season_MVP, 0);
			AddGroupAwards(posRanking, PlayerAwardType.Best_Pitcher, 1);
			AddGroupAwards(posRanking, PlayerAwardType.Best_Batter, 2);
			AddGroupAwards(posRanking, PlayerAwardType.Best_CP, 3);
			isValid = (0 < awards.Count);
			return isValid;
		}

		void AddGroupAwards(PlayerPosRanking posRanking, PlayerAwardType type, int groupKey)
		{
			List<PlayerPoint> list = posRanking.GetTopPlayerList(groupKey, AwardRankCount);
			for (int i = 0; i < list.Count; i++) {
				awards.Add(new PlayerAwardInfo(type, i + 1, list[i].record));
			}
		}

		// 개인 기록 순위를 갱신한다. 기록 순위가 만들어졌으면 true.
		public bool ApplyPlayerRecAwards(PlayerRecRanking recRanking, int userTeamID)
		{
			if (recRanking == null) {
				return false;
			}
			recRanking.RefreshPlayerRecRanking(userTeamID, false);
			return recRanking.isValid;
		}

		// 우승팀에서 포인트가 가장 높은 선수가 마지막 시리즈 MVP.
		public bool ApplyFinalSerisMVP(Team winTeam)
		{
			if (winTeam == null) {
				return false;
			}
			// Removes any earlier series MVP, so a repeat call replaces it.
			awards.RemoveAll(x => x.type == PlayerAwardType.Series_MVP);
			IRecord best = null;
			int bestPoint = int.MinValue;
			foreach (BatterRecord rec in winTeam.recordInfoPS.batterRecords) {
				int point = Utility.GetFielderAwardPoint(rec);
				// The strict comparison keeps the earlier record on a tie. Batters are scanned
				// first, so a batter wins a tie with a pitcher.
				if (best == null || bestPoint < point) { best = rec; bestPoint = point; }
			}
			foreach (PitcherRecord rec in winTeam.recordInfoPS.pitcherRecords) {
				int point = Utility.GetStarterAwardPoint(rec);
				if (best == null || bestPoint < point) { best = rec; bestPoint = point; }
			}
			if (best == null) {
				return false;
			}
			awards.Add(new PlayerAwardInfo(PlayerAwardType.Series_MVP, 1, best));
			return true;
		}

		public PlayerAwardInfo GetPlayerAwardInfo(PlayerAwardType type, int ranking)
		{
			return awards.Find(x => x.type == type && x.ranking == ranking);
		}

		// 보상 요청에 보낼 1위 수상자들
		public bool GatherAwardPlayers(out List<PlayerAwardInfo> list)
		{
			list = awards.FindAll(x => x.ranking == 1 && x.isValid);
			// Returns isValid from the last position award run, not whether list has entries.
			return isValid;
		}

		// 팀의 골든글러브 수상자
		public bool GatherGoldenGloveOfTeam(int teamID, out List<PlayerAwardInfo> list)
		{
			list = awards.FindAll(x => x.ranking == 1 && x.teamID == teamID && PlayerAwardType.Golden_P <= x.type && x.type <= PlayerAwardType.Golden_DH);
			return (0 < list.Count);
		}
	}
}
