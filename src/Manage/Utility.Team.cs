namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// 팀 ID로 팀 데이터. Null when the team table has no such team.
		/// </summary>
		public static TeamListData GetTeamListData(int teamID)
		{
			return TeamListTBL.GetData(teamID);
		}

		/// <summary>
		/// 팀 번호로 팀 ID. An unknown team number gives 0.
		/// </summary>
		public static int GetTeamIDFromTeamNO(int teamNO)
		{
			TeamListData data = TeamListTBL.GetDataFromTeamNO(teamNO);
			if (data == null)
				return 0;

			return data.teamID;
		}

		/// <summary>
		/// 팀 ID로 팀 번호. An unknown team ID gives 0.
		/// </summary>
		public static byte GetTeamNoFromTeamID(int teamID)
		{
			TeamListData data = TeamListTBL.GetData(teamID);
			if (data == null)
				return 0;

			return (byte)data.teamNo;
		}
	}
}
