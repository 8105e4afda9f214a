using UnityEngine;

namespace Season
{
	// 시즌 경기 미션 : 이번 경기의 미션과 지난 경기의 미션, 연속 성공(콤보) 수
	public class MatchMission
	{
		public class Info
		{
			public int uID;
			public int level;
			public int playerID;
			public int goals;
			public int currCount;
			public int comboCount;

			public Info Clone()
			{
				return (Info)MemberwiseClone();
			}
		}

		// 미션 상태 값 (서버 값)
		public enum Status
		{
			Playing = 0,
			Success = 1,
			Failed = 2,
		}

		public Info playMission { get; private set; }
		public Info prevMission { get; private set; }
		public int comboCount { get; private set; }
		public bool isSucceeded { get; private set; }

		public MatchMission()
		{
			Clear();
		}

		public void Clear()
		{
			playMission = new Info();
			prevMission = new Info();
			comboCount = 0;
			isSucceeded = false;
		}

		// 새 미션 정보를 받는다. 이전 미션은 prevMission 으로 옮기고, 성공이면 콤보가 늘고 실패면 끊긴다.
		public void ApplyMission(int missionID, int level, int targetID, int currCount, int goals, int status)
		{
			prevMission = playMission.Clone();

			switch ((Status)status) {
			case Status.Success:
				isSucceeded = true;
				comboCount += 1;
				break;
			case Status.Failed:
				isSucceeded = false;
				comboCount = 0;
				break;
			default:
				isSucceeded = false;
				break;
			}

			playMission = new Info();
			playMission.uID = missionID;
			playMission.level = level;
			playMission.playerID = targetID;
			playMission.currCount = currCount;
			playMission.goals = goals;
			playMission.comboCount = comboCount;
		}
	}
}
