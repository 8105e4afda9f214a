namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// 팀 그룹 데이터 of a team number. Null when the team group table has no such team.
		/// </summary>
		public static TeamGroupData GetTeamGroupData(int teamNo)
		{
			return TeamGroupTBL.GetData(teamNo);
		}
	}
}
