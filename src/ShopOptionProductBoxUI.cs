/*
 * A shop popup that shows one option package, lets the player pick a quantity and filter options,
 * and displays the resulting price. Open activates the box and calls Apply, which resets the
 * selection fields on the given GoodsData and then fills three nested panels: card info, option
 * lists and final cost. A click on any option list item goes through OptionSettingUI.OnClickOption
 * to OnClick_SelectOption. That handler writes the choice back into the shared GoodsData and
 * recomputes the option name label and the cost. Buying hands that same GoodsData, with the
 * player's selections, to onClickBuy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopOptionProductBoxUI : UIBase
{
	public delegate void dgOnClickEventElement(GoodsData shopData);

	/// <summary>
	/// Receives the GoodsData only when the purchase-limit check passes; with no handler set, a buy
	/// click only plays its sound.
	/// </summary>
	public dgOnClickEventElement onClickBuy;

	[SerializeField]
	private Unit.StringUIs stringUIs;

	[SerializeField]
	private ShopOptionProductBoxUI.CardPackageInfoUI uiCardPackInfo;

	[SerializeField]
	private ShopOptionProductBoxUI.OptionSettingUI uiOptionSetInfo;

	[SerializeField]
	private ShopOptionProductBoxUI.FinalCostInfoUI uiFinalCostInfo;

	[SerializeField]
	private UILabel label_OptionItemName;

	[SerializeField]
	private UILabel label_Quetion;

	/// <summary>
	/// Shared with the panels: selSlotIndex and selOption on this object are written here and read
	/// by FinalCostInfoUI, so the caller's instance carries the player's choices.
	/// </summary>
	private GoodsData m_goodsData;

	[Serializable]
	public class CardPackageInfoUI
	{
		public Unit.ItemUnitUI itemUI;

		public UILabel label_ItemName;

		public UILabel label_Desc;

		public GameObject go_BonusInfo;

		public UILabel label_BonusCondition;

		public UILabel label_BonusItemName;

		public void Apply(GoodsData goods, ItemTBLData itemData)
		{
			this.Apply_Item(goods, itemData);
			this.SetBonusInfo(goods);
		}

		private void Apply_Item(GoodsData goods, ItemTBLData itemData)
		{
			// The item name is looked up with a count of 0, and the icon below also uses a count
			// of 0, so no quantity appears on this panel.
			UIUtil.SetLabel(this.label_ItemName, Manage.Utility.GetItemName(itemData.uID, 0L, true), null);
			UIUtil.SetLabel(this.label_Desc, itemData.itemDesc, null);
			if(this.itemUI != null)
			{
				this.itemUI.SetToolTip(null, false);
				this.itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), false);
				this.itemUI.Apply(new ItemUnit(goods.itemUID, 0L), false);
			}
		}

		private void SetBonusInfo(GoodsData goods)
		{
			int slotIndex = 0;
			GoodsSlotData goodsSlotData = null;
			// Finds the first non-null slot with a bonus item. slotIndex equals Count when none is
			// found, including when slotData is empty, and the bonus block is then hidden.
			while(slotIndex < goods.slotData.Count)
			{
				goodsSlotData = goods.slotData[slotIndex];
				if(goodsSlotData != null)
				{
					if(goodsSlotData.bonusItemUID > 0)
					{
						break;
					}
				}
				slotIndex++;
			}
			if(slotIndex < goods.slotData.Count)
			{
				UIUtil.SetActive(this.go_BonusInfo, true);
				// The condition text is formatted from the matching slot's saleCount, and the
				// bonus item name includes that slot's bonusCount.
				string bonusCondition = Manage.Utility.GetStringFormat(936432, new object[]
				{
					goodsSlotData.saleCount
				});
				UIUtil.SetLabel(this.label_BonusCondition, bonusCondition, null);
				string bonusItemName = Manage.Utility.GetItemName(goodsSlotData.bonusItemUID, (long)goodsSlotData.bonusCount, true);
				UIUtil.SetLabel(this.label_BonusItemName, bonusItemName, null);
			}
			else
			{
				UIUtil.SetActive(this.go_BonusInfo, false);
			}
		}
	}

	[Serializable]
	public class OptionSettingUI
	{
		/// <summary>
		/// Invoked after every list item in both grids has been refreshed; the outer box sets it to
		/// OnClick_SelectOption in Init.
		/// </summary>
		public Action<int, int> onSelectOption;

		public UIGrid uiGrid_Top;

		public UIGrid uiGrid_Bottom;

		public UIBase prefab_ListItem;

		private GameObjectPool pool_ListItem;

		/// <summary>
		/// Sale counts in slot order, so a quantity index from a filter-0 click selects a count;
		/// ApplyItem reads entry 0, so at least one slot is needed.
		/// </summary>
		private List<int> lstSaleCount;

		/// <summary>
		/// Index of the chosen quantity row; Apply resets it to 0 and only filter-0 clicks change
		/// it.
		/// </summary>
		private int selectCountIndex;

		/// <summary>
		/// The pool is built only on the first call and reused afterwards, while lstSaleCount is
		/// replaced on every call; both must exist before Apply runs.
		/// </summary>
		public void Init(GameObject go)
		{
			if(this.pool_ListItem == null)
			{
				this.pool_ListItem = GameObjectPool.MakeComponent(go, UIManager.LoadOBJ(new UIResc(this.prefab_ListItem)), GameObjectPool.PoolType.Persistance, 1);
			}
			this.lstSaleCount = new List<int>();
		}

		public void Apply(GoodsData goods)
		{
			this.ClearListItem();
			this.selectCountIndex = 0;
			int slotIndex = 0;
			while(slotIndex < goods.slotData.Count)
			{
				this.lstSaleCount.Add(goods.slotData[slotIndex].saleCount);
				slotIndex++;
			}
			// Without option data or an option list, Apply returns after recording sale counts,
			// leaving both grids empty and not repositioned.
			RulePlayerOptionData rulePlayerOptionData = null;
			if(!Manage.Utility.GetShopPackageOptionData(goods.itemUID, out rulePlayerOptionData))
			{
				return;
			}
			RulePlayerOptionListData rulePlayerOptionListData = null;
			if(!Manage.Utility.GetShopPackageOptionList(rulePlayerOptionData.optionType, out rulePlayerOptionListData))
			{
				return;
			}
			// The sale bytes are handed unexamined to every list item created below.
			byte[] shopPackageOptionSalePer = Manage.Utility.GetShopPackageOptionSalePer(goods.itemUID);
			int lastFilterType = 0;
			// Consecutive entries with the same filterType add only one list item, so entries of
			// one type must be adjacent. lastFilterType starts at 0, so filterType 0 entries are
			// skipped; the quantity row is added separately below with the slot data.
			foreach(RulePlayerOptionListData.OptionFilterInfo current in rulePlayerOptionListData.filterInfoList)
			{
				if(lastFilterType == current.filterType)
				{
					continue;
				}
				lastFilterType = current.filterType;
				UIGrid grid = null;
				ShopOptionFilterType shopOptionFilterType = (ShopOptionFilterType)current.filterType;
				// Position rows go to the top grid when Config.isCPBL is set and to the bottom
				// grid otherwise; League, Division and Overall rows always go to the top grid.
				if(shopOptionFilterType == ShopOptionFilterType.Position)
				{
					if(Config.isCPBL)
					{
						grid = this.uiGrid_Top;
					}
					else
					{
						grid = this.uiGrid_Bottom;
					}
				}
				else
				{
					if(shopOptionFilterType == ShopOptionFilterType.League || shopOptionFilterType == ShopOptionFilterType.Division || shopOptionFilterType == ShopOptionFilterType.Overall)
					{
						grid = this.uiGrid_Top;
					}
				}
				this.ApplyItem(grid, rulePlayerOptionData.optionType, goods.buyMethod, current.filterType, shopPackageOptionSalePer, null);
			}
			// The quantity row uses filterType 0 and is the only row given slotData; it is always
			// added last, to the bottom grid.
			this.ApplyItem(this.uiGrid_Bottom, rulePlayerOptionData.optionType, goods.buyMethod, 0, shopPackageOptionSalePer, goods.slotData);
			this.uiGrid_Top.Reposition();
			this.uiGrid_Bottom.Reposition();
		}

		private void ApplyItem(UIGrid grid, byte optionType, GoodsBuyMethod buyMethod, int filterType, byte[] saleInfo, List<GoodsSlotData> slotData)
		{
			// When the pool yields no object, no row is added and no callback is wired.
			GameObject gameObject = this.pool_ListItem.AddChild(grid.gameObject);
			if(gameObject == null)
			{
				return;
			}
			SelectOptionProductItemUI selectOptionProductItemUI = gameObject.GetComponent<SelectOptionProductItemUI>();
			if(selectOptionProductItemUI != null)
			{
				selectOptionProductItemUI.Apply(optionType, filterType, buyMethod, saleInfo, slotData, this.lstSaleCount[0]);
				selectOptionProductItemUI.onSelectOption = new Action<int, int>(this.OnClickOption);
			}
		}

		/// <summary>
		/// Each grid is repositioned only when the pool reports that it removed children from it.
		/// </summary>
		private void ClearListItem()
		{
			if(this.pool_ListItem.Remove(this.uiGrid_Top.gameObject))
			{
				this.uiGrid_Top.Reposition();
			}
			if(this.pool_ListItem.Remove(this.uiGrid_Bottom.gameObject))
			{
				this.uiGrid_Bottom.Reposition();
			}
		}

		/// <summary>
		/// Refreshes every item in both grids with the clicked filter and the current sale count.
		/// For example, with sale counts [1, 5, 10], a filter-0 click at index 2 refreshes all
		/// items with 10, and a later filter-3 click still passes 10.
		/// </summary>
		private void OnClickOption(int filter, int index)
		{
			int topIndex = 0;
			while(topIndex < this.uiGrid_Top.transform.childCount)
			{
				SelectOptionProductItemUI topItem = this.uiGrid_Top.GetChild(topIndex).GetComponent<SelectOptionProductItemUI>();
				if(topItem != null)
				{
					if(filter == 0)
					{
						this.selectCountIndex = index;
					}
					topItem.Refresh(filter, this.lstSaleCount[this.selectCountIndex]);
				}
				topIndex++;
			}
			int bottomIndex = 0;
			while(bottomIndex < this.uiGrid_Bottom.transform.childCount)
			{
				SelectOptionProductItemUI bottomItem = this.uiGrid_Bottom.GetChild(bottomIndex).GetComponent<SelectOptionProductItemUI>();
				if(bottomItem != null)
				{
					if(filter == 0)
					{
						this.selectCountIndex = index;
					}
					bottomItem.Refresh(filter, this.lstSaleCount[this.selectCountIndex]);
				}
				bottomIndex++;
			}
			if(this.onSelectOption != null)
			{
				this.onSelectOption(filter, index);
			}
		}
	}

	[Serializable]
	public class FinalCostInfoUI
	{
		public UILabel label_FinalCost;

		public UILabel label_RealCost;

		public UISprite sprite_CostIcon;

		private GoodsData goodsData;

		private byte optionType;

		private int selectCount;

		/// <summary>
		/// A null argument leaves the labels unchanged. The slot cost must be computed first
		/// because it sets selectCount, which the option cost multiplies by.
		/// </summary>
		public void Apply(GoodsData data)
		{
			if(data == null)
			{
				return;
			}
			this.goodsData = data;
			this.optionType = this.GetPackageOptionType(data.itemUID);
			long saleCost = 0L;
			long realCost = 0L;
			this.CulcSelectedGoodsSlotCost(ref saleCost, ref realCost);
			this.CulcSelectedOptionCost(ref saleCost, ref realCost);
			this.SetFinalCost(saleCost, realCost);
		}

		private byte GetPackageOptionType(int itemUID)
		{
			RulePlayerOptionData result = null;
			if(!Manage.Utility.GetShopPackageOptionData(itemUID, out result))
			{
				return 0;
			}
			return result.optionType;
		}

		/// <summary>
		/// salePrice is taken as the slot total while realPrice is per unit. Example: salePrice
		/// 900, realPrice 100, saleCount 10 gives saleCost 900 and realCost 1000.
		/// </summary>
		private void CulcSelectedGoodsSlotCost(ref long saleCost, ref long realCost)
		{
			GoodsSlotData goodsSlotData = this.goodsData.slotData[this.goodsData.selSlotIndex];
			this.selectCount = goodsSlotData.saleCount;
			saleCost = goodsSlotData.salePrice;
			realCost = goodsSlotData.realPrice * (long)this.selectCount;
		}

		/// <summary>
		/// Option costs are summed over every selOption entry using a 1-based filter index. When
		/// the slot has no real price but the options do, realCost starts from saleCost. Example:
		/// saleCost 900, realCost 0, selectCount 10, option cost 20 and real cost 30 give realCost
		/// 900, then saleCost 1100 and realCost 1200.
		/// </summary>
		private void CulcSelectedOptionCost(ref long saleCost, ref long realCost)
		{
			long optionCost = 0L;
			long optionRealCost = 0L;
			for(int i = 0; i < this.goodsData.selOption.Length; i++)
			{
				int index = i + 1;
				optionCost += Manage.Utility.GetShopPackageOptionCost(this.optionType, index, this.goodsData.selOption[i]);
				optionRealCost += Manage.Utility.GetShopPackageOptionRealCost(this.optionType, index, this.goodsData.selOption[i]);
			}
			if(realCost == 0L && 0L < optionRealCost && 0L < optionCost)
			{
				realCost = saleCost;
			}
			saleCost += (long)this.selectCount * optionCost;
			realCost += (long)this.selectCount * optionRealCost;
		}

		/// <summary>
		/// Receives the combined totals. The real-cost label is shown only when that total is
		/// positive and differs from the final cost. A buy method with no case in the switch passes
		/// an empty sprite name.
		/// </summary>
		private void SetFinalCost(long optionCost, long optionRealCost)
		{
			UIUtil.SetLabel(this.label_FinalCost, Manage.Utility.GetMoneyText(optionCost), null);
			if(0L < optionRealCost && optionCost != optionRealCost)
			{
				UIUtil.SetActive(this.label_RealCost, true);
				UIUtil.SetLabel(this.label_RealCost, Manage.Utility.GetMoneyText(optionRealCost), null);
			}
			else
			{
				UIUtil.SetActive(this.label_RealCost, false);
			}
			string spriteName = string.Empty;
			switch(this.goodsData.buyMethod)
			{
				case GoodsBuyMethod.Gold:
					spriteName = SpriteName.IconCoin;
					break;
				case GoodsBuyMethod.Diamond:
					spriteName = SpriteName.IconCash;
					break;
				case GoodsBuyMethod.Mileage:
				case GoodsBuyMethod.Directly:
					spriteName = SpriteName.IconPoint;
					break;
				case GoodsBuyMethod.ClubGold:
					spriteName = SpriteName.IconCoin;
					break;
			}
			UIUtil.SetSprite(this.sprite_CostIcon, spriteName, true);
		}
	}

	/// <summary>
	/// Static labels are set once per instance, not on each Apply.
	/// </summary>
	private void Awake()
	{
		this.Apply_StaticText();
	}

	/// <summary>
	/// When the UI cannot be activated, this returns null and Apply is not called.
	/// </summary>
	public static ShopOptionProductBoxUI Open(GoodsData data)
	{
		ShopOptionProductBoxUI shopOptionProductBoxUI = MainUI.ActiveUI<ShopOptionProductBoxUI>(UI.ShopOptionProductBoxUI, new UIResc(AppResc.uiShopOptionProductBoxUI), true, false);
		if(shopOptionProductBoxUI != null)
		{
			shopOptionProductBoxUI.Apply(data);
		}
		return shopOptionProductBoxUI;
	}

	public static void Close()
	{
		MainUI.RemoveUI(UI.ShopOptionProductBoxUI);
	}

	public override void Init()
	{
		base.Init();
		this.m_goodsData = null;
		this.uiOptionSetInfo.onSelectOption = new Action<int, int>(this.OnClick_SelectOption);
		this.uiOptionSetInfo.Init(base.gameObject);
	}

	public override void Clear()
	{
		this.m_goodsData = null;
		base.Clear();
	}

	/// <summary>
	/// Closing through the back path always reports the event as handled.
	/// </summary>
	public override bool Shuts()
	{
		this.OnClick_Close();
		return true;
	}

	/// <summary>
	/// Resets the selection to slot 0 and options 0, 0, 0, 1, so selOption needs at least four
	/// entries. The reset happens before the table lookup, so a missing item still resets the
	/// selection while the panels keep their earlier content. The cost panel is applied after the
	/// option panel, matching the later order in OnClick_SelectOption.
	/// </summary>
	public void Apply(GoodsData goods)
	{
		this.m_goodsData = goods;
		this.m_goodsData.selSlotIndex = 0;
		this.m_goodsData.selOption[0] = 0;
		this.m_goodsData.selOption[1] = 0;
		this.m_goodsData.selOption[2] = 0;
		this.m_goodsData.selOption[3] = 1;
		ItemTBLData data = ItemTBL.GetData(goods.itemUID);
		if(data == null)
		{
			Debug.LogErrorFormat("Data Null Error=Item.tbl data= itemUID:{0}", new object[]
			{
				goods.itemUID
			});
			return;
		}
		this.uiCardPackInfo.Apply(goods, data);
		this.uiOptionSetInfo.Apply(goods);
		this.uiFinalCostInfo.Apply(goods);
		this.Apply_BuyMehtod(goods.buyMethod, data);
		this.SetOptionItemName();
	}

	private void Apply_StaticText()
	{
		Unit.StringUIs.SetLabel(this.stringUIs, 0, 936433);
		Unit.StringUIs.SetLabel(this.stringUIs, 1, 936434);
		Unit.StringUIs.SetLabel(this.stringUIs, 2, 900081);
		Unit.StringUIs.SetLabel(this.stringUIs, 3, 900082);
		Unit.StringUIs.SetLabel(this.stringUIs, 4, 936448);
	}

	/// <summary>
	/// Only Gold, Diamond and Mileage purchases set the question text; other methods leave the
	/// label as it was.
	/// </summary>
	private void Apply_BuyMehtod(GoodsBuyMethod buyMethod, ItemTBLData itemData)
	{
		if(buyMethod == GoodsBuyMethod.Gold || buyMethod == GoodsBuyMethod.Diamond || buyMethod == GoodsBuyMethod.Mileage)
		{
			UIUtil.SetLabel(this.label_Quetion, string.Format(Manage.Utility.GetString(936342), this.SetNotUseNewLineText(itemData), Manage.Utility.GetString(936330)), null);
		}
	}

	/// <summary>
	/// Only one marker kind is replaced: when "{8}" is present, any "{9}" stays. A null lookup is
	/// returned as null.
	/// </summary>
	private string SetNotUseNewLineText(ItemTBLData itemData)
	{
		string text = Manage.Utility.GetString(itemData.itemName);
		if(text != null)
		{
			if(text.Contains("{8}"))
			{
				return text.Replace("{8}", "\n");
			}
			if(text.Contains("{9}"))
			{
				return text.Replace("{9}", "\n");
			}
		}
		return text;
	}

	/// <summary>
	/// selOption indices 0 to 3 map to League, Division, Position and Overall, the same order
	/// OnClick_SelectOption writes with filter - 1. Without option data the label is left
	/// unchanged.
	/// </summary>
	private void SetOptionItemName()
	{
		RulePlayerOptionData rulePlayerOptionData = null;
		if(!Manage.Utility.GetShopPackageOptionData(this.m_goodsData.itemUID, out rulePlayerOptionData))
		{
			return;
		}
		string leagueName = this.GetOptionItemFilterName(rulePlayerOptionData.optionType, ShopOptionFilterType.League, this.m_goodsData.selOption[0]);
		string divisionName = this.GetOptionItemFilterName(rulePlayerOptionData.optionType, ShopOptionFilterType.Division, this.m_goodsData.selOption[1]);
		string positionName = this.GetOptionItemFilterName(rulePlayerOptionData.optionType, ShopOptionFilterType.Position, this.m_goodsData.selOption[2]);
		string overallName = this.GetOptionItemFilterName(rulePlayerOptionData.optionType, ShopOptionFilterType.Overall, this.m_goodsData.selOption[3]);
		UIUtil.SetLabel(this.label_OptionItemName, Manage.Utility.GetStringFormat(936449, new object[]
		{
			leagueName,
			divisionName,
			positionName,
			overallName
		}), null);
	}

	/// <summary>
	/// Index 0 shows a generic text instead of an option text. Only League, Division and Position
	/// are wrapped in a format string; Overall returns the bare option text, so its id stays 0 and
	/// is not used.
	/// </summary>
	private string GetOptionItemFilterName(byte optionType, ShopOptionFilterType filterType, int index)
	{
		string filterName = string.Empty;
		string optionText = string.Empty;
		int id = 0;
		if(filterType == ShopOptionFilterType.League)
		{
			id = 936450;
		}
		else
		{
			if(filterType == ShopOptionFilterType.Division)
			{
				id = 936451;
			}
			else
			{
				if(filterType == ShopOptionFilterType.Position)
				{
					id = 936452;
				}
			}
		}
		if(index == 0)
		{
			optionText = Manage.Utility.GetString(936446);
		}
		else
		{
			optionText = Manage.Utility.GetShopPackageOptionText(optionType, (int)filterType, index);
		}
		if(filterType != ShopOptionFilterType.Overall)
		{
			filterName = Manage.Utility.GetStringFormat(id, new object[]
			{
				optionText
			});
		}
		else
		{
			filterName = optionText;
		}
		return filterName;
	}

	/// <summary>
	/// Filter 0 is the quantity row and sets selSlotIndex; filter n of 1 or more writes selOption[n
	/// - 1]. For example, filter 3 with Idx 2 stores 2 in the Position entry, after which the name
	/// and cost are rebuilt.
	/// </summary>
	public void OnClick_SelectOption(int filter, int Idx)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		if(filter == 0)
		{
			if(this.m_goodsData.selSlotIndex != Idx)
			{
				this.m_goodsData.selSlotIndex = Idx;
			}
		}
		else
		{
			if(this.m_goodsData.selOption != null)
			{
				this.m_goodsData.selOption[filter - 1] = (byte)Idx;
			}
		}
		this.SetOptionItemName();
		this.uiFinalCostInfo.Apply(this.m_goodsData);
	}

	/// <summary>
	/// The sound plays before the null check. Count-limited events are blocked with a message once
	/// limitNowCount reaches limitCount.
	/// </summary>
	public void OnClick_Buy()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if(this.m_goodsData == null)
		{
			return;
		}
		GoodsEventType eventType = this.m_goodsData.eventType;
		if((eventType == GoodsEventType.TotalCount || eventType == GoodsEventType.PersonalCount) && this.m_goodsData.limitNowCount >= this.m_goodsData.limitCount)
		{
			MessageUI.Active(936350, 2f, true, false, null, true);
			return;
		}
		if(this.onClickBuy == null)
		{
			return;
		}
		this.onClickBuy(this.m_goodsData);
	}

	/// <summary>
	/// Hides the object before removing it from MainUI; the static Close only removes it.
	/// </summary>
	public void OnClick_Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		base.SetActive(false);
		MainUI.RemoveUI(UI.ShopOptionProductBoxUI);
	}
}
