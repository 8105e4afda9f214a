namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// The piece got most recently (the higher unique ID) comes first.
		/// </summary>
		public static int CompareEquipmentLatest(ItemData left, ItemData right)
		{
			return right.nUniqueID.CompareTo(left.nUniqueID);
		}

		/// <summary>
		/// The piece of the higher grade comes first; equal grades keep the latest first.
		/// </summary>
		public static int CompareEquipmentHigh(ItemData left, ItemData right)
		{
			int result = GetEquipmentGrade(right).CompareTo(GetEquipmentGrade(left));
			return result != 0 ? result : CompareEquipmentLatest(left, right);
		}

		static int GetEquipmentGrade(ItemData item)
		{
			ItemTBLData itemData = ItemTBL.GetData(item.nItemID);
			if (itemData == null || itemData.itemEffectValue <= 0)
				return 0;
			PlayerEquipData equipData = EquipListTBL.GetData(itemData.itemEffectValue);
			return equipData == null ? 0 : equipData.grade;
		}

		/// <summary>
		/// The card got most recently (the higher unique ID) comes first.
		/// </summary>
		public static int ComparePlayerLatest(PlayerBase left, PlayerBase right)
		{
			return right.uniqueID.CompareTo(left.uniqueID);
		}

		/// <summary>
		/// The higher overall comes first; equal overalls keep the latest first.
		/// </summary>
		public static int ComparePlayerHighOverall(PlayerBase left, PlayerBase right)
		{
			int result = right.overall.CompareTo(left.overall);
			return result != 0 ? result : ComparePlayerLatest(left, right);
		}
	}
}
