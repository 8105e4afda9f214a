using UnityEngine;

namespace Season
{
	// 승/패/무 기록
	public class OtherRecord
	{
		public int winCount;
		public int loseCount;
		public int drawCount;
	}

	// 시즌 팀의 선수 기록, 팀 합계 기록, 상대 전적
	public class TeamRecordInfo : TeamRecord
	{
		// 팀 합계 (타자/투수)
		public TeamTotalRecord totalRecord { get; private set; }
		// 상대 전적
		public OtherRecord otherRecord { get; private set; }

		public TeamRecordInfo(int tID, bool isUser, bool isStreak) : base(tID, tID, isStreak)
		{
			totalRecord = new TeamTotalRecord(tID, tID);
			otherRecord = new OtherRecord();
		}

		public void ApplyOtherRecord(int win, int lose, int draw)
		{
			otherRecord.winCount = win;
			otherRecord.loseCount = lose;
			otherRecord.drawCount = draw;
		}
	}
}
