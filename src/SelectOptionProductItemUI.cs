/*
 * Drives one option row of a shop purchase panel, showing a title with tooltip, a set of choices,
 * a discount badge and the cost of the current choice. Apply stores the option type, filter, buy
 * method, per-filter sale info and slot data, resets the choice to the first one, then fills the
 * title, choices, badge and cost in that order. The filter picks the layout: 0 prices straight
 * from slot data, the count filter labels toggles with slot sale counts, the overall filter fills
 * a dropdown, and league, division and position use three toggles. The toggle and dropdown
 * handlers update selectedIndex and report the filter and choice through onSelectOption, while the
 * cost is redrawn only by Apply or Refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectOptionProductItemUI : UIBase
{
    /// <summary>
    /// Called with the filter and the chosen value: 0, 1 or 2 from the toggles, or dropdown index +
    /// 1 from the overall list.
    /// </summary>
    public System.Action<int, int> onSelectOption;

    [SerializeField]
	UILabel label_OptionTitle;
    [SerializeField]
    ToolTip uiTooltip;

    [SerializeField]
    GameObject go_CommonGroup;

    [SerializeField]
    UIToggleEx[] tog_CommonOption;
    [SerializeField]
	UILabel[] label_CommonOption;

    //---------------------------
    // 평가 / ovr 선수선택
    //---------------------------
    [SerializeField]
    GameObject go_OverallGroup;
    [SerializeField]
    Unit.MenuListUI combo_OverallOption;
    [SerializeField]
    UILabel label_SelectOverall;

	[SerializeField]
	UISprite sprite_CostIcon;
	[SerializeField]
    UILabel label_BeforeCost;
	[SerializeField]
    UILabel label_AfterCost;

	[SerializeField]
    GameObject go_EventGroup;
	[SerializeField]
    UILabel label_EventDesc;

    private byte optionType = 0;
    /// <summary>
    /// Cast to ShopOptionFilterType in the switches but also compared with literals, where 0 prices
    /// from slot data and 4 takes the dropdown path in Refresh and SetCostInfo.
    /// </summary>
    private int optionFilter = 0;

    public int OPTION_TYPE { get { return optionType; } }
    public int OPTION_FILTER { get { return optionFilter; } }

    private GoodsBuyMethod buyMethod = GoodsBuyMethod.None;
    /// <summary>
    /// Zero-based current choice, shared by the cost, badge and dropdown highlight.
    /// </summary>
    private byte selectedIndex = 0;
    /// <summary>
    /// Indexed by optionFilter - 1 in SetEventGroup, where a nonzero entry shows the event group.
    /// </summary>
    private byte[] optionSaleInfo = { 0, 0, 0, 1 };

    private List<GoodsSlotData> slotData = new List<GoodsSlotData>();

    public void Apply(byte optionType, int optionFilter, GoodsBuyMethod buyMethod, byte[] saleInfo, List<GoodsSlotData> slotData, int saleCount)
    {
        this.optionType = optionType;
        this.optionFilter = optionFilter;
        this.buyMethod = buyMethod;
        this.optionSaleInfo = saleInfo;
        this.slotData = slotData;

        // Must be reset before the calls below, because SetEventGroup and SetCostInfo read
        // slotData[selectedIndex] when the filter is 0.
        this.selectedIndex = 0;

        SetBaseInfo();
        SetOptionInfo();
		SetEventGroup();
        SetCostInfo(saleCount);
    }

    public void Refresh(int optionFilter, int saleCount)
    {
        // Only the overall dropdown highlight is redrawn here, and the toggles keep their state.
        if(optionFilter == 4)
            RefreshOverallOption();

		SetCostInfo(saleCount);
    }

    private void SetBaseInfo()
    {
        int descStrId = 0;

        int titleStrId = 0;

        // A filter that matches no case, such as 0, leaves both string IDs at 0.
        switch((ShopOptionFilterType)this.optionFilter)
        {
        case ShopOptionFilterType.Overall:
            titleStrId = 936439; descStrId = 936444;
            break;
        case ShopOptionFilterType.Position:
            titleStrId = 936438; descStrId = 936443;
            break;
        case ShopOptionFilterType.Division:
            titleStrId = 936437;
            descStrId = 936442;
            break;
        case ShopOptionFilterType.League:
            titleStrId = 936436;
            descStrId = 936441;
            break;
        case ShopOptionFilterType.Count:
            titleStrId = 936440; descStrId = 936445;
            break;
        }

        UIUtil.SetLabel(label_OptionTitle, titleStrId);

		uiTooltip.SetString(Manage.Utility.GetString(descStrId));
        UIUtil.SetActive(uiTooltip, (uiTooltip != null) ? true : false);
    }

    private void SetOptionInfo()
    {
        List<RulePlayerOptionListData.OptionFilterInfo> optionFilterList = null;
		// The list may come back null, and the overall and common branches then leave their groups
		// untouched.
		Manage.Utility.GetShopPackageOptionListByFilter(optionType, optionFilter, out optionFilterList);

        switch((ShopOptionFilterType)this.optionFilter)
        {
        case ShopOptionFilterType.Count:
            SetCountGroupInfo();
            break;

        case ShopOptionFilterType.Overall:
            if(optionFilterList != null)
                SetOverallGroupInfo(optionFilterList);
            break;

        case ShopOptionFilterType.League:
        case ShopOptionFilterType.Division:
        case ShopOptionFilterType.Position:
            if(optionFilterList != null)
                SetCommonOptionGroupInfo(optionFilterList);
            break;
        }
    }

    private void SetCommonOptionGroupInfo(List<RulePlayerOptionListData.OptionFilterInfo> lst)
    {
        UIUtil.SetActive(go_CommonGroup, true);
        UIUtil.SetActive(go_OverallGroup, false);

        // Toggle 0 gets a fixed string while toggles 1 and 2 take list entries 0 and 1, so the
        // list needs at least two entries. The group number derived from the filter keeps each
        // row's toggles in their own exclusive set.
        for(int n = 0; n < 3; n++)
        {
            tog_CommonOption[n].group = optionFilter + 20;
            UIUtil.SetLabel(label_CommonOption[n], (n == 0) ? 936446 : lst[n-1].optionStringID);
        }

        tog_CommonOption[0].value = true;
    }

    private void SetOverallGroupInfo(List<RulePlayerOptionListData.OptionFilterInfo> lst)
    {
        UIUtil.SetActive(go_CommonGroup, false);

        if(combo_OverallOption == null)
            return;

        // One dropdown item per list entry, each given its index, text formatted from its two
        // option values, and a click handler that routes to OnSelectOverall.
        combo_OverallOption.count = lst.Count;

        for(int n = 0; n < combo_OverallOption.count; n++)
        {
            ShopOverallSelectItemUI uiItem = combo_OverallOption.Get<ShopOverallSelectItemUI>(n);
            if(uiItem != null)
            {
                string opt = string.Empty;
                opt = Manage.Utility.GetStringFormat(936447, lst[n].optionValue1, lst[n].optionValue2);
                uiItem.Apply(n, opt);
				uiItem.onSelectOption = OnSelectOverall;
            }
        }

		// After the items are built, RefreshOverallOption marks the item at selectedIndex, which
		// Apply has just set to 0, and copies its text into the header label.
		combo_OverallOption.Apply();
		RefreshOverallOption();

        UIUtil.SetActive(go_OverallGroup, true);
    }

    private void SetCountGroupInfo()
    {
        UIUtil.SetActive(go_CommonGroup, true);
        UIUtil.SetActive(go_OverallGroup, false);

        // Toggles past the end of slotData stay hidden, so with two slots only toggles 0 and 1
        // show.
        for(int n = 0; n < 3; n++)
        {
            UIUtil.SetActive(tog_CommonOption[n], false);

            if(this.slotData == null)
                continue;

            if(this.slotData.Count <= n)
                continue;

            UIUtil.SetActive(tog_CommonOption[n], true);
            tog_CommonOption[n].group = optionFilter + 20;
            UIUtil.SetLabel(label_CommonOption[n], string.Format(Module1.kf<string>(4017229010u), slotData[n].saleCount));
        }

        tog_CommonOption[0].value = true;
    }

	private void SetEventGroup()
	{
		// With realPrice 200 and salePrice 150 the rate is (200 - 150) / 200 * 100 = 25, so the
		// badge shows 25. A realPrice of zero skips the division and hides the badge.
		if(optionFilter == 0)
		{
            byte discountRate = 0;

			float salePrice = slotData[selectedIndex].salePrice;
            float realPrice = slotData[selectedIndex].realPrice;

            if(salePrice != realPrice)
            {
                if(0f < realPrice)
                    discountRate = (byte)((realPrice - salePrice) / realPrice * 100f); 
            }

            if(0 < discountRate)
                UIUtil.SetLabel(label_EventDesc, Manage.Utility.GetStringFormat(936326, discountRate));

            UIUtil.SetActive(go_EventGroup, (0 < discountRate) ? true : false);
		}
		else
		{
            // Other filters read a ready-made rate instead, so filter 2 reads entry 1. Only the
            // group's visibility changes here, not its label.
            byte discountRate = this.optionSaleInfo[optionFilter - 1];
        
            UIUtil.SetActive(go_EventGroup, (0 < discountRate) ? true : false);
		}
	}

    private void SetCostInfo(int saleCount)
    {
		long afterCost = 0;
		long beforeCost = 0;

		int optionCount = 0;
		// Filter 0 takes the after cost straight from the slot, while the before cost shown is
		// multiplied by saleCount on every path.
		if(optionFilter == 0)
		{
			afterCost = slotData[selectedIndex].salePrice;
			beforeCost = slotData[selectedIndex].realPrice;
		}
		else
		{
			// Dropdown indices start at 0 but option counts start at 1, matching the index + 1
			// that OnSelectOverall reports. For example, filter 4 with index 2 gives count 3 and
			// an after cost of cost(type, 4, 3) * saleCount. Toggles use the index as the count,
			// so toggle 0 gives count 0 and no struck-through price.
			if(optionFilter == 4)
				optionCount = selectedIndex + 1;
			else
				optionCount = selectedIndex;

			afterCost = Manage.Utility.GetShopPackageOptionCost(optionType, optionFilter, optionCount) * saleCount;

			if(optionCount != 0)
				beforeCost = Manage.Utility.GetRealCostByIsSale(optionType, optionFilter, optionCount);
			else
				beforeCost = 0;
		}

		UIUtil.SetLabel(label_AfterCost, Manage.Utility.GetMoneyText(afterCost));

        // A zero before cost hides the original-price label.
        bool beforeCostActive = (beforeCost == 0) ? false : true;
		UIUtil.SetActive(label_BeforeCost, beforeCostActive);

		if(beforeCostActive)
		{
			UIUtil.SetLabel(label_BeforeCost, Manage.Utility.GetMoneyText(beforeCost * saleCount));
		}

		GoodsBuyMethod mtd = buyMethod;
		string spriteName = string.Empty;
		// Buy methods not listed leave the sprite name empty.
		switch(mtd)
		{
		case GoodsBuyMethod.Gold:
			spriteName = Module1.ki<string>(47038370u);
			break;
		case GoodsBuyMethod.ClubGold:
			spriteName = Module1.kh<string>(2606353508u);
			break;
		case GoodsBuyMethod.Diamond:
			spriteName = Module1.ki<string>(2875299827u);
			break;
		case GoodsBuyMethod.Mileage:
			spriteName = Module1.kf<string>(722498930u);
			break;
		case GoodsBuyMethod.Directly:
			spriteName = Module1.kg<string>(4116708688u);
			break;
		}

		UIUtil.SetSprite(sprite_CostIcon, spriteName);
	}

    private void RefreshOverallOption()
    {
        if(combo_OverallOption != null)
        {
            for(int n = 0; n < combo_OverallOption.count; n++)
            {
                ShopOverallSelectItemUI uiItem = combo_OverallOption.Get<ShopOverallSelectItemUI>(n);
                if(uiItem != null)
                {
                    bool changed = false;

                    // Each item is told whether it is the current choice, and only that item's
                    // text goes to the header label.
                    if(uiItem.INDEX == selectedIndex)
                    {
                        changed = true;
                        SetOverallOption(uiItem.TEXT);
                    }

                    uiItem.OnSelectOption(changed);
                }
            }
        }
    }

    private void SetOverallOption(string text)
    {
        UIUtil.SetLabel(label_SelectOverall, text);
    }

    public void OnSelectTog1()
    {
        // Clicking the toggle that is already current returns early, so no duplicate callback
        // fires, including the first toggle right after Apply resets the choice to 0.
        if(selectedIndex == 0)
            return;

        selectedIndex = 0;

        if(this.onSelectOption != null)
            onSelectOption(this.optionFilter, 0);
    }

    public void OnSelectTog2()
    {
        if(selectedIndex == 1)
            return;

        selectedIndex = 1;

        if(this.onSelectOption != null)
            onSelectOption(this.optionFilter, 1);
    }

    public void OnSelectTog3()
    {
        if(selectedIndex == 2)
            return;

        selectedIndex = 2;

        if(this.onSelectOption != null)
            onSelectOption(this.optionFilter, 2);
    }

    /// <summary>
    /// Stores the zero-based index but reports index + 1, and closes the dropdown before notifying
    /// the owner.
    /// </summary>
    public void OnSelectOverall(int index)
    {
        if(index == selectedIndex)
            return;

        selectedIndex = (byte)index;

        if(combo_OverallOption != null)
            combo_OverallOption.OnCloseMenu();

        if(this.onSelectOption != null)
            onSelectOption(this.optionFilter, index + 1);
    }

    public void OnPlaySound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}
