/*
 * Builds the two all-star rosters from the leagues' position rankings and loads them into a match
 * data manager. Apply clears earlier state and refreshes the rankings. It then fills team A from
 * the user's league and team B from another league; when only one league exists it alternates
 * picks from that league's ranking. Finally it hands both rosters to the data manager as away and
 * home. Pick walks the positions, and Add turns each ranking entry into an AllStarPlayer. teams
 * always holds A, then B.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 올스타 선수 한 명
	public class AllStarPlayer
	{
		public int uniqueID;
		public int playerID;
		public PlayerPosition position;
		// 선수의 원래 팀
		public int teamID;
		// 타순(1~9), 투수는 선발 0, 구원 1부터
		public int lineup;
		public PlayerBase player;
	}

	// 올스타 팀
	public class AllStarTeam
	{
		public int teamID { get; private set; }
		public List<AllStarPlayer> players { get; private set; }

		public AllStarTeam(int tID)
		{
			teamID = tID;
			players = new List<AllStarPlayer>();
		}

		public bool HasUserPlayer(SeasonManager mgr)
		{
			// True when any player came from the user's team. The stored team ID is tested both
			// through the season-team conversion and directly.
			return players.Exists(x => mgr.IsUserSeasonTeam(mgr.ConvertToSeasonTeamID(x.teamID)) || mgr.IsUserTeam(x.teamID));
		}
	}

	// 포지션 순위로 두 올스타 팀(A: 유저 리그, B: 다른 리그)을 만든다.
	public class AllStarFactory
	{
		public AllStarTeam aTeam { get; private set; }
		public AllStarTeam bTeam { get; private set; }
		public int aTeamID { get { return SeasonAllStarDefine.aTeamID; } }
		public int bTeamID { get { return SeasonAllStarDefine.bTeamID; } }
		public int userTeamID { get; private set; }
		/// <summary>
		/// Apply always sets userTeamID to aTeamID, so after Apply this is aTeam. After Clear,
		/// userTeamID is 0, which also yields aTeam.
		/// </summary>
		public AllStarTeam userTeam { get { return (userTeamID == bTeamID) ? bTeam : aTeam; } }
		public List<AllStarTeam> teams { get; private set; }

		public int playerCount
		{
			get {
				int count = 0;
				foreach (AllStarTeam team in teams) count += team.players.Count;
				return count;
			}
		}

		/// <summary>
		/// One player per team is enough. Add skips missing ranks, so a roster can be short and
		/// still count as valid.
		/// </summary>
		public bool isValid { get { return (aTeam != null && bTeam != null && 0 < aTeam.players.Count && 0 < bTeam.players.Count); } }

		// 유저 팀 선수가 올스타 팀에 뽑혔는지
		public bool isValidUserPlayers { get { return isValid && userTeam.players.Exists(x => 0 < x.uniqueID && x.uniqueID != x.playerID); } }

		// 올스타 팀의 포지션별 인원
		const int PitcherCount = 5;

		public AllStarFactory()
		{
			teams = new List<AllStarTeam>(2);
		}

		public void Clear()
		{
			aTeam = null;
			bTeam = null;
			userTeamID = 0;
			teams.Clear();
		}

		public bool Apply(Match.DataManager dataMgr)
		{
			SeasonManager mgr = Utility.seasonMgr;
			Clear();
			aTeam = new AllStarTeam(aTeamID);
			bTeam = new AllStarTeam(bTeamID);
			teams.Add(aTeam);
			teams.Add(bTeam);

			int userLeague = mgr.userTeamLeague;
			// Starts equal to the user league and changes to the league of the first team found
			// outside it. If there is none, both stay equal.
			int otherLeague = userLeague;
			foreach (Team team in mgr.teamMgr.teams) {
				if (team.league != userLeague) { otherLeague = team.league; break; }
			}
			// With isForce false, only rankings not already built are rebuilt.
			mgr.playerPosRankingEx.RefreshPlayerPosRanking(false);
			// 리그가 하나면 같은 순위에서 번갈아 뽑는다.
			bool isOneLeague = (otherLeague == userLeague);
			Pick(mgr.playerPosRankingEx.GetPosRanking(userLeague), aTeam, isOneLeague ? bTeam : null);
			if (!isOneLeague) {
				Pick(mgr.playerPosRankingEx.GetPosRanking(otherLeague), bTeam, null);
			}
			userTeamID = aTeamID;
			// Set before BuildTeamInfo, which compares each roster against mgr.userAllStarTeamID
			// to mark the user team.
			mgr.SetUserAllStarTeamID(userTeamID);

			// Clears the previous match data before the rosters are loaded. Team A plays away and
			// team B plays home.
			dataMgr.Destroy();
			dataMgr.isAllStar = true;
			dataMgr.teamMgr.SetTeam(BuildTeamInfo(mgr, aTeam, FieldType.Away));
			dataMgr.teamMgr.SetTeam(BuildTeamInfo(mgr, bTeam, FieldType.Home));
			return isValid;
		}

		void Pick(PlayerPosRanking ranking, AllStarTeam first, AllStarTeam second)
		{
			if (ranking == null) {
				return;
			}
			int order = 1;
			// Relies on the PlayerPosition order running from DH to RF with P among them. P is
			// skipped here and filled afterwards. order only advances for positions that have a
			// ranking, so the batting order has no gaps.
			for (PlayerPosition pos = PlayerPosition.DH; pos <= PlayerPosition.RF; pos++) {
				if (pos == PlayerPosition.P) continue;
				PlayerPosInfo info = ranking.FindPlayerPosInfo(pos);
				if (info == null) continue;
				Add(first, info, 0, pos, order);
				if (second != null) Add(second, info, 1, pos, order);
				order++;
			}
			PlayerPosInfo pitchers = ranking.FindPlayerPosInfo(PlayerPosition.P);
			if (pitchers != null) {
				// With one league the teams alternate down a single pitcher ranking: A takes ranks
				// 0, 2, 4, 6, 8 and B takes 1, 3, 5, 7, 9. Lineup i makes each team's first
				// pitcher the starter (0).
				int step = (second != null) ? 2 : 1;
				for (int i = 0; i < PitcherCount; i++) {
					Add(first, pitchers, i * step, PlayerPosition.P, i);
					if (second != null) Add(second, pitchers, i * step + 1, PlayerPosition.P, i);
				}
			}
		}

		void Add(AllStarTeam team, PlayerPosInfo info, int index, PlayerPosition pos, int lineup)
		{
			// Pick runs past the ranked players into the non-qualifying ones and returns null once
			// both are used up. The slot is then left empty.
			PlayerPoint point = info.Pick(index);
			if (point == null) {
				return;
			}
			PlayerBase pb = Utility.GetPlayerBase(point.record);
			if (pb == null) {
				return;
			}
			AllStarPlayer player = new AllStarPlayer();
			player.player = pb;
			player.uniqueID = pb.uniqueID;
			player.playerID = pb.playerID;
			player.position = pos;
			player.teamID = point.teamID;
			player.lineup = lineup;
			team.players.Add(player);
		}

		static Match.TeamInfo BuildTeamInfo(SeasonManager mgr, AllStarTeam team, FieldType fieldType)
		{
			Match.TeamInfo info = new Match.TeamInfo();
			info.teamID = team.teamID;
			info.teamNo = Manage.Utility.GetTeamNoFromTeamID(team.teamID);
			info.fieldType = fieldType;
			info.isUserTeam = (team.teamID == mgr.userAllStarTeamID);
			List<PlayerBase> players = new List<PlayerBase>();
			foreach (AllStarPlayer p in team.players) players.Add(p.player);
			info.players = players.ToArray();
			return info;
		}
	}
}
