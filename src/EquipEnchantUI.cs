/*
 * Shows the equipment list returned by equipMgr.GetNoneEquips as a scrolling grid and lets the
 * player filter it, sort it and limit it to transcendable items; clicking an item opens an upgrade
 * box. Apply loads the list, and RefreshFilter then builds the filtered customDatas. RefreshSort
 * sorts that list in place, cuts it into rows of six in lstGroupDatas and feeds them to four
 * pooled row widgets that UIWrapContent recycles. The current filter and sort type live in
 * setInfo, which every refresh path reads, and isActiveTranscendFilter is a second filter on top
 * of it. Init must run before Apply, because it creates the pool, the row widgets, setInfo and
 * lstGroupDatas.
 */
using System;
using System.Collections.Generic;
using Equip;
using TeamManage.Equip;
using UnityEngine;

public class EquipEnchantUI : UIBase
{
	public Action<EquipBase> onSelectEquip;

	public Action<int, List<int>> onEquipEnchant;

	public Action<int, List<Net.GProtocol.TranscendItemInfo>> onEquipTransend;

	public dgOnUIEvent onClickFilterBox;

	public dgOnUIEvent onClickSortBox;

	public Action<EquipFilterType> onFilterType;

	public Action<EquipSortType> onSortType;

	[SerializeField]
	private UILabel label_EquipListTitle;

	[SerializeField]
	private UIToggleEx toggle_EnableUpgrade;

	[SerializeField]
	private UILabel label_EnableUpgrade;

	[SerializeField]
	private UIPanel uiPanel;

	[SerializeField]
	private UIScrollView uiScrollView;

	[SerializeField]
	private UIGrid uiGrid;

	[SerializeField]
	private UIWrapContent uiWrapContent;

	[SerializeField]
	private UILabel label_EmptyDesc;

	[SerializeField]
	private UILabel label_CurFilterName;

	[SerializeField]
	private UILabel label_CurSortName;

	public EquipManageEquipmentFilterBoxUI uiEquipFilterBox;

	public EquipManageEquipmentSortBoxUI uiEquipSortBox;

	private GameObjectPool goPoolWrap;

	/// <summary>
	/// Number of items in one row; ApplyList uses it to split customDatas into rows.
	/// </summary>
	private int wrapItemMaxCount = 6;

	/// <summary>
	/// Number of row widgets that are created once and then recycled however many rows exist.
	/// </summary>
	private int wrapLineMaxCount = 4;

	/// <summary>
	/// When true, only items whose isTranscend is set pass GetFilterDatas and SetEmptyDesc;
	/// OnClickTranscendFilter flips it and ResetUpgradeFilterToggle clears it.
	/// </summary>
	private bool isActiveTranscendFilter;

	public List<EquipUpgradeItemInfoWrapItemsUI> wrapItems { get; private set; }

	public List<EquipBase> itemListDatas { get; private set; }

	/// <summary>
	/// The filtered, then sorted, part of itemListDatas from which the rows are built.
	/// </summary>
	public List<EquipBase> customDatas { get; private set; }

	/// <summary>
	/// Rows of at most wrapItemMaxCount items; row r is shown when the wrap content asks for
	/// realIndex -r.
	/// </summary>
	public List<List<EquipBase>> lstGroupDatas { get; private set; }

	public EquipUpgrade.SetInfo setInfo { get; private set; }

	public EquipUpgrade.SetInfo setInfoClone { get; private set; }

	public EquipManager equipMgr => Singleton<EquipManager>.Inst;

	public override void Init()
	{
		base.Init();
		SetStaticUI();
		goPoolWrap = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(Module1.ki<string>(466152182u))), wrapItemMaxCount, wrapItemMaxCount);
		if (goPoolWrap != null)
		{
			if (wrapItems == null)
			{
				wrapItems = new List<EquipUpgradeItemInfoWrapItemsUI>();
			}
			// Builds wrapLineMaxCount row widgets under uiWrapContent, hidden until ApplyList
			// fills them; an item click in any row goes to OnClickOpenUpgradeBox.
			for (int i = 0; wrapLineMaxCount > i; i++)
			{
				wrapItems.Add(goPoolWrap.AddChild(uiWrapContent.gameObject).GetComponent<EquipUpgradeItemInfoWrapItemsUI>());
				wrapItems[i].gameObject.SetActive(value: false);
				wrapItems[i].onClickItem = OnClickOpenUpgradeBox;
				wrapItems[i].Init();
			}
		}
		// setInfo is only created when missing, so the chosen filter and sort survive later Apply
		// calls.
		if (setInfo == null)
		{
			setInfo = new EquipUpgrade.SetInfo(false);
		}
		if (lstGroupDatas == null)
		{
			lstGroupDatas = new List<List<EquipBase>>();
		}
		if (uiEquipFilterBox != null)
		{
			uiEquipFilterBox.Init();
			uiEquipFilterBox.onClickEquipmentFilter = OnEquipFilter;
		}
		if (uiEquipSortBox != null)
		{
			uiEquipSortBox.Init();
			uiEquipSortBox.onClickEquipmentSort = OnEquipSort;
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	private void ClearPool()
	{
		if (wrapItems == null)
		{
			wrapItems = new List<EquipUpgradeItemInfoWrapItemsUI>();
		}
	}

	/// <summary>
	/// Clears the toggle's look and the flag together so they stay in step; filter changes and
	/// Apply call it, sort changes don't.
	/// </summary>
	private void ResetUpgradeFilterToggle()
	{
		toggle_EnableUpgrade.value = false;
		isActiveTranscendFilter = false;
		UIUtil.SetLabel(label_EnableUpgrade, 929152);
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(label_EnableUpgrade, 929152);
		UIUtil.SetLabel(label_EquipListTitle, 929153);
	}

	/// <summary>
	/// itemListDatas must be loaded before GetFilterDatas runs, since that method reads it.
	/// </summary>
	public void Apply()
	{
		ResetUpgradeFilterToggle();
		ClearPool();
		setInfoClone = setInfo;
		itemListDatas = equipMgr.GetNoneEquips();
		customDatas = GetFilterDatas(setInfo);
		RefreshFilter(setInfo);
	}

	private void ApplyList()
	{
		if (customDatas != null)
		{
			lstGroupDatas.Clear();
			// Full rows come first, then one partial row, sharing curCount so no item is skipped
			// or repeated. Example: 14 items give fullRowCount 2 and remainCount 2.
			int fullRowCount = customDatas.Count / wrapItemMaxCount;
			int remainCount = customDatas.Count % wrapItemMaxCount;
			int curCount = 0;
			SetMaximumItem(fullRowCount, ref curCount, customDatas);
			SetMinimumItem(remainCount, ref curCount, customDatas);
			// Widgets past the last row are hidden; 14 items give 3 rows, so the fourth widget is
			// turned off.
			for (int i = 0; i < wrapLineMaxCount; i++)
			{
				if (lstGroupDatas.Count > i)
				{
					wrapItems[i].gameObject.SetActive(value: true);
					wrapItems[i].Apply(lstGroupDatas[i]);
				}
				else
				{
					wrapItems[i].gameObject.SetActive(value: false);
					uiGrid.Reposition();
				}
			}
			// Wrap indexes run downward from 0, so with 3 rows minIndex is -2; SetWrapContent
			// negates realIndex to find the row.
			uiWrapContent.minIndex = -(lstGroupDatas.Count - 1);
			uiWrapContent.onInitializeItem = SetWrapContent;
			uiWrapContent.SortBasedOnScrollMovement();
			uiScrollView.ResetPosition();
			// Scrolling is switched on only when there are at least three rows.
			uiScrollView.enabled = (3 <= lstGroupDatas.Count);
			// Puts the panel and its clip offset back at the origin so a rebuilt list doesn't keep
			// the old scroll position.
			uiPanel.transform.localPosition = Vector3.zero;
			uiPanel.clipOffset = Vector2.zero;
			uiPanel.Refresh();
			uiGrid.Reposition();
		}
	}

	private void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
	{
		if (IsVilidWrapItem(realIndex))
		{
			go.GetComponent<EquipUpgradeItemInfoWrapItemsUI>().Apply(lstGroupDatas[-realIndex]);
		}
	}

	/// <summary>
	/// Accepts only realIndex values that map to an existing row: with 3 rows, 0 to -2 pass, while
	/// 1 and -3 fail.
	/// </summary>
	private bool IsVilidWrapItem(int realIndex)
	{
		int rowIndex = -realIndex;
		if (0 <= rowIndex && rowIndex < lstGroupDatas.Count)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds groupCount full rows and moves curCount forward; the caller gets groupCount by integer
	/// division, so no index goes past the end of lstData.
	/// </summary>
	private void SetMaximumItem(int groupCount, ref int curCount, List<EquipBase> lstData)
	{
		if (0 < groupCount)
		{
			for (int i = 0; i < groupCount; i++)
			{
				List<EquipBase> list = new List<EquipBase>();
				for (int j = 0; j < wrapItemMaxCount; j++)
				{
					list.Add(lstData[curCount++]);
				}
				lstGroupDatas.Add(list);
			}
		}
	}

	/// <summary>
	/// Adds the leftover items as one shorter row after the full rows.
	/// </summary>
	private void SetMinimumItem(int remainCount, ref int curCount, List<EquipBase> lstData)
	{
		if (0 < remainCount)
		{
			List<EquipBase> list = new List<EquipBase>();
			for (int i = 0; i < remainCount; i++)
			{
				list.Add(lstData[curCount++]);
			}
			lstGroupDatas.Add(list);
		}
	}

	/// <summary>
	/// Shows the toggle's animation only when at least one item passes the current setInfo filter
	/// and is transcendable, whatever the toggle's state.
	/// </summary>
	private void SetEffectByEnableTranscend()
	{
		bool hasTranscendable = false;
		if (itemListDatas != null && itemListDatas.Count > 0)
		{
			foreach (EquipBase current in itemListDatas)
			{
				if (Utility.IsFilter(setInfo, current) && current.isTranscend)
				{
					hasTranscendable = true;
					break;
				}
			}
		}
		Animation animation = GameObjectUtil.FindChildInComponent<Animation>(toggle_EnableUpgrade.transform);
		if (animation != null)
		{
			UIUtil.SetActive(animation.gameObject, hasTranscendable);
		}
	}

	/// <summary>
	/// Uses the same test as GetFilterDatas and shows the empty label only when no item passes; the
	/// label text depends on the transcend flag.
	/// </summary>
	private void SetEmptyDesc()
	{
		bool active = true;
		if (itemListDatas != null && itemListDatas.Count > 0)
		{
			foreach (EquipBase current in itemListDatas)
			{
				if (Utility.IsFilter(setInfo, current) && ((!isActiveTranscendFilter) || current.isTranscend))
				{
					active = false;
					break;
				}
			}
		}
		UIUtil.SetActive(label_EmptyDesc, active);
		UIUtil.SetLabel(label_EmptyDesc, (!isActiveTranscendFilter) ? 929199 : 929198);
	}

	public void Refresh()
	{
		Apply();
	}

	/// <summary>
	/// Sorts customDatas in place, so the caller must set customDatas first; the labels, the rows,
	/// the hint and the empty text are then updated in that order.
	/// </summary>
	public void RefreshSort(EquipUpgrade.SetInfo setInfo)
	{
		SetCurrFilterSort(setInfo);
		GetSortList(setInfo);
		ApplyList();
		SetEffectByEnableTranscend();
		SetEmptyDesc();
	}

	public void RefreshFilter(EquipUpgrade.SetInfo setInfo)
	{
		ClearPool();
		customDatas = GetFilterDatas(setInfo);
		RefreshSort(setInfo);
	}

	private void SetCurrFilterSort(EquipUpgrade.SetInfo setInfo)
	{
		UIUtil.SetLabel(label_CurFilterName, Utility.GetCurFilterName(setInfo));
		UIUtil.SetLabel(label_CurSortName, Utility.GetCurSortName(setInfo));
	}

	/// <summary>
	/// Returns without sorting when itemListDatas is null or empty; sort types with no case of
	/// their own use CompareHigh, the same as Default.
	/// </summary>
	private void GetSortList(EquipUpgrade.SetInfo setInfo)
	{
		if (itemListDatas == null)
		{
			return;
		}
		EquipSortType equipSortType = setInfo.equipSortType;
		if (itemListDatas.Count <= 0)
		{
			return;
		}
		if (equipSortType == EquipSortType.Default)
		{
			customDatas.Sort(EquipBase.CompareHigh);
			return;
		}
		if (equipSortType == EquipSortType.Latest)
		{
			customDatas.Sort(EquipBase.CompareLatest);
			return;
		}
		if (equipSortType == EquipSortType.Low)
		{
			customDatas.Sort(EquipBase.CompareLow);
			return;
		}
		customDatas.Sort(EquipBase.CompareHigh);
	}

	/// <summary>
	/// Always returns a new list, which is empty when itemListDatas is null or empty.
	/// </summary>
	private List<EquipBase> GetFilterDatas(EquipUpgrade.SetInfo setInfo)
	{
		List<EquipBase> list = new List<EquipBase>();
		if (itemListDatas != null && itemListDatas.Count > 0)
		{
			foreach (EquipBase current in itemListDatas)
			{
				if (Utility.IsFilter(setInfo, current))
				{
					if (isActiveTranscendFilter)
					{
						if (current.isTranscend)
						{
							list.Add(current);
						}
					}
					else
					{
						list.Add(current);
					}
				}
			}
			return list;
		}
		return list;
	}

	public void OnClickFilterBoxOpen()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		uiEquipFilterBox.Apply(setInfo.equipFilterType);
	}

	public void OnClickSortBoxOpen()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		uiEquipSortBox.Apply(setInfo.equipSortType);
	}

	public void OnCloseBox()
	{
		uiEquipFilterBox.CloseFilterUI();
		uiEquipSortBox.CloseSortUI();
	}

	/// <summary>
	/// Picking the current filter type does nothing; a new type also turns the transcend toggle off
	/// before filtering again.
	/// </summary>
	public void OnEquipFilter(EquipFilterType type)
	{
		if (setInfo.equipFilterType == type)
		{
			return;
		}
		ResetUpgradeFilterToggle();
		setInfo.SetEquipFilterType(type);
		ClearPool();
		customDatas = GetFilterDatas(setInfo);
		RefreshSort(setInfo);
	}

	/// <summary>
	/// A sort change keeps the transcend flag but still filters again from itemListDatas before
	/// sorting.
	/// </summary>
	public void OnEquipSort(EquipSortType type)
	{
		if (setInfo.equipSortType == type)
		{
			return;
		}
		setInfo.SetEquipSortType(type);
		ClearPool();
		customDatas = GetFilterDatas(setInfo);
		RefreshSort(setInfo);
	}

	/// <summary>
	/// Flips the flag and updates the label, then filters again with setInfo unchanged.
	/// </summary>
	public void OnClickTranscendFilter()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		isActiveTranscendFilter = !isActiveTranscendFilter;
		UIUtil.SetLabel(label_EnableUpgrade, (!isActiveTranscendFilter) ? 929152 : 929175);
		RefreshFilter(setInfo);
	}

	/// <summary>
	/// Passes on the enchant and transcend callbacks that the owner of this UI assigned.
	/// </summary>
	private void OnClickOpenUpgradeBox(EquipBase itemData)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		EquipItemUpgradeBoxUI.Open(itemData, onEquipEnchant, onEquipTransend);
	}
}
