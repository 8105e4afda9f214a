using System.Collections.Generic;
using UnityEngine;

namespace Manage
{
	public static partial class Utility
	{
		#region Shop
		/// <summary>
		/// A team-check pack delivers the item of the user's team (RuleTeamCheckTBL); any other
		/// goods item, or a pack with no row for the team, is itself.
		/// </summary>
		public static int ExchangeTeamCheckGoodsItemUID(int itemUID)
		{
			ItemTBLData itemData = ItemTBL.GetData(itemUID);
			if (itemData == null || itemData.effectCategory != ITEM_EFFECT_CATEGORY.TeamCheckPack)
				return itemUID;

			RuleTeamCheckData teamCheckData = RuleTeamCheckTBL.GetData(itemData.itemEffectValue, (byte)Singleton<UserBase>.Inst.TeamNo);
			return teamCheckData != null ? teamCheckData.itemUID : itemUID;
		}

		/// <summary>
		/// The pop-up image of a special product, when the table has one for its item.
		/// </summary>
		public static bool HasPopupImageBySpecialProduct(int itemUID, out PopupImageData data)
		{
			return PopupImageTBL.GetData(itemUID, out data);
		}

		/// <summary>
		/// The filters of an option type, in table order.
		/// </summary>
		public static bool GetShopPackageOptionList(byte optionType, out RulePlayerOptionListData listData)
		{
			listData = RulePlayerOptionListTBL.GetData(optionType);
			return listData != null;
		}

		/// <summary>
		/// The choices of one filter of an option type, in table order.
		/// </summary>
		public static bool GetShopPackageOptionListByFilter(byte optionType, int filterType, out List<RulePlayerOptionListData.OptionFilterInfo> filterList)
		{
			filterList = null;

			RulePlayerOptionListData listData;
			if (!GetShopPackageOptionList(optionType, out listData))
				return false;

			filterList = listData.filterInfoList.FindAll(info => info.filterType == filterType);
			return filterList.Count > 0;
		}

		/// <summary>
		/// The sale percent of each filter of an option pack: league, division, position, overall.
		/// All 0 when the item is no option pack.
		/// </summary>
		public static byte[] GetShopPackageOptionSalePer(int itemUID)
		{
			RulePlayerOptionData optionData;
			if (!GetShopPackageOptionData(itemUID, out optionData))
				return new byte[4];

			return new byte[] { optionData.leagueSale, optionData.divisionSale, optionData.positionSale, optionData.overallSale };
		}

		/// <summary>
		/// The choice of a filter by its option index; null when there is none (index 0 is the
		/// choice of no option).
		/// </summary>
		static RulePlayerOptionListData.OptionFilterInfo GetShopPackageOptionInfo(byte optionType, int filterType, int optionIndex)
		{
			RulePlayerOptionListData listData;
			if (!GetShopPackageOptionList(optionType, out listData))
				return null;

			return listData.filterInfoList.Find(info => info.filterType == filterType && info.optionIndex == optionIndex);
		}

		/// <summary>
		/// What one choice adds to the price of one pack; 0 for no choice.
		/// </summary>
		public static long GetShopPackageOptionCost(byte optionType, int filterType, int optionIndex)
		{
			RulePlayerOptionListData.OptionFilterInfo info = GetShopPackageOptionInfo(optionType, filterType, optionIndex);
			return info != null ? info.optionCost : 0L;
		}

		/// <summary>
		/// The original price of one choice, before any sale; 0 for no choice.
		/// </summary>
		public static long GetShopPackageOptionRealCost(byte optionType, int filterType, int optionIndex)
		{
			RulePlayerOptionListData.OptionFilterInfo info = GetShopPackageOptionInfo(optionType, filterType, optionIndex);
			return info != null ? info.optionRealCost : 0L;
		}

		/// <summary>
		/// The original price of a choice only while it is on sale (it differs from the price),
		/// else 0: the price to strike through.
		/// </summary>
		public static long GetRealCostByIsSale(byte optionType, int filterType, int optionIndex)
		{
			RulePlayerOptionListData.OptionFilterInfo info = GetShopPackageOptionInfo(optionType, filterType, optionIndex);
			if (info == null || info.optionRealCost == info.optionCost)
				return 0L;
			return info.optionRealCost;
		}

		/// <summary>
		/// The text of a choice: the overall range for the overall filter, else its string.
		/// </summary>
		public static string GetShopPackageOptionText(byte optionType, int filterType, int optionIndex)
		{
			RulePlayerOptionListData.OptionFilterInfo info = GetShopPackageOptionInfo(optionType, filterType, optionIndex);
			if (info == null)
				return string.Empty;

			if ((ShopOptionFilterType)filterType == ShopOptionFilterType.Overall)
				return GetStringFormat(936447, info.optionValue1, info.optionValue2);

			return GetString(info.optionStringID);
		}
		#endregion

		#region Material
		/// <summary>
		/// Shows what a drawn card is a material for: the legend player it makes (MaterialPointGroup)
		/// and the team ability it serves (MaterialReqGroup); each group only when it applies.
		/// </summary>
		public static void ApplyMaterialLabel(GameObject go, int playerID)
		{
			GameObject objPoint = GameObjectUtil.FindChildByName(go, "MaterialPointGroup");
			GameObject objReq = GameObjectUtil.FindChildByName(go, "MaterialReqGroup");

			LegendPlayerTBLData legendData = LegendPlayerListTBL.GetDataByPlayerMaterial(playerID);
			TeamAbilityData teamData = TeamAbilityTBL.GetDataByPlayerMaterial(playerID);

			UIUtil.SetActive(objPoint, legendData != null);
			UIUtil.SetActive(objReq, teamData != null);

			if (legendData != null && objPoint != null)
			{
				UIUtil.SetLabel(objPoint, "PointValue", GetPlayerYearNameText(legendData.playerID));
				UISprite sprPointImg = GameObjectUtil.FindChildComponentByName<UISprite>(objPoint.transform, "Img_Icon");
				if (sprPointImg != null)
					sprPointImg.atlas = Card.Utility.GetPlayerCardIconAtlas();
			}

			if (teamData != null && objReq != null)
			{
				UIUtil.SetLabel(objReq, "PointValue", GetString(teamData.name));
				UISprite sprReqImg = GameObjectUtil.FindChildComponentByName<UISprite>(objReq.transform, "Img_Icon");
				if (sprReqImg != null)
				{
					sprReqImg.atlas = AppAtlas.Utility.GetUIAtlas("DynAtlas_Unify1");
					UIUtil.SetSprite(sprReqImg, teamData.icon, true);
				}
			}
		}
		#endregion

		#region Player order
		/// <summary>
		/// The cheaper card comes first.
		/// </summary>
		public static int CompareByPrice(PlayerBase left, PlayerBase right)
		{
			return left.price.CompareTo(right.price);
		}

		/// <summary>
		/// Roster rank is 4 for a card in roster 1, otherwise 2 in roster 2, otherwise 0; ascending,
		/// so cards in no roster come first.
		/// </summary>
		public static int CompareByRoster(PlayerBase left, PlayerBase right)
		{
			int a = left.IsIncludeToRoster(1) ? 4 : (left.IsIncludeToRoster(2) ? 2 : 0);
			int b = right.IsIncludeToRoster(1) ? 4 : (right.IsIncludeToRoster(2) ? 2 : 0);
			return a.CompareTo(b);
		}

		/// <summary>
		/// Overall downward: the higher overall comes first.
		/// </summary>
		public static int CompareByOverRall_Down(PlayerBase left, PlayerBase right)
		{
			return right.overall.CompareTo(left.overall);
		}
		#endregion
	}
}
