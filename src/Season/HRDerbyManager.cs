using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	// 시즌 홈런더비 : 홈런 순위 선수들로 토너먼트를 만들고 진행한다.
	// 토너먼트 자체(라운드, 선수, 진행 정보)는 경기 쪽 Match.HRDerby 가 가진다.
	public class HRDerbyManager
	{
		public Match.HRDerby hrDerby { get; private set; }
		public Match.HRDerbyInfo info { get { return hrDerby.info; } }
		public Match.HRDerbyRounds rounds { get { return hrDerby.rounds; } }
		public Match.HRDerbyPlayers players { get { return hrDerby.players; } }

		public HRDerbyManager()
		{
			hrDerby = new Match.HRDerby();
		}

		// 홈런 토너먼트 일정표로 라운드를 만든다.
		public bool ApplyRounds()
		{
			List<SeasonHomerunTournament> list = Utility.GetHomerunTournamentList();
			if (list == null || list.Count <= 0) {
				return false;
			}
			return hrDerby.ApplyRounds(list);
		}

		// 홈런 순위 선수들을 토너먼트 선수로 넣는다 (번호는 순위 순, 1부터).
		public bool ApplyRankers(HomerunRankers rankers, int userTeamID)
		{
			if (rankers == null || !rankers.isValid) {
				return false;
			}
			for (int i = 0; i < rankers.maxCount; i++) {
				BatterRecord record = null;
				int myMaster = -1;
				bool isUser = rankers.GetMyRanker(userTeamID, ref myMaster, ref record) && myMaster == i;
				if (!isUser && !rankers.GetAIRanker(i, ref record)) {
					return false;
				}
				PlayerBase player = Utility.GetPlayerBase(record);
				if (player == null) {
					return false;
				}
				ApplyRanker(player, i + 1, record.teamID, isUser);
			}
			return true;
		}

		public void ApplyRanker(PlayerBase player, int rank, int teamID, bool isUser)
		{
			hrDerby.ApplyRanker(player, rank, teamID, isUser);
		}

		// 진행 정보 : 라운드 번호, 라운드 수, 라운드 상태, 라운드당 투구 수
		public void ApplyInfo(int roundNo, int roundCount, int roundState, int pitcherCount)
		{
			hrDerby.ApplyInfo(roundNo, roundCount, roundState, pitcherCount);
		}

		// 경기 종료 응답 : 경기 결과, 홈/원정 선수 번호, 보상
		public void ApplyMatchEnd(int playResult, int homeNumber, int awayNumber, int reward)
		{
			hrDerby.ApplyMatchEnd(playResult, homeNumber, awayNumber, reward);
		}

		public void ApplyStatus(Match.HRDerbyStatus status)
		{
			hrDerby.ApplyStatus(status);
		}

		public Match.HRDerbyRound GetUserPlayRound()
		{
			return hrDerby.GetPlayerRound();
		}

		public List<Match.HRDerbyRound> GetPlayRounds(bool isPlayRound)
		{
			return hrDerby.GetPlayRounds(isPlayRound);
		}

		// 경기 데이터에 홈런더비를 싣는다: 사용자의 더비 선수 혼자 타석에 서고, 사용자의 라인업이 수비한다.
		public void OnHRDerbyStart(Match.DataManager dataMgr, SeasonInfo seasonInfo)
		{
			dataMgr.hrDerby = hrDerby;
			dataMgr.setInfo.stadiumID = Utility.GetSeasonHomerunStadiumID(seasonInfo.seasonLevel);

			PlayerBase batter = hrDerby.GetPlayerRound().GetUserPlayer().player.Clone();
			batter.batterIndex = 0;
			if (batter.batterPosition == PlayerPosition.None || batter.batterPosition == PlayerPosition.Max) {
				batter.batterPosition = PlayerPosition.DH;
			}
			dataMgr.teamMgr.SetTeam(BuildTeamInfo(FieldType.Away, true, new List<PlayerBase> { batter }));

			Roster roster = Singleton<RosterManager>.Inst.FindRoster(Singleton<SeasonManager>.Inst.playRoster) ?? Singleton<RosterManager>.Inst[0];
			List<PlayerBase> fielders = roster.GetLineupBatters().ConvertAll(p => p.Clone());
			fielders.AddRange(roster.GetLineupPitchers().ConvertAll(p => p.Clone()));
			dataMgr.teamMgr.SetTeam(BuildTeamInfo(FieldType.Home, false, fielders));
		}

		static Match.TeamInfo BuildTeamInfo(FieldType fieldType, bool isUserTeam, List<PlayerBase> players)
		{
			Match.TeamInfo info = new Match.TeamInfo();
			info.fieldType = fieldType;
			info.isUserTeam = isUserTeam;
			info.players = players.ToArray();
			return info;
		}

		// 모의 진행 결과 : 난이도의 홈런 AI 표에서 0~99 를 굴려 든 구간의 홈런 수. 재대결은 제한시간 비율만큼.
		// 거리는 홈런마다 100~140m 중 가장 긴 것.
		public static bool GetSimulResult(int level, PlayerBase player, out int homeruns, out float distance, bool isDrawRound = false)
		{
			homeruns = 0;
			distance = 0f;
			SeasonHomerunAIData data = SeasonHomerunAITBL.GetData(level);
			if (player == null || data == null || data.randoms.Count <= 0) {
				return false;
			}
			int roll = Random.Range(0, 100);
			SeasonHomerunAIData.Random hit = data.randoms.Find(x => x.min <= roll && roll <= x.max);
			homeruns = (hit != null) ? hit.value : data.randoms[data.randoms.Count - 1].value;
			if (isDrawRound) {
				int playTime = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime);
				int rematchTime = SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime_Rematch);
				if (0 < playTime) {
					homeruns = homeruns * rematchTime / playTime;
				}
			}
			for (int i = 0; i < homeruns; i++) {
				distance = Mathf.Max(distance, Random.Range(100f, 140f));
			}
			return true;
		}
	}
}
