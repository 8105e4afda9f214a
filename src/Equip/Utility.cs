using System.Collections.Generic;
using UnityEngine;
using TeamManage.Equip;

namespace Equip
{
	/// <summary>
	/// Helpers of the equipment screens: the type filter and its names, exchange points, grades,
	/// transcend steps and the cost of restoring experience.
	/// </summary>
	public static class Utility
	{
		public static bool IsFilter(EquipUpgrade.SetInfo setInfo, EquipBase equip)
		{
			return IsFilter(setInfo.equipFilterType, equip);
		}

		public static bool IsFilter(PlayerEquipManage.SetInfo setInfo, EquipBase equip)
		{
			return IsFilter(setInfo.equipFilterType, equip);
		}

		/// <summary>
		/// All passes every piece with equip data; Pitcher and Batter pass their side; any other
		/// type passes only its own kind of piece.
		/// </summary>
		public static bool IsFilter(EquipFilterType filterType, EquipBase equip)
		{
			if (equip == null || !equip.isEQData)
				return false;

			switch (filterType)
			{
				case EquipFilterType.All:
					return true;
				case EquipFilterType.Pitcher:
					return equip.isPitcher;
				case EquipFilterType.Batter:
					return equip.isBatter;
			}
			return GetFilterTypeByEquipType(equip.enum_EquipType) == filterType;
		}

		public static EquipFilterType GetFilterTypeByEquipType(EquipType type)
		{
			switch (type)
			{
				case EquipType.Bat: return EquipFilterType.Bat;
				case EquipType.BatterGlove: return EquipFilterType.BatterGlove;
				case EquipType.ElbowGuard:
				case EquipType.AnkleGuard:
				case EquipType.BatterGuard: return EquipFilterType.BatterGuard;
				case EquipType.BatterGoggles: return EquipFilterType.BatterGoggles;
				case EquipType.BatterDefGlove: return EquipFilterType.BatterDefGlove;
				case EquipType.BatterSpikes: return EquipFilterType.BatterSpikes;
				case EquipType.PitcherGoggles: return EquipFilterType.PitcherGoggles;
				case EquipType.PitcherGlove: return EquipFilterType.PitcherGlove;
				case EquipType.PitcherSpikes: return EquipFilterType.PitcherSpikes;
				case EquipType.PitcherNecklace: return EquipFilterType.PitcherNecklace;
				case EquipType.PitcherRosinbag: return EquipFilterType.PitcherRosinbag;
				case EquipType.PitcherBubblegum: return EquipFilterType.PitcherBubblegum;
			}
			return EquipFilterType.All;
		}

		public static string GetCurFilterName(EquipUpgrade.SetInfo setInfo)
		{
			return GetFilterName(setInfo.equipFilterType);
		}

		public static string GetCurFilterName(PlayerEquipManage.SetInfo setInfo)
		{
			return GetFilterName(setInfo.equipFilterType);
		}

		public static string GetCurSortName(EquipUpgrade.SetInfo setInfo)
		{
			return GetSortName(setInfo.equipSortType);
		}

		public static string GetCurSortName(PlayerEquipManage.SetInfo setInfo)
		{
			return GetSortName(setInfo.equipSortType);
		}

		/// <summary>
		/// The same names as the filter box's items.
		/// </summary>
		static string GetFilterName(EquipFilterType type)
		{
			switch (type)
			{
				case EquipFilterType.All: return Manage.Utility.GetString(0xe2d05);
				case EquipFilterType.Pitcher: return Manage.Utility.GetString(0xe2d06);
				case EquipFilterType.Batter: return Manage.Utility.GetString(0xe2d07);
				case EquipFilterType.PitcherGoggles: return Manage.Utility.GetString(0xe2d40);
				case EquipFilterType.PitcherBubblegum: return Manage.Utility.GetString(0xe2d41);
				case EquipFilterType.PitcherNecklace: return Manage.Utility.GetString(0xe2d42);
				case EquipFilterType.PitcherGlove: return Manage.Utility.GetString(0xe2d43);
				case EquipFilterType.PitcherRosinbag: return Manage.Utility.GetString(0xe2d44);
				case EquipFilterType.PitcherSpikes: return Manage.Utility.GetString(0xe2d45);
				case EquipFilterType.BatterGoggles: return Manage.Utility.GetString(0xe2d46);
				case EquipFilterType.Bat: return Manage.Utility.GetString(0xe2d47);
				case EquipFilterType.BatterGlove: return Manage.Utility.GetString(0xe2d48);
				case EquipFilterType.BatterDefGlove: return Manage.Utility.GetString(0xe2d49);
				case EquipFilterType.BatterGuard: return Manage.Utility.GetString(0xe2d4a);
				case EquipFilterType.BatterSpikes: return Manage.Utility.GetString(0xe2d4b);
			}
			return string.Empty;
		}

		/// <summary>
		/// The same names as the sort box's items.
		/// </summary>
		static string GetSortName(EquipSortType type)
		{
			switch (type)
			{
				case EquipSortType.High: return Manage.Utility.GetString(0xe2d03);
				case EquipSortType.Low: return Manage.Utility.GetString(0xe2d04);
				case EquipSortType.Latest: return Manage.Utility.GetString(0xe2d02);
			}
			return string.Empty;
		}

		/// <summary>
		/// Exchange points of the picked pieces: each piece gives the points of its grade.
		/// </summary>
		public static int GetEquipExchangePointByList(EquipUpgrade.SetInfo setInfo)
		{
			int point = 0;
			if (setInfo == null)
				return point;

			foreach (EquipBase equip in setInfo.selItemDatas)
			{
				EquipExchangePointData data = EquipExchangePointTBL.GetData(equip.grade);
				if (data != null)
					point += data.point;
			}
			return point;
		}

		/// <summary>
		/// True when the slot's points with the picked pieces (and the running event's rate)
		/// already reach what the slot needs, so no more pieces are wanted.
		/// </summary>
		public static bool IsExchangePointMax(int kind, int index, EquipUpgrade.SetInfo setInfo)
		{
			EquipManager equipMgr = Singleton<EquipManager>.Inst;
			EquipExchangeData slot = null;
			if (kind == 2)
			{
				slot = equipMgr.GetEventData();
			}
			else
			{
				slot = equipMgr.exchangeDatas.Find(data => data.exchangeKind == kind && data.exchangeIndex == index);
			}
			if (slot == null)
				return false;

			int addPoint = GetEquipExchangePointByList(setInfo);
			if (equipMgr.equipEventInfo != null && equipMgr.equipEventInfo.isEvent)
				addPoint = (int)((float)addPoint * equipMgr.equipEventInfo.eventAmount / 100f);

			return slot.needPoint <= slot.currPoint + addPoint;
		}

		/// <summary>
		/// The picked piece of the highest grade (the first of equal ones).
		/// </summary>
		public static EquipBase GetBestEquipBaseBySetInfo(EquipUpgrade.SetInfo setInfo)
		{
			EquipBase best = null;
			if (setInfo == null)
				return best;

			foreach (EquipBase equip in setInfo.selItemDatas)
			{
				if (best == null || best.grade < equip.grade)
					best = equip;
			}
			return best;
		}

		public static void SetEquipGrade(UISprite sprite, string gradeIcon, bool makePixelPerfect)
		{
			UIUtil.SetSprite(sprite, gradeIcon, makePixelPerfect);
		}

		public static string GetEquipGradeName(int grade)
		{
			EquipGradeData data = EquipGradeTBL.GetData(grade);
			return data == null ? "-" : data.gradeName;
		}

		/// <summary>
		/// A piece can transcend when its grade has a next step and a piece of that type exists at
		/// the next grade.
		/// </summary>
		public static bool IsPossibleTranscend(int grade, int equipType)
		{
			EquipGradeData data = EquipGradeTBL.GetData(grade);
			if (data == null || data.gradeEquipNext == 0)
				return false;

			return EquipPartsGradeTBL.GetData(data.gradeEquipNext, equipType) != null;
		}

		/// <summary>
		/// The piece of the same type and stat at the next grade; the same ID when there is none.
		/// </summary>
		public static int GetUpgradeNextEquipID(int equipID)
		{
			PlayerEquipData data = EquipListTBL.GetData(equipID);
			if (data == null)
				return equipID;

			EquipGradeData gradeData = EquipGradeTBL.GetData(data.grade);
			if (gradeData == null || gradeData.gradeEquipNext == 0)
				return equipID;

			int statType = (data.addStat != null && 0 < data.addStat.Length) ? (int)data.addStat[0].statType : 0;
			List<PlayerEquipData> nextList = EquipListTBL.GetDataList(data.equipType, gradeData.gradeEquipNext, statType);
			return 0 < nextList.Count ? nextList[0].uniqueID : equipID;
		}

		/// <summary>
		/// The goods (item ID) and amount that restoring a piece's experience costs at its grade;
		/// 0 and -1 when the grade has no cost row.
		/// </summary>
		public static void GetUpgradeRestoreCostInfo(int grade, int equipType, out int costItemID, out long costItemCount)
		{
			EquipGradeRelieveData data = EquipGradeRelieveTBL.GetData(grade);
			if (data == null)
			{
				costItemID = 0;
				costItemCount = -1;
				return;
			}

			costItemID = data.gradeRelieveCostType;
			costItemCount = data.gradeRelieveCostValue;
		}
	}
}
