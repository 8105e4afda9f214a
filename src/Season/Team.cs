using UnityEngine;

namespace Season
{
	// 팀 데이터 클래스
	public class Team
	{
		// 사용자 팀인지 여부
		public bool isUserTeam { get; private set; }
		public int teamID { get; private set; }

		// 승률 동률시 시드 우선순위
		public int seedNo { get; private set; }

		// 팀 순위정보
		public TeamRankInfo rankInfo { get; private set; }

		// 팀 경기기록
		public TeamRecordInfo recordInfo { get; private set; }
		public TeamRecordInfo recordInfoPS { get; private set; }
		public TeamTotalRecord totalRecord { get; private set; }
		public OtherRecord totalResult { get; private set; }
		public int gameCount { get; private set; }

		// 선발투수
		public int starter { get { return gameCount % (int)Value.MaxStarter; } }
	
		// 팀 최종 순위
		public int ranking { get { return rankInfo.ranking; } }

		// 시즌 또는 포스트시즌일 때 소속리그
		public int league { get { return rankInfo.league; } }

		// 포스트시즌일 때 팀 소속리그
		public int division { get { return rankInfo.division; } }

		public Team(int tID, int sID, int league, int division, bool isUser)
		{
            isUserTeam = isUser;
			teamID = tID;
			// Zero until SetSeedNo is called, so unseeded teams all share seed 0.
			seedNo = 0;

			// 팀 순위정보 생성
			rankInfo = new TeamRankInfo(tID, sID, league, division);

			// 팀 경기기록
			recordInfo = new TeamRecordInfo(tID, isUser, isUser);
			// Postseason record always gets false for both flags, whatever isUser is.
			recordInfoPS = new TeamRecordInfo(tID, false, false);
			// Both stay null until their setters run; readers must check.
			totalRecord = null;
			totalResult = null;
		}

		public void SetSeedNo(int no)
		{
			seedNo = no;
		}

		public void SetGameCount(int count)
		{
			gameCount = count;
		}

		public void SetGameCountFromRankInfo()
		{
			gameCount = rankInfo.gameCount;
		}

		public void SetTotalSeasonRecord(TeamTotalRecord rec)
		{
			totalRecord = rec;
		}

		public void SetTotalSeasonResult(OtherRecord rec)
		{
			totalResult = rec;
		}

		enum Value
		{
			/// <summary>
			/// Rotation size: starter cycles 0 to 4 with gameCount, e.g. 7 games played gives
			/// starter 2.
			/// </summary>
			MaxStarter = 5,
		}
	}
}
