using System.Collections.Generic;
using TeamManage.Equip;

namespace EquipUpgrade
{
	/// <summary>
	/// Sort, filter and picked pieces of an equipment upgrade list (enchant, combine, exchange).
	/// Clicking a picked piece again unpicks it; a combine takes up to COMBINE_MAX pieces, an
	/// exchange up to EXCHANGE_MAX.
	/// </summary>
	public class SetInfo
	{
		public const int COMBINE_MAX = 3;
		public const int EXCHANGE_MAX = 10;

		public EquipSortType equipSortType { get; private set; }

		public EquipFilterType equipFilterType { get; private set; }

		public List<EquipBase> selItemDatas { get; private set; }

		public bool isCombine { get; private set; }

		public SetInfo(bool isCombine = false)
		{
			this.isCombine = isCombine;
			equipSortType = EquipSortType.Default;
			equipFilterType = EquipFilterType.All;
			selItemDatas = new List<EquipBase>();
		}

		public int selItemCount
		{
			get { return selItemDatas.Count; }
		}

		public bool isSelItems
		{
			get { return 0 < selItemDatas.Count; }
		}

		public int maxSelectCount
		{
			get { return isCombine ? COMBINE_MAX : EXCHANGE_MAX; }
		}

		public bool isSelExchangeMax
		{
			get { return maxSelectCount <= selItemDatas.Count; }
		}

		public void SetEquipSortType(EquipSortType type)
		{
			equipSortType = type;
		}

		public void SetEquipFilterType(EquipFilterType type)
		{
			equipFilterType = type;
		}

		/// <summary>
		/// True when that piece is picked.
		/// </summary>
		public bool IsEqurls(EquipBase equip)
		{
			if (equip == null)
				return false;

			foreach (EquipBase sel in selItemDatas)
			{
				if (sel.uniqueID == equip.uniqueID)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Picks the piece, or unpicks it when it is already picked.
		/// </summary>
		public void SetSelectEquip(EquipBase equip)
		{
			if (equip == null)
				return;

			int index = selItemDatas.FindIndex(sel => sel.uniqueID == equip.uniqueID);
			if (0 <= index)
				selItemDatas.RemoveAt(index);
			else if (selItemDatas.Count < maxSelectCount)
				selItemDatas.Add(equip);
		}

		public void ResetSelectEquip()
		{
			selItemDatas.Clear();
		}
	}
}
