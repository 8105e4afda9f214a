/*
 * Lays out a list of ItemData in rows of up to five items, shows details for the selected item,
 * and turns use, delete and filter presses into calls on callbacks stored by Apply. Refresh splits
 * the list into rows in lstGroupDatas, binds the first pooled rows directly, and registers
 * SetWrapContent so UIWrapContent can rebind recycled rows during scrolling. SelectedItemData
 * holds the selection state: OnSelect sets it and updates the use button, labels, icon and player
 * list button, while OnUse, OnDelete and their confirmation handlers read it. Apply must run
 * before any button handler, because those handlers invoke the stored actions without a null
 * check.
 */
using Manage;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class InventoryGroupUI : UIBase
{
	/// <summary>
	/// Start fills indices 0 to 6 with localized strings, so all seven entries must be assigned in
	/// the inspector.
	/// </summary>
	[SerializeField]
	private UILabel[] label = new UILabel[7];

	[SerializeField]
	private UILabel label_Empty;

	[SerializeField]
	private UILabel label_SelectItemTitle;

	[SerializeField]
	private UILabel label_SelectItemDesc;

	[SerializeField]
	private UIButton button_UseBtn;

	[SerializeField]
	private GameObject SelectItemGroup;

	[SerializeField]
	private GameObject nullItemGroup;

	[SerializeField]
	private UIPanel uiPanel;

	[SerializeField]
	private UIScrollView uiScrollView;

	[SerializeField]
	private UIGrid uiGrid;

	[SerializeField]
	private UIWrapContent uiWrapContent;

	[SerializeField]
	private UIToggle[] toggle;

	/// <summary>
	/// Created on first InitWrapItems from the itemIconBox prefab and sized to wrapItemMaxCount
	/// instances.
	/// </summary>
	private GameObjectPool pool;

	[SerializeField]
	private Unit.ItemUnitUI itemUI;

	private Action<ITEM_FILTER_TYPE> typeAction;

	private Action<int, int> deleteAction;

	private Action<int, int> useAction;

	private Action<ITEM_EFFECT_CATEGORY> moveAction;

	/// <summary>
	/// Compared by reference in SetDefaultSelect, and set to null after a confirmed delete or a
	/// confirmed PieceBox exchange.
	/// </summary>
	private ItemData SelectedItemData;

	/// <summary>
	/// Set in OnUse and read later by OnInvenUse_Ok once the dialog closes, so it must survive
	/// between those calls.
	/// </summary>
	private int UseItemCount;

	[SerializeField]
	private UIButton btn_PlayerList;

	/// <summary>
	/// Serves as both the number of pooled row widgets and the number of items per row, so 12 items
	/// form rows of 5, 5 and 2.
	/// </summary>
	private int wrapItemMaxCount = 5;

	public List<InventoryWrapItemsUI> invenWrapItems
	{
		get;
		private set;
	}

	public List<ItemData> itemListDatas
	{
		get;
		private set;
	}

	/// <summary>
	/// Row i is shown by the wrap widget whose realIndex is -i.
	/// </summary>
	public List<List<ItemData>> lstGroupDatas
	{
		get;
		private set;
	}

	public override void Init()
	{
		base.Init();
		if (this.lstGroupDatas == null)
		{
			this.lstGroupDatas = new List<List<ItemData>>();
		}
		// lstGroupDatas must exist before Refresh calls Clear on it.
		this.InitWrapItems();
	}

	private void InitWrapItems()
	{
		if (this.pool == null)
		{
			this.pool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc("UI/Inventory/itemIconBox")), this.wrapItemMaxCount, this.wrapItemMaxCount);
		}
		if (this.invenWrapItems == null)
		{
			this.invenWrapItems = new List<InventoryWrapItemsUI>();
		}
		else
		{
			// On a rebuild the old rows are released and the list emptied first, so after the loop
			// invenWrapItems holds exactly wrapItemMaxCount entries.
			this.ClearPool();
		}
		int i = 0;
		while (i < this.wrapItemMaxCount)
		{
			this.invenWrapItems.Add(this.pool.AddChild(this.uiWrapContent.gameObject).GetComponent<InventoryWrapItemsUI>());
			// Each row starts hidden, and Refresh activates only as many rows as there are groups.
			// Row clicks are routed to OnSelect.
			this.invenWrapItems[i].Init();
			this.invenWrapItems[i].gameObject.SetActive(false);
			this.invenWrapItems[i].onSelectItem = new Action<ItemData>(this.OnSelect);
			i++;
		}
		this.uiGrid.Reposition();
		this.uiScrollView.ResetPosition();
	}

	private void ClearPool()
	{
		// The grid is flagged for repositioning only when the pool reports that it removed
		// something.
		if (this.pool.Remove(this.uiGrid.gameObject))
		{
			this.uiGrid.repositionNow = true;
		}
		this.invenWrapItems.Clear();
	}

	public override bool Shuts()
	{
		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void Start()
	{
		UIUtil.SetLabel(this.label[0], 981009, null);
		UIUtil.SetLabel(this.label[1], 981010, null);
		UIUtil.SetLabel(this.label[2], 981011, null);
		UIUtil.SetLabel(this.label[3], 981012, null);
		UIUtil.SetLabel(this.label[4], 981016, null);
		UIUtil.SetLabel(this.label[5], 981018, null);
		UIUtil.SetLabel(this.label[6], 981064, null);
		UIUtil.SetLabel(this.label_Empty, 981014, null);
	}

	/// <summary>
	/// The delete and use callbacks receive (nUniqueID, count), the move callback receives the
	/// item's effect category, and the filter tabs pass an ITEM_FILTER_TYPE.
	/// </summary>
	public void Apply(Action<ITEM_FILTER_TYPE> _typeAction, Action<int, int> _deleteAction, Action<int, int> _useAction, Action<ITEM_EFFECT_CATEGORY> _moveAction)
	{
		this.typeAction = _typeAction;
		this.deleteAction = _deleteAction;
		this.useAction = _useAction;
		this.moveAction = _moveAction;
	}

	/// <summary>
	/// An empty list shows the empty state, disables the use button and returns before
	/// itemListDatas or the selection are touched, so SelectedItemData keeps its earlier value.
	/// </summary>
	public void Refresh(List<ItemData> dataList)
	{
		this.InitWrapItems();
		if (dataList.Count != 0)
		{
			this.label_Empty.gameObject.SetActive(false);
			this.SelectItemGroup.SetActive(true);
			this.nullItemGroup.SetActive(false);
		}
		else
		{
			this.label_Empty.gameObject.SetActive(true);
			this.SelectItemGroup.SetActive(false);
			this.nullItemGroup.SetActive(true);
			UIUtil.SetButtonEnable(this.button_UseBtn, false, null, null);
			UIUtil.SetLabel(this.label_SelectItemDesc, 981013, null);
			return;
		}
		this.itemListDatas = dataList;
		int groupCount = 0;
		int remainCount = 0;
		if (dataList != null && 0 < dataList.Count)
		{
			// With 12 items, groupCount is 2 and remainCount is 2. SetMaximumItem consumes indices
			// 0 to 9 and SetMinimumItem consumes 10 and 11, because curCount is shared by ref.
			groupCount = dataList.Count / this.wrapItemMaxCount;
			remainCount = dataList.Count % this.wrapItemMaxCount;
		}
		int curCount = 0;
		this.lstGroupDatas.Clear();
		this.SetMaximumItem(groupCount, ref curCount, dataList);
		this.SetMinimumItem(remainCount, ref curCount, dataList);
		this.uiWrapContent.onInitializeItem = new UIWrapContent.OnInitializeItem(this.SetWrapContent);
		// Rows use non-positive realIndex values. With 3 groups, minIndex is -2, and realIndex 0,
		// -1 and -2 map to groups 0, 1 and 2 in SetWrapContent.
		this.uiWrapContent.minIndex = -(this.lstGroupDatas.Count - 1);
		int i = 0;
		// Only the first five groups are bound here; later groups are bound by SetWrapContent as
		// widgets are recycled during scrolling.
		while (i < this.wrapItemMaxCount)
		{
			if (i >= this.lstGroupDatas.Count)
			{
				this.invenWrapItems[i].gameObject.SetActive(false);
			}
			else
			{
				this.invenWrapItems[i].gameObject.SetActive(true);
				this.invenWrapItems[i].Apply(this.lstGroupDatas[i]);
			}
			this.uiGrid.Reposition();
			i++;
		}
		this.uiWrapContent.SortBasedOnScrollMovement();
		this.uiScrollView.ResetPosition();
		// Scrolling is enabled only when there are three or more rows.
		this.uiScrollView.enabled = (3 <= this.lstGroupDatas.Count);
		// Resetting the panel position and clip offset puts the view back at the first row after
		// the list changes.
		this.uiPanel.transform.localPosition = Vector3.zero;
		this.uiPanel.clipOffset = Vector2.zero;
		this.uiPanel.Refresh();
		this.uiGrid.Reposition();
		this.SetDefaultSelect(dataList);
	}

	/// <summary>
	/// UIWrapContent calls this when a widget moves to a new realIndex. Out-of-range indices are
	/// skipped, leaving the widget's previous content. The highlight is reapplied because a
	/// recycled widget may still show an old selection.
	/// </summary>
	private void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
	{
		if (this.IsVilidWrapItem(realIndex))
		{
			go.GetComponent<InventoryWrapItemsUI>().Apply(this.lstGroupDatas[-realIndex]);
			this.SetSelected(this.SelectedItemData);
		}
	}

	private bool IsVilidWrapItem(int realIndex)
	{
		// realIndex is negated, so 0 or below is valid; for example, realIndex 1 becomes -1 and is
		// rejected.
		int index = -realIndex;
		return 0 <= index && index < this.lstGroupDatas.Count;
	}

	/// <summary>
	/// Builds groupCount full rows of wrapItemMaxCount items, advancing the shared curCount.
	/// </summary>
	private void SetMaximumItem(int groupCount, ref int curCount, List<ItemData> lstData)
	{
		if (0 < groupCount)
		{
			int i = 0;
			while (i < groupCount)
			{
				List<ItemData> list = new List<ItemData>();
				int j = 0;
				while (j < this.wrapItemMaxCount)
				{
					list.Add(lstData[curCount++]);
					j++;
				}
				this.lstGroupDatas.Add(list);
				i++;
			}
		}
	}

	/// <summary>
	/// Builds at most one partial row from the items left over after the full rows.
	/// </summary>
	private void SetMinimumItem(int remainCount, ref int curCount, List<ItemData> lstData)
	{
		if (0 < remainCount)
		{
			List<ItemData> list = new List<ItemData>();
			int i = 0;
			while (i < remainCount)
			{
				list.Add(lstData[curCount++]);
				i++;
			}
			this.lstGroupDatas.Add(list);
		}
	}

	/// <summary>
	/// Keeps the previous selection if the same object is still in the list; otherwise selects
	/// dataList[0]. Items with no table entry are logged and can never be matched. If several
	/// entries match, the last one wins.
	/// </summary>
	private void SetDefaultSelect(List<ItemData> dataList)
	{
		int selectIndex = -1;
		int i = 0;
		while (i < dataList.Count)
		{
			ItemTBLData data = ItemTBL.GetData(dataList[i].nItemID);
			if (data == null)
			{
				Debug.LogError(string.Format("검색실패 {0}", dataList[i].nItemID.ToString()));
			}
			else if (this.SelectedItemData != null && this.SelectedItemData == dataList[i])
			{
				selectIndex = i;
			}
			i++;
		}
		this.OnSelect((selectIndex != -1) ? dataList[selectIndex] : dataList[0]);
	}

	/// <summary>
	/// Every pooled row receives the data and decides its own highlight.
	/// </summary>
	public void SetSelected(ItemData data)
	{
		foreach (InventoryWrapItemsUI wrapItem in this.invenWrapItems)
		{
			wrapItem.SetSelected(data);
		}
	}

	public void OnSelect(ItemData data)
	{
		this.SelectedItemData = data;
		// The category here comes from the item's own nItemEffCategory, whereas OnUse reads
		// itemEffectCategory from the item table.
		ITEM_EFFECT_CATEGORY category = (ITEM_EFFECT_CATEGORY)data.nItemEffCategory;
		// The listed categories enable the use button, and every other category disables it.
		switch (category)
		{
		case ITEM_EFFECT_CATEGORY.PlayerPack:
		case ITEM_EFFECT_CATEGORY.SkillPack:
		case ITEM_EFFECT_CATEGORY.GameMoneyPack:
		case ITEM_EFFECT_CATEGORY.Package:
		case ITEM_EFFECT_CATEGORY.PlayerEquip:
		case ITEM_EFFECT_CATEGORY.Condition:
		case ITEM_EFFECT_CATEGORY.StaminaItem:
		case ITEM_EFFECT_CATEGORY.ExpItem:
		case ITEM_EFFECT_CATEGORY.VersusTicket:
		case ITEM_EFFECT_CATEGORY.QuickTicket:
		case ITEM_EFFECT_CATEGORY.RouletteGoldItem:
		case ITEM_EFFECT_CATEGORY.RouletteCashItem:
		case ITEM_EFFECT_CATEGORY.TeamChange:
		case ITEM_EFFECT_CATEGORY.HomerunTicket:
		case ITEM_EFFECT_CATEGORY.PlayerPack_Select:
		case ITEM_EFFECT_CATEGORY.CardPack_TeamSelect:
		case ITEM_EFFECT_CATEGORY.CardPack_Roster:
		case ITEM_EFFECT_CATEGORY.EquipUpgradeItem:
		case ITEM_EFFECT_CATEGORY.StaffPack:
		case ITEM_EFFECT_CATEGORY.PieceBox:
			UIUtil.SetButtonEnable(this.button_UseBtn, true, null, null);
			break;
		default:
			UIUtil.SetButtonEnable(this.button_UseBtn, false, null, null);
			break;
		}
		this.SetSelected(data);
		ItemTBLData itemData = ItemTBL.GetData(data.nItemID);
		// When the table has no entry, the title, description and icon keep whatever they showed
		// before.
		if (itemData != null)
		{
			UIUtil.SetLabel(this.label_SelectItemTitle, itemData.itemName, null);
			UIUtil.SetLabel(this.label_SelectItemDesc, itemData.itemDesc, null);
			if (this.itemUI != null)
			{
				this.itemUI.SetToolTip(Singleton<ItemToolTip>.Inst, false);
				this.itemUI.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0f));
				this.itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64), false);
				this.itemUI.Apply(new ItemUnit(data.nItemID, data.nStackCount), false);
			}
		}
		this.SetPlayerListBtn();
	}

	public void OnUse()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.SelectedItemData == null)
		{
			return;
		}
		ItemTBLData data = Utility.GetItemData(this.SelectedItemData.nItemID);
		if (data == null)
		{
			return;
		}
		// The count is capped at 5: a stack of 8 gives 5, and a stack of 3 gives 3.
		this.UseItemCount = ((this.SelectedItemData.nStackCount > 5) ? 5 : this.SelectedItemData.nStackCount);
		ITEM_EFFECT_CATEGORY category = (ITEM_EFFECT_CATEGORY)data.itemEffectCategory;
		switch (category)
		{
		// These packs are used up to the capped count in one call.
		case ITEM_EFFECT_CATEGORY.PlayerPack:
		case ITEM_EFFECT_CATEGORY.SkillPack:
		case ITEM_EFFECT_CATEGORY.GameMoneyPack:
		case ITEM_EFFECT_CATEGORY.StaffPack:
			this.useAction.Invoke(this.SelectedItemData.nUniqueID, this.UseItemCount);
			return;
		// These categories are always used one at a time.
		case ITEM_EFFECT_CATEGORY.Package:
		case ITEM_EFFECT_CATEGORY.PlayerPack_Select:
		case ITEM_EFFECT_CATEGORY.CardPack_TeamSelect:
		case ITEM_EFFECT_CATEGORY.CardPack_Roster:
			this.useAction.Invoke(this.SelectedItemData.nUniqueID, 1);
			return;
		// These categories are not consumed here. Confirming the dialog calls OnMove_Ok, which
		// hands the category to moveAction.
		case ITEM_EFFECT_CATEGORY.PlayerEquip:
		case ITEM_EFFECT_CATEGORY.EquipUpgradeItem:
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnMove_Ok), NotiType.Question, null, Utility.GetStringFormat(981032, new object[]
			{
				Utility.GetString(901051)
			}), Utility.GetStringFormat(900089, new object[0]), null, -1L, -1L, -1L);
			return;
		case ITEM_EFFECT_CATEGORY.Condition:
		case ITEM_EFFECT_CATEGORY.StaminaItem:
		case ITEM_EFFECT_CATEGORY.QuickTicket:
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnMove_Ok), NotiType.Question, null, Utility.GetStringFormat(981032, new object[]
			{
				Utility.GetString(911237)
			}), Utility.GetStringFormat(900089, new object[0]), null, -1L, -1L, -1L);
			return;
		case ITEM_EFFECT_CATEGORY.ExpItem:
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnMove_Ok), NotiType.Question, null, Utility.GetStringFormat(981032, new object[]
			{
				Utility.GetString(925001)
			}), Utility.GetStringFormat(900089, new object[0]), null, -1L, -1L, -1L);
			return;
		case ITEM_EFFECT_CATEGORY.VersusTicket:
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnMove_Ok), NotiType.Question, null, Utility.GetStringFormat(981032, new object[]
			{
				Utility.GetString(901006)
			}), Utility.GetStringFormat(900089, new object[0]), null, -1L, -1L, -1L);
			return;
		case ITEM_EFFECT_CATEGORY.RouletteGoldItem:
		case ITEM_EFFECT_CATEGORY.RouletteCashItem:
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnMove_Ok), NotiType.Question, null, Utility.GetStringFormat(981032, new object[]
			{
				Utility.GetString(936128)
			}), Utility.GetStringFormat(900089, new object[0]), null, -1L, -1L, -1L);
			return;
		case ITEM_EFFECT_CATEGORY.TeamChange:
			// TeamChange goes straight to the move callback without a dialog.
			this.OnMove_Ok(MsgID.Ok);
			return;
		case ITEM_EFFECT_CATEGORY.HomerunTicket:
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnMove_Ok), NotiType.Question, null, Utility.GetStringFormat(981032, new object[]
			{
				Utility.GetString(901008)
			}), Utility.GetStringFormat(900089, new object[0]), null, -1L, -1L, -1L);
			return;
		case ITEM_EFFECT_CATEGORY.PieceBox:
		{
			// When the active PlayerPiece event's number equals the item's effect value, the
			// pieces are used directly. Otherwise the user must confirm an exchange for gold.
			SpecialEvent specialEvent = Singleton<DynamicEventManager>.Inst.GetEventData<SpecialEvent>(DynamicEvent.Type.PlayerPiece);
			if (specialEvent != null && specialEvent.eventNum == data.itemEffectValue)
			{
				this.useAction.Invoke(this.SelectedItemData.nUniqueID, this.UseItemCount);
				return;
			}
			// The gold shown is the capped count times the per-piece value from GameCommonTBL; for
			// example, 3 pieces at 100 each shows 300.
			int gold = this.UseItemCount * GameCommonTBL.GetData(GameCommonData.PieceExchangeGold);
			MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnInvenUse_Ok), NotiType.Question, 0, 981020, 0, 0, -1L, (long)gold, -1L);
			return;
		}
		default:
			Debug.LogError("Unhandled item effect category : " + data.itemEffectCategory);
			return;
		}
	}

	/// <summary>
	/// The category is read again from the table through SelectedItemData, so the selection must
	/// not change while the dialog is open.
	/// </summary>
	private void OnMove_Ok(MsgID id)
	{
		if (id != MsgID.Ok)
		{
			return;
		}
		ItemTBLData itemData = Utility.GetItemData(this.SelectedItemData.nItemID);
		this.moveAction.Invoke((ITEM_EFFECT_CATEGORY)itemData.itemEffectCategory);
	}

	private void OnInvenUse_Ok(MsgID id)
	{
		if (id != MsgID.Ok)
		{
			return;
		}
		// The selection is cleared after use.
		this.useAction.Invoke(this.SelectedItemData.nUniqueID, this.UseItemCount);
		this.SelectedItemData = null;
	}

	public void OnDelete()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.SelectedItemData == null)
		{
			return;
		}
		ItemTBLData itemData = Utility.GetItemData(this.SelectedItemData.nItemID);
		if (itemData == null)
		{
			return;
		}
		// The dialog shows the full stack count, matching the amount that OnInvenDelete_Ok passes
		// on.
		MessageItemBoxExUI.OpenDialog(this.SelectedItemData.nItemID, (long)this.SelectedItemData.nStackCount, MsgType.OkCancel, new dgMsgInvoke(this.OnInvenDelete_Ok), NotiType.Question, string.Format("{0}{1}", Utility.GetString(981016), Utility.GetString(981017)), Utility.GetString(981021), null, null);
	}

	public void OnInvenDelete_Ok(MsgID id)
	{
		if (id != MsgID.Ok)
		{
			return;
		}
		// Delete always requests the whole stack, then clears the selection.
		this.deleteAction.Invoke(this.SelectedItemData.nUniqueID, this.SelectedItemData.nStackCount);
		this.SelectedItemData = null;
	}

	/// <summary>
	/// Each tab handler passes its filter type to the callback given to Apply.
	/// </summary>
	public void OnPackage()
	{
		this.typeAction.Invoke(ITEM_FILTER_TYPE.Package);
	}

	public void OnPlayer()
	{
		this.typeAction.Invoke(ITEM_FILTER_TYPE.RandomPack);
	}

	public void OnMoneyPack()
	{
		this.typeAction.Invoke(ITEM_FILTER_TYPE.MoneyPack);
	}

	public void OnItem()
	{
		this.typeAction.Invoke(ITEM_FILTER_TYPE.Item);
	}

	/// <summary>
	/// The button appears for market or roster player-list items, with the same label for both, and
	/// is hidden otherwise or when nothing is selected.
	/// </summary>
	private void SetPlayerListBtn()
	{
		if (this.SelectedItemData == null)
		{
			UIUtil.SetActive(this.btn_PlayerList, false);
			return;
		}
		if (Utility.IsMarketPlayerListItem(this.SelectedItemData.nItemID))
		{
			UIUtil.SetActive(this.btn_PlayerList, true);
			UIUtil.SetButton(this.btn_PlayerList, true, Utility.GetString(936428), null);
			return;
		}
		if (Utility.IsRosterPlayerListItem(this.SelectedItemData.nItemID))
		{
			UIUtil.SetActive(this.btn_PlayerList, true);
			UIUtil.SetButton(this.btn_PlayerList, true, Utility.GetString(936428), null);
			return;
		}
		UIUtil.SetActive(this.btn_PlayerList, false);
	}

	public void OnClick_PlayerList()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		// Opens the player list for the currently selected item id.
		PackagePlayerListBoxUI.Open(this.SelectedItemData.nItemID, 0, null);
	}

	public void OnClick_MoveEquipManage()
	{
		AppScene.Load(SceneType.TeamManageScene, 8, false);
	}
}
