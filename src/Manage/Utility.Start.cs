using System;

namespace Manage
{
	public static partial class Utility
	{
		#region Player order
		/// <summary>
		/// Overall is descending: a higher overall returns -1 and sorts first.
		/// </summary>
		public static int CompareByOverRall(PlayerBase left, PlayerBase right)
		{
			return right.overall.CompareTo(left.overall);
		}

		public static int CompareByEnchant(PlayerBase left, PlayerBase right)
		{
			return left.playerEnchant.CompareTo(right.playerEnchant);
		}

		public static int CompareByName(PlayerBase left, PlayerBase right)
		{
			return string.Compare(left.name, right.name);
		}

		public static int DesCompareByName(PlayerBase left, PlayerBase right)
		{
			return string.Compare(right.name, left.name);
		}

		public static int CompareByTeam(PlayerBase left, PlayerBase right)
		{
			return left.teamNo.CompareTo(right.teamNo);
		}

		public static int CompareByPosition(PlayerBase left, PlayerBase right)
		{
			return left.mainPosition.CompareTo(right.mainPosition);
		}

		public static int CompareByPlayerID(PlayerBase left, PlayerBase right)
		{
			return left.playerID.CompareTo(right.playerID);
		}

		public static int CompareByUniqueID(PlayerBase left, PlayerBase right)
		{
			return left.uniqueID.CompareTo(right.uniqueID);
		}
		#endregion

		#region Shop
		/// <summary>
		/// The sale options of an option card pack (the item's effect value names its row); false
		/// for any other item.
		/// </summary>
		public static bool GetShopPackageOptionData(int itemUID, out RulePlayerOptionData optionData)
		{
			optionData = null;

			ItemTBLData baseData = ItemTBL.GetData(itemUID);
			if (baseData == null || baseData.effectCategory != ITEM_EFFECT_CATEGORY.OptionCardPack)
				return false;

			optionData = RulePlayerOptionTBL.GetData(baseData.itemEffectValue);
			return optionData != null;
		}
		#endregion

		#region Text
		/// <summary>
		/// The text without its blanks, so names match however they are spaced.
		/// </summary>
		public static string ReplaceBlank(string text)
		{
			return string.IsNullOrEmpty(text) ? string.Empty : text.Replace(" ", string.Empty);
		}

		public static int CompareString(string left, string right)
		{
			return string.Compare(left, right);
		}
		#endregion
	}
}
