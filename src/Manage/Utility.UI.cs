using UnityEngine;

namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// 팀 번호로 팀 메인 색상. White when the team or its colour is not in the tables.
		/// </summary>
		public static Color GetTeamColor(byte teamNo)
		{
			TeamGroupData group = TeamGroupTBL.GetData(teamNo);
			return GetTeamColorByID(group != null ? group.teamMainColorId : 0);
		}

		/// <summary>
		/// 팀 번호로 팀 서브 색상. White when the team or its colour is not in the tables.
		/// </summary>
		public static Color GetTeamSubColor(byte teamNo)
		{
			TeamGroupData group = TeamGroupTBL.GetData(teamNo);
			return GetTeamColorByID(group != null ? group.teamSubColorId : 0);
		}

		/// <summary>
		/// 아이템 이름 (개수 표시 없이).
		/// </summary>
		public static string GetItemName(int itemID)
		{
			return GetItemName(itemID, 0);
		}

		static Color GetTeamColorByID(int colorID)
		{
			TeamColorData data = TeamColorTBL.GetData(colorID);
			return data != null ? data.color : Color.white;
		}
	}
}
