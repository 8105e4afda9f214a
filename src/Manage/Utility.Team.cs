using UnityEngine;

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

		/// <summary>
		/// 팀 엠블럼 텍스처 (Image/TeamEmblem/name).
		/// </summary>
		public static Texture2D GetTeamEmblemTexture(string name)
		{
			return AssetLoader.LoadAsset<Texture2D>("Image/TeamEmblem/" + name);
		}

		/// <summary>
		/// 국가 아이콘: the nation's flag sprite, the small one when isSmallIcon. An unknown nation
		/// leaves the sprite as it is.
		/// </summary>
		public static void SetNationIcon(UISprite sprite, int nationID, bool isSmallIcon = false)
		{
			TeamNationData data = TeamCreateNationTBL.GetTeamNationData(nationID);
			if (sprite == null || data == null)
				return;

			UIUtil.SetSprite(sprite, isSmallIcon ? data.iconSmallName : data.iconName);
		}

		/// <summary>
		/// 팀 이름: the team's own name in Korean, its common name in English, full or short.
		/// Empty when the team is not in the tables.
		/// </summary>
		public static string GetTeamName(byte teamNo, UnitEnum.Language language, UnitEnum.Length length)
		{
			TeamGroupData group = TeamGroupTBL.GetData(teamNo);
			if (group == null)
				return string.Empty;

			if (language == UnitEnum.Language.Korean)
				return GetString(length == UnitEnum.Length.Full ? group.teamNameFullNo : group.teamNameShortNo);

			return GetString(length == UnitEnum.Length.Full ? group.commonNameFullNo : group.commonNameShortNo);
		}

		public static string GetTeamNameFromID(int teamID, UnitEnum.Language language, UnitEnum.Length length)
		{
			return GetTeamName(GetTeamNoFromTeamID(teamID), language, length);
		}

		/// <summary>
		/// 팀 심볼 색상. White when the team or its colour is not in the tables.
		/// </summary>
		public static Color GetTeamSymbolColor(byte teamNo)
		{
			TeamGroupData group = TeamGroupTBL.GetData(teamNo);
			return GetTeamColorByID(group != null ? group.teamSymbolColorId : 0);
		}

		/// <summary>
		/// Puts the 64 pixel team symbol atlas on the sprite and hands the sprite back.
		/// </summary>
		public static UISprite GetTeamSymbolAtlas_64(UISprite sprite)
		{
			if (sprite != null)
				sprite.atlas = AppAtlas.Utility.GetTeamSymbolAtlas_64();

			return sprite;
		}

		/// <summary>
		/// 지구 이름 of a team division.
		/// </summary>
		public static string GetDivisionString(int division)
		{
			return UIString.instance.GetString("Common_Division_" + division);
		}

		/// <summary>
		/// Format of the batter power line: {0} the grade, {1} the power.
		/// </summary>
		public static string GetBatterPowerformat_str()
		{
			return "{0} {1}";
		}

		/// <summary>
		/// Format of the pitcher power line: {0} the grade, {1} the power.
		/// </summary>
		public static string GetPitcherPowerformat_str()
		{
			return "{0} {1}";
		}
	}
}
