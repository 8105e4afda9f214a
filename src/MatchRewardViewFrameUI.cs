/*
 * Fills one reward row on a match result screen: a title, a value label, an optional info button,
 * an event bonus percentage, a premium marker and a club war tooltip. Each Apply method first
 * calls a SetDefault overload for the shared parts, then one value setter that writes label_Value.
 * Every value setter writes that same label, so the last call decides what is shown. The
 * SetDefault overload that takes premiumValue does not reset the tooltip.
 */
using System.Collections.Generic;
using Manage;
using UnityEngine;

public class MatchRewardViewFrameUI : UIBase {
	[SerializeField] UILabel	label_Title		= null;
	[SerializeField] UILabel	label_Value		= null;
	[SerializeField] UILabel	label_EventValue = null;
	[SerializeField] UIButton	button_Information		= null;
	[SerializeField] Unit.ItemUnitUI	unit_itemIcon			= null;
	[SerializeField] GameObject goEvent = null;
	[SerializeField] GameObject goPremiumServiceGroup = null;
	[SerializeField] UITexture texture_Premium = null;

	[SerializeField] MatchResultClubWarToolTipUI	uiToolTip = null;


	public dgOnUIEvent	onClickInformation { get; set; }

	// Item
	public void ApplyItem(int titleStringID, ItemUnit itemUnit, dgOnUIEvent onClickInfo, bool isInfo, double eventValue) {
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemValue(itemUnit);
	}

	public void ApplyItem(int titleStringID, int itemUID, long count, dgOnUIEvent onClickInfo = null, bool isInfo = false, double eventValue = 0)
	{
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemValue(itemUID, count);
	}

	public void ApplyItem(int titleStringID, List<ItemUnit> itemUnits, dgOnUIEvent onClickInfo, bool isInfo, double eventValue = 0)
	{
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemValue(itemUnits);
	}

	public void ApplyItem(int titleStringID, List<int> itemUIDs, List<int> itemCounts, dgOnUIEvent onClickInfo, bool isInfo, double eventValue)
	{
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemValue(itemUIDs, itemCounts);
	}


	// Gold
	public void ApplyGold(int titleStringID, int gold, dgOnUIEvent onClickInfo, bool isInfo, double eventValue) {
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemGold(gold);
	}

	public void ApplyGold(int titleStringID, int gold, dgOnUIEvent onClickInfo, bool isInfo, double premiumValue, double eventValue) {
		SetDefault(titleStringID, onClickInfo, isInfo, premiumValue, eventValue);
		SetItemGold(gold);
	}

	public void ApplyPoint(int titleStringID, int point, dgOnUIEvent onClickInfo = null, bool isInfo = false, double eventValue = 0) {
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetItemPoint(point);
	}

	// 클럽전 포인트
	public void ApplyClubWarPoint(int titleStringID, long point, dgOnUIEvent onClickInfo, bool isInfo = false, double eventValue = 0) {
		SetDefault(titleStringID, onClickInfo, isInfo, eventValue);
		SetClubWarPoint(point);
		if( uiToolTip != null ) {
			uiToolTip.Apply(true);
		}
	}

	public void SetDefault(int titleStringID, dgOnUIEvent onClickInfo, bool isInfo, double eventValue = 0) {
		SetTitle(titleStringID);
		SetActiveBtnInfo(isInfo, onClickInfo);
		SetActiveEvent(eventValue);
		InitToolTip();
	}

	/// <summary>
	/// Unlike the other overload, this one shows the premium marker but does not call InitToolTip.
	/// </summary>
	public void SetDefault(int titleStringID, dgOnUIEvent onClickInfo, bool isInfo, double premiumValue, double eventValue) {
		SetTitle(titleStringID);
		SetActiveBtnInfo(isInfo, onClickInfo);
		SetActiveEvent(eventValue);
		SetActivePremiumInfo(premiumValue);
	}
	public void SetTitle(int stringID) {
		SetTitle(Manage.Utility.GetString(stringID));
	}
	public void SetTitle(string title) {
		UIUtil.SetLabel(label_Title, title);
	}

	/// <summary>
	/// The icon object is shown only when item.isValid, but the tooltip and item are applied to it
	/// either way.
	/// </summary>
	public void SetItemIcon(ItemUnit item, Unit.ItemUnitUI.ToolTip tooltip = null) {
		UIUtil.SetActive(unit_itemIcon, item.isValid);

		if(unit_itemIcon != null) {
			unit_itemIcon.SetToolTip(tooltip);
			unit_itemIcon.Apply(item);
		}
	}

	public void SetItemIcon(ItemUnit item, UIResc rcIcon, Unit.ItemUnitUI.ToolTip tooltip = null) {
		UIUtil.SetActive(unit_itemIcon, item.isValid);

		if(unit_itemIcon != null) {
			unit_itemIcon.SetToolTip(tooltip);
			unit_itemIcon.SetItemIconPrefab (rcIcon);
			unit_itemIcon.Apply(item);
		}
	}

	public void SetItemValue(int stringID) {
		UIUtil.SetLabel(label_Value, Manage.Utility.GetString(stringID));
	}

	public void SetItemValue(ItemUnit item) {
		SetItemValue(item.itemID, item.itemCount);
	}

	/// <summary>
	/// A UID of zero or less clears the label instead of looking up a name.
	/// </summary>
	public void SetItemValue(int itemUID,long count)
	{
		if (0 < itemUID)
		{
			UIUtil.SetLabel(label_Value, Manage.Utility.GetItemName(itemUID, count));
		}
		else
		{
			UIUtil.SetLabel(label_Value, "");
		}
	}

	/// <summary>
	/// Names are joined with "&lt;br&gt;" line breaks, one item per line. A null or empty list
	/// clears the label.
	/// </summary>
	public void SetItemValue(List<ItemUnit> itemUnits)
	{
		string str = "";
		if(itemUnits == null || itemUnits.Count < 1) {
			UIUtil.SetLabel(label_Value, "");
			return;
		}

		for (int i = 0; i < itemUnits.Count; ++i)
		{
			if (i == 0)
			{
				str = Manage.Utility.GetItemName(itemUnits[i].itemID, itemUnits[i].itemCount);
			}
			else
			{
				str += "<br>" + Manage.Utility.GetItemName(itemUnits[i].itemID, itemUnits[i].itemCount);
			}
		}

		UIUtil.SetLabel(label_Value, str);
	}

	/// <summary>
	/// itemCounts is read at the same index as itemUIDs, so it must be at least as long. A null
	/// itemUIDs is not checked.
	/// </summary>
	public void SetItemValue (List<int> itemUIDs, List<int> itemCounts)
	{
		string str = "";
		if(itemUIDs.Count <= 0) {
			UIUtil.SetLabel(label_Value, "");
			return;
		}

		for (int i = 0; i < itemUIDs.Count; i ++)
		{
			if (i == 0){
				str = Manage.Utility.GetItemName(itemUIDs [i], itemCounts [i]);
			} else {
				str += "<br>" + Manage.Utility.GetItemName(itemUIDs [i], itemCounts [i]);
			}
		}
		UIUtil.SetLabel(label_Value, str);
	}

	/// <summary>
	/// The first item is always listed. Items from index maxCount onward are only counted, and that
	/// count goes into stringID's format. For example, 5 items with maxCount 3 lists items 0 to 2
	/// and passes 2. If the count is zero, the plain list is shown.
	/// </summary>
	public void SetItemValueAndCount (int stringID, int maxCount, List<ItemUnit> itemUnits)
	{
		if (itemUnits == null || itemUnits.Count < 1) {
			UIUtil.SetLabel(label_Value, "");
			return;
		}
		string str = "";
		int count = 0;
		for (int i = 0; i < itemUnits.Count; ++i)
		{
			if (i == 0)
			{
				ItemUnit iu = itemUnits[i];
				str = Manage.Utility.GetItemName(iu.itemID, iu.itemCount);
			}
			else if (i < maxCount)
			{
				ItemUnit iu = itemUnits[i];
				str += "<br>" + Manage.Utility.GetItemName(iu.itemID, iu.itemCount);
			}
			else
			{
				count++;
			}
		}
		UIUtil.SetLabel(label_Value, count <= 0 ? str : Manage.Utility.GetStringFormat(stringID, str, count));
	}


	/// <summary>
	/// A gold amount of zero or less leaves the label blank.
	/// </summary>
	public void SetItemGold(int gold) {
		if(gold <= 0) {
			UIUtil.SetLabel(label_Value, "");
			return;
		}

		UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(911319, gold));
	}

	public void SetItemPoint(int point) {
		if(point <= 0) {
			UIUtil.SetLabel(label_Value, "");
			return;
		}

		UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(911320, point));
	}

	public void SetClubWarPoint(long point)
	{
		string label = "";

		// 전장에팀이 없다면 포인트를 보여주지 않는다
		bool btooltip = false;
		// A point of exactly 0 still shows a value. Only negative points, or not having entered
		// the club war, blank the label.
		if (0 > point || !Singleton<ClubManager>.Inst.clubWarInfo.isEnteredClubWar)
		{
			label = ""; 
		}
		else
		{
			btooltip = true;
			 string str = Manage.Utility.GetMoneyText(point);
			label = Manage.Utility.GetStringFormat(911321, str);
		}
		// This toggles the whole row's GameObject, not just the label, so a hidden row stays
		// hidden until something reactivates it.
		UIUtil.SetActive(gameObject, btooltip);
		UIUtil.SetLabel(label_Value, label);
	}

	void SetActiveEvent(double value) {
		// Only a positive bonus shows the event object. For example, 12.5 displays as "+12.5%".
		bool active = 0.0 < value;

		UIUtil.SetActive(goEvent, active);
		if (active) {
			UIUtil.SetLabel (label_EventValue, string.Format ("+{0}%", value));
		}
	}

	/// <summary>
	/// The callback is stored even when the button is hidden. OnClickInformation can still invoke
	/// it if called directly.
	/// </summary>
	public void SetActiveBtnInfo(bool isActive, dgOnUIEvent onClickInfo) {
		onClickInformation = onClickInfo;
		UIUtil.SetActive(button_Information, isActive);
	}

	public void OnClickInformation() {
		AppSound.PlayUISound(UIEffectSound.Ok);

		if(onClickInformation != null) {
			onClickInformation();
		}
	}

	public void SetActivePremiumInfo(double value) {
		// The premium texture is reloaded on every call, whether or not the group ends up visible.
		UIUtil.SetTexture(texture_Premium, Manage.Utility.GetItemIcon("itemIcon_Premium"), false);
		UIUtil.SetActive (goPremiumServiceGroup, 0.0 < value);
	}

	public void InitToolTip() {
		if( uiToolTip != null ) {
			// The tooltip is put through OnDisable and then Init, which resets it to its initial
			// state before reuse.
			uiToolTip.OnDisable ();
			uiToolTip.Init ();
		}
	}

	// 클럽전 툴팁 버튼
	public void OnClickClubWarToolTip()
	{
	}
}
