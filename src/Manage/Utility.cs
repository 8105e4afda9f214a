/*
 * Turns item, equipment, grade and stat identifiers into display text, icon names, atlases and
 * table rows, mostly by looking up static tables and localized strings through GetString.
 * GetString asks AppString for the current language and falls back to the numeric ID as text, so a
 * missing string shows as a number rather than as an empty label. The name check returns small
 * result codes for its caller. Several methods return an empty string, null or a default icon when
 * a table row is missing, so callers must handle those values.
 */
using System.Collections.Generic;

namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// Rules are checked in order and the first match wins. A missing row gives null. A Uniform
		/// item with a nonzero count gives "name(+count) X" plus a string suffix. A PlayerPiece
		/// reads the count as a player ID. A ClubBuff with no name mark and a zero count gives the
		/// buff value. Everything else is formatted by filter. For example, a default-filter item
		/// named "Ball" with count 3 gives "Ball X 3", or just "3" when isNameMark is false.
		/// </summary>
		public static string			GetItemName(int nItemUID, long nItemCount, bool isNameMark = true)
		{
			string szName = string.Empty;
			ItemTBLData 			iTblData		= GetItemData(nItemUID);
			ClubBuffData			cBuffData		= null;
			PlayerData				pData			= null;
			ITEM_FILTER				itemType		= ITEM_FILTER.MAX;
			if (iTblData == null)
			{
				return null;
			}

			// A Uniform item with a count of 0 skips this branch and is formatted by the filter
			// switch below.
			if (iTblData.itemEffectCategory == (int)ITEM_EFFECT_CATEGORY.Uniform && nItemCount != 0)
			{
				return StrUtils.Format("{0}(+{1}) X {2}", GetString(iTblData.itemName), nItemCount, GetString(936459));
			}

			if (iTblData.itemEffectCategory == (int)ITEM_EFFECT_CATEGORY.PlayerPiece)
			{
				// nItemCount is not a quantity here. It is the key into PlayerTBL, and an unknown
				// player gives an empty string, not null.
				pData = PlayerTBL.GetData((int)nItemCount);
				if (pData == null)
				{
					return string.Empty;
				}
				return StrUtils.Format(GetString(900090), PlayerDefineKindTBL.GetKindNameKor(pData.kind), Card.Utility.GetPlayerYearAndName(pData), 1);
			}

			// This needs both a false isNameMark and a zero count. Other ClubBuff cases fall
			// through to the filter switch.
			if (iTblData.itemEffectCategory == (int)ITEM_EFFECT_CATEGORY.ClubBuff && !isNameMark && nItemCount == 0)
			{
				cBuffData	= ClubBuffTBL.GetData(iTblData.itemEffectValue);
				if (cBuffData != null)
				{
					// Type 1 shows the raw buff value and type 2 shows it as money text. Any other
					// type, or a missing buff row, gives an empty string.
					switch (cBuffData.buffEffType)
					{
					case 1:
						return StrUtils.Format("{0}", cBuffData.buffValue);
					case 2:
						return StrUtils.Format("{0}", GetMoneyText(cBuffData.buffValue));
					}
				}
				return string.Empty;
			}

			itemType = (ITEM_FILTER)iTblData.itemFilter;
			switch (itemType)
			{
			// For currency, a count of zero or less shows the bare name, while a positive count is
			// prefixed with money text. Without the name mark, the money text is returned for any
			// count.
			case ITEM_FILTER.GameMoney:
			case ITEM_FILTER.Cash:
			case ITEM_FILTER.Mileage:
				if (isNameMark)
				{
					if (nItemCount <= 0)
					{
						szName = GetString(iTblData.itemName);
					}
					else
					{
						szName = StrUtils.Format("{0} {1}", GetMoneyText(nItemCount), GetString(iTblData.itemName));
					}
				}
				else
				{
					return GetMoneyText(nItemCount);
				}
				break;
			// This branch tests for exactly 0, so a negative count is still appended, for example
			// "Ball X -1".
			default:
				if (isNameMark)
				{
					if (nItemCount == 0)
					{
						szName = GetString(iTblData.itemName);
					}
					else
					{
						szName = StrUtils.Format("{0} X {1}", GetString(iTblData.itemName), nItemCount);
					}
				}
				else
				{
					szName = StrUtils.Format("{0}", nItemCount);
				}
				break;
			}
			return szName;
		}

		// 아이템 아이콘 이름 가져오기
		public static string	GetItemIconName(int nItemUID)
		{
			ItemTBLData 		iItemData	= GetItemData(nItemUID);
			if (iItemData == null)
			{
				return string.Empty;
			}
			return iItemData.itemIcon;
		}

		// 효과 카테고리에 의한 내가 가진 아이템 수량 가져오기
		public static int		GetMyItemCount(ITEM_EFFECT_CATEGORY category)
		{
			return itemMgr.GetItemCountByEffCategory((int)category);
		}

		// 효과 카테고리에 의한 내가 가진 아이템 리스트 가져오기
		public static List<ItemData> GetMyItemList(ITEM_EFFECT_CATEGORY category)
		{
			List<ItemData> elementList = null;
			// Whatever list the manager writes to the out parameter is returned as is, with no
			// null check here.
			itemMgr.GatherItemByEffCategory((int)category, out elementList);
			return elementList;
		}

		/// <summary>
		/// The item row's itemEffectValue is the key into EquipListTBL. An unknown item ID reaches
		/// the overload below as null, which then returns null.
		/// </summary>
		public static PlayerEquipData	GetEquipData(int itemID)
		{
			ItemTBLData iTblData = ItemTBL.GetData(itemID);
			return GetEquipData(iTblData);
		}

		public static PlayerEquipData GetEquipData(ItemTBLData itemData)
		{
			if (itemData != null)
			{
				return EquipListTBL.GetData(itemData.itemEffectValue);
			}
			return null;
		}


		/// <summary>
		/// Returns true only when both the item row and its equipment row exist. On false,
		/// pEquipData is null.
		/// </summary>
		public static bool GetEquipData(int itemUID, out PlayerEquipData pEquipData)
		{
			pEquipData = null;
			var iTblData = ItemTBL.GetData(itemUID);
			if (iTblData == null)
			{
				return false;
			}
			pEquipData = EquipListTBL.GetData(iTblData.itemEffectValue);
			if (pEquipData == null)
			{
				return false;
			}
			return true;
		}

		// 장비아이템 항목만 리스트로 리턴하기
		public static List<ItemData> GetEquipList(bool bPitcher)
		{
			List<ItemData> itemList = null;
			// This gathers equipment through the singleton ItemManager, not through itemMgr. It
			// keeps only items whose equipment row exists and fits the requested position.
			Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)ITEM_EFFECT_CATEGORY.EQUIPMENT, out itemList);
			List<ItemData> returnList = new List<ItemData>();
			foreach (var itemData in itemList)
			{
				var eTblData = EquipListTBL.GetData(itemData.nItemEffValue);
				if (eTblData == null)
				{
					continue;
				}
				// When bPitcher is true, rows not flagged isPitcher are skipped. When it is false,
				// rows not flagged isBatter are skipped. A row flagged for both passes either way.
				if (bPitcher ? !eTblData.isPitcher : !eTblData.isBatter)
				{
					continue;
				}
				returnList.Add(itemData);
			}
			return returnList;
		}

		// 아이템 등급별 이미지 이름 가져오기
        public static string GetEquipGradeIconName(int equipGrade)
        {
			// A missing grade row falls back to StrID.Black, while the ItemTBLData overload below
			// falls back to StrID.EmptyValue.
			string icon = StrID.Black;
			var gradeData = EquipGradeTBL.GetData(equipGrade);
			if (gradeData != null)
			{
				icon = gradeData.gradeIcon;
			}
			return icon;
		}

		public static string GetEquipGradeIconName(ItemTBLData itemData)
		{
			string gradeIcon = StrID.EmptyValue;
			if (itemData != null)
			{
				gradeIcon = itemData.equipGradeIamage;
			}
			return gradeIcon;
		}

		public static UIAtlas GetEquipAtlas()
		{
			// The atlas prefab is loaded on every call with no caching here. The result is null if
			// the asset or its UIAtlas component is absent.
			var obj = AssetLoader.LoadAsset<UnityEngine.GameObject>("Atlas", "InGameAtlas01");
			if (obj == null)
			{
				return null;
			}
			return obj.GetComponent<UIAtlas>();
		}

		public static UIAtlas GetCommonAtlas()
		{
			var obj = AssetLoader.LoadAsset<UnityEngine.GameObject>("Atlas", "CommonAtlas");
			if (obj == null)
			{
				return null;
			}
			return obj.GetComponent<UIAtlas>();
		}

		// 스킬등급 이미지 스프라이트 네임 가져오기
		public static string GetSkillGradeIcon(int skillGrade)
		{
			string icon = StrID.EmptyValue;
			var gradeData = SkillGradeTBL.GetData(skillGrade);
			if (gradeData != null)
			{
				icon = gradeData.gradeIcon;
			}
			return icon;
		}

		/// <summary>
		/// Returns a result code, and the first failing check wins. 0 is valid, 1 is null or empty,
		/// 2 is shorter than 2, 3 ends in a listed symbol, 4 has a non-Korean character, and 5 is
		/// longer than 7. For example, "가" gives 2, "ab" gives 4, and an eight-syllable Korean name
		/// gives 5.
		/// </summary>
		public static int OnCheckName(string szName)
		{
			if (szName != null)
			{
				if (szName.Length == 0)
				{
					return 1;
				}
				if (szName.Length < 2)
				{
					return 2;
				}
				if (Utility.IsCheckSpecialText(szName))
				{
					return 3;
				}
				if (!Utility.IsKorean(szName))
				{
					return 4;
				}
				if (szName.Length > 7)
				{
					return 5;
				}
				return 0;
			}
			return 1;
		}

		public static bool IsKorean(string _teamName)
		{
			bool result = true;
			int index = 0;
			// Stops at the first character that fails, and an empty string counts as Korean.
			// OnCheckName filters empty strings out before calling this.
			while (index < _teamName.Length && result)
			{
				char current = _teamName[index];
				if (!Utility.IsKoreanChar(current))
				{
					result = false;
				}
				index++;
			}
			return result;
		}

		public static bool IsKoreanChar(char ch)
		{
			// The first range is the precomposed syllables '가' to '힣'. The second accepts code
			// points 12593 to 12686 inclusive.
			if (ch >= '가' && ch <= '힣')
			{
				return true;
			}
			if (ch >= 12593 && ch <= 12686)
			{
				return true;
			}
			return false;
		}

		public static bool IsCheckSpecialText(string _idName)
		{
			// The $ anchor means only a final character from the set matches. A symbol earlier in
			// the name passes this check, though IsKorean then rejects it.
			return System.Text.RegularExpressions.Regex.IsMatch(_idName, "[`~!@#$%^&*|\\'\\\";:\\/?]$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}

		// 선수정보에서 문필 테이블만 가져오기 위한 메서드
		public static string GetPlayerString(int stringID)
		{
			// This uses the Name_Language setting rather than Language, and falls back to the ID
			// as text.
			string szText = AppString.GetPlayerString(stringID, (int)GameSetting.Name_Language);
			if (string.IsNullOrEmpty(szText))
			{
				return stringID.ToString();
			}
			return szText;
		}

		public	static string	GetString(int stringID)
		{
			return GetString(stringID, (int)GameSetting.Language);
		}

		public static string GetString(int stringID, int country)
		{
			// A missing or empty string returns the ID itself, for example "936459", so callers
			// never receive null from here.
			string szText = AppString.GetString(stringID, country);
			if (string.IsNullOrEmpty(szText))
			{
				return stringID.ToString();
			}
			return szText;
		}

		public static string GetStringFormat(int stringID, params object[] args)
		{
			// The looked-up text is the format pattern. If the ID is missing, the pattern is the
			// ID digits and the args are not placed.
			return StrUtils.Format(GetString(stringID), args);
		}

		// 팁과 로딩화면 문자열 가져오기
		public static string		GetRandomStringTip(int contryType = 0)						{ return StringTipTBL.GetRandomTip(contryType); }
		public static string		GetRandomLoadingImage()										{ return CommonLoadingImgTBL.GetRandomImage(); }

		// 탈퇴하기 공지사항
		public static string		GetWithdrawalComment()										{ return GetString(936331); }

		public static string GetWithdrawalText()
		{
			string str = string.Empty;

			// Each Append result is reassigned, because the accumulated text is kept only through
			// the returned value. The first two lines are colored, and blank lines separate the
			// remaining groups of strings.
			str = str.Append(new UIColor(149, 210, 255).ToString(GetString(936364)));
			str = str.Append(System.Environment.NewLine);
			str = str.Append(new UIColor(255, 0, 0).ToString(GetString(936365)));
			str = str.Append(System.Environment.NewLine);
			str = str.Append(System.Environment.NewLine);
			str = str.Append(GetString(936366));
			str = str.Append(System.Environment.NewLine);
			str = str.Append(GetString(936367));
			str = str.Append(System.Environment.NewLine);
			str = str.Append(System.Environment.NewLine);
			str = str.Append(GetString(936368));
			str = str.Append(System.Environment.NewLine);
			str = str.Append(GetString(936369));
			str = str.Append(System.Environment.NewLine);
			str = str.Append(GetString(936370));
			str = str.Append(System.Environment.NewLine);
			str = str.Append(GetString(936371));

			return str;
		}

		// Data 구분에 따른 명칭 가져오기
		public static string GetBroadCastMessage(byte btObtainType)
		{
			return CommonBroadCastTBL.GetMsgFormat(btObtainType);
		}

		/// <summary>
		/// An unmapped stat gives an empty string, while GetAddStatName below gives null for an
		/// unmapped value.
		/// </summary>
		public static string GetStatName(UnitEnum.PlayerStat statType)
		{
			switch (statType)
			{

			// pitcher
			case UnitEnum.PlayerStat.P_Power:		return GetString(900000);	// 파워
			case UnitEnum.PlayerStat.P_Control:		return GetString(900001);	// 제구
			case UnitEnum.PlayerStat.P_Movement:	return GetString(900002);	// 구위
			case UnitEnum.PlayerStat.P_Speed:		return GetString(900003);	// 구속
			case UnitEnum.PlayerStat.P_Stamina:		return GetString(900004);	// 체력
			case UnitEnum.PlayerStat.P_Spirits:		return GetString(900005);	// 정신력
			case UnitEnum.PlayerStat.P_Recovery:	return GetString(900006);	// 회복력

			// batter
			case UnitEnum.PlayerStat.B_RContact:	return GetString(900007);	// 우타력
			case UnitEnum.PlayerStat.B_LContact:	return GetString(900008);	// 좌타력
			case UnitEnum.PlayerStat.B_Power:		return GetString(900009);	// 파워
			case UnitEnum.PlayerStat.B_Eye:			return GetString(900010);	// 선구안
			case UnitEnum.PlayerStat.B_Speed:		return GetString(900011);	// 스피드
			case UnitEnum.PlayerStat.B_Defense:		return GetString(900012);	// 수비력
			case UnitEnum.PlayerStat.B_Throw:		return GetString(900013);	// 송구력
			}
			return string.Empty;
		}

		// 강화 단계만큼 상승된 스탯 이름 가져오기
		public static string GetAddStatName(PlayerAddStat statType)
		{
			// This uses the same string IDs as GetStatName, so a base stat and its enhancement
			// bonus show the same name.
			switch (statType)
			{
			case PlayerAddStat.P_Power:			return GetString(900000);	// 파워
			case PlayerAddStat.P_Control:		return GetString(900001);	// 제구
			case PlayerAddStat.P_Movement:		return GetString(900002);	// 구위
			case PlayerAddStat.P_Speed:			return GetString(900003);	// 구속
			case PlayerAddStat.P_Stamina:		return GetString(900004);	// 체력
			case PlayerAddStat.P_Spirits:		return GetString(900005);	// 정신력
			case PlayerAddStat.P_Recovery:		return GetString(900006);	// 회복력
			case PlayerAddStat.B_LContact:		return GetString(900008);	// 좌타력
			case PlayerAddStat.B_RContact:		return GetString(900007);	// 우타력
			case PlayerAddStat.B_Power:			return GetString(900009);	// 파워
			case PlayerAddStat.B_Speed:			return GetString(900011);	// 스피드
			case PlayerAddStat.B_Defense:		return GetString(900012);	// 수비력
			case PlayerAddStat.B_Eye:			return GetString(900010);	// 선구안
			case PlayerAddStat.B_Throw:			return GetString(900013);	// 송구력
			}
			return null;
		}

	}
}
