/*
 * Shows a grid of legend player cards filtered by one of three tabs (release, team or position)
 * and an index picked in a combo box. Init builds the card pool, sets the static labels and
 * prepares the combo box hidden. Apply then rebuilds the cards, updates the combo button text and
 * sets the notice mark from the shared currentTab and selectedIdx pair. Tab clicks and combo
 * selections change that pair and call Apply again. Card clicks are forwarded out through
 * onClickLegendCard.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Legend;

public class LegendMainSceneUI : UIBase
{
	/// <summary>
	/// Invoked with the clicked card's legendUID; each card's own callback is routed here through
	/// OnClickLegendCard.
	/// </summary>
	public Action<int> onClickLegendCard;

	/// <summary>
	/// Created only in Init, and ApplyCardUI uses it without a null check, so Init has to run
	/// before Apply.
	/// </summary>
	public GameObjectPool goPool { get; private set; }

	[SerializeField] Unit.StringUIs uiStrings;
	[SerializeField] UIScrollView		uiScrollView;
	[SerializeField] UIGrid				uiGrid;
	[SerializeField] UILabel			label_EmptyDesc;

	/// <summary>
	/// Together with selectedIdx this forms the active filter.
	/// </summary>
	FilterType currentTab = FilterType.Release;

	[SerializeField] UIToggle[] uiToggleTab;

	[SerializeField] LegendComboSelectBoxUI			uiComboBox;
	[SerializeField] UIButton							button_SelectType;

	[SerializeField] GameObject go_NoticeMark;

	[SerializeField] List<LegendPlayerCardItemUI>		lstCardUI = new List<LegendPlayerCardItemUI>();

	/// <summary>
	/// Read from the table on every access; Apply only checks it for null, not for being empty.
	/// </summary>
	List<LegendPlayerTBLData>	lstPlayerTBLData	{ get { return LegendPlayerListTBL.GetDataList(); } }

	/// <summary>
	/// Its meaning depends on currentTab: a release index, a team number, or a position number that
	/// is cast to PlayerPosition.
	/// </summary>
	int		selectedIdx = 1;

	#region UIBase Method
	public override void Init ()
	{
		base.Init();

		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("UI/Game/Legend_Main/00_Legend_LibraryCardItem")), buffer: 10, loadingBuffer: 1);

		Unit.StringUIs.SetLabel(uiStrings, 0, 940055);
		Unit.StringUIs.SetLabel(uiStrings, 1, 940056);
		Unit.StringUIs.SetLabel(uiStrings, 2, 940057);
		Unit.StringUIs.SetLabel(uiStrings, 3, 940051);

		UIUtil.SetActive(label_EmptyDesc, false);
		UIUtil.SetLabel(label_EmptyDesc, 940058, null);

		// The combo box is filled with the current filter but stays hidden until
		// OnClickComboBoxOpen shows it.
		SetItemFilterComboBox(false, currentTab, selectedIdx);
	}

	public override bool Shuts ()
	{
		return base.Shuts ();
	}

	public override void Clear ()
	{
		base.Clear ();
	}
	#endregion


	#region Apply
	public void Apply()
	{
		if(lstPlayerTBLData == null)	{	return;	}

		ApplyCardUI();
		ApplyComboBoxInfo();
		SetActiveNoticeMark();
	}

	void ApplyCardUI()
	{
		// Returns the previous cards under the grid to the pool first, so repeated Apply calls do
		// not stack cards.
		goPool.Remove(uiGrid.gameObject);
		lstCardUI.Clear();

		List<LegendPlayerTBLData> lstData = new List<LegendPlayerTBLData>();
		FilterType type = currentTab;
		// For any other tab value lstData stays empty, which shows label_EmptyDesc.
		if(type == FilterType.Position)			{	lstData = Manage.Utility.GetLegendPlayerTBLDataByPosNo(selectedIdx);	}
		else if(type == FilterType.Team	)		{	lstData = Manage.Utility.GetLegendPlayerTBLDataByTeamNo(selectedIdx);	}
		else if(type == FilterType.Release)		{	lstData = Manage.Utility.GetLegendPlayerTBLDataByIndex(selectedIdx);	}

		for(int i = 0; i < lstData.Count; i++)
		{
			GameObject goCard = goPool.AddChild(uiGrid.gameObject);
			if(goCard == null)	{	continue;	}
			LegendPlayerCardItemUI uiLegendCard = goCard.GetComponent<LegendPlayerCardItemUI>();
			// legendUID must be set before Apply(playerID), because the card looks up its card and
			// material info by it.
			uiLegendCard.legendUID = lstData[i].legendUID;
			uiLegendCard.onClickLegendCard = OnClickLegendCard;
			uiLegendCard.Apply(lstData[i].playerID);
			lstCardUI.Add(uiLegendCard);
		}

		// Runs after every child is added; ResetPosition then scrolls the view back to its start.
		uiGrid.Reposition();

		UIUtil.SetActive(label_EmptyDesc, lstData.Count == 0);

		uiScrollView.ResetPosition();
	}

	public void OnClickLegendCard(int legendUID)
	{
		if(onClickLegendCard != null)	{	onClickLegendCard(legendUID);	}
	}

	void ApplyComboBoxInfo()
	{
		if(uiComboBox != null)	{	uiComboBox.Apply(currentTab, selectedIdx);	}

		// Stays 0 when the table has no row for selectedIdx.
		int stringID = 0;
		FilterType type = currentTab;
		if(type == FilterType.Release)			{	LegendLaunchTBLData launchData	= LegendLaunchTBL.GetData(selectedIdx);				if(launchData	!= null)	{	stringID = launchData	.stringDescID;	}	}
		else if(type == FilterType.Team)		{	TeamGroupData		teamData	= TeamGroupTBL.		GetData(selectedIdx);				if(teamData		!= null)	{	stringID = teamData		.teamNameShortNo;}	}
		else if(type == FilterType.Position)	{	PlayerDefinePositionIdData	posData = PlayerDefinePositionIdTBL.GetData((PlayerPosition)selectedIdx);	if(posData		!= null)	{	stringID = posData		.stringID;		}	}

		SetSelectItemType(stringID);
	}

	void SetSelectItemType(int stringID)
	{
		UIUtil.SetButton(button_SelectType, true, stringID);
	}

	void SetActiveNoticeMark()
	{
		bool bActive = Manage.Utility.CheckLegendMaterialRegist(currentTab, selectedIdx);
		UIUtil.SetActive(go_NoticeMark, bActive);
	}

	void SetItemFilterComboBox(bool bActive, FilterType type, int selIdx)
	{
		if(uiComboBox != null)
		{
			uiComboBox.Apply(type, selIdx);
			uiComboBox.SetActive(bActive);
			// Reassigned on every call, so the combo box always reports back to OnSelect_ComboBox.
			uiComboBox.onSelectCombo = OnSelect_ComboBox;
		}
	}
	#endregion


	#region OnClick_
	public void OnClick_ReleaseTab()
	{
		// Clicking the tab that is already active does nothing.
		if(currentTab != FilterType.Release)
		{
			currentTab = FilterType.Release;	selectedIdx = 1;	Apply();
		}
	}
	public void OnClick_TeamTab()
	{
		if(currentTab != FilterType.Team)
		{
			currentTab = FilterType.Team;		selectedIdx = 1;	Apply();
		}
	}
	public void OnClick_PositionTab()
	{
		if(currentTab != FilterType.Position)
		{
			// Position starts at index 10, while Release and Team start at 1.
			currentTab = FilterType.Position;	selectedIdx = 10;	Apply();
		}
	}

	public void OnClickComboBoxOpen()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		SetItemFilterComboBox(true, currentTab, selectedIdx);
	}

	void OnSelect_ComboBox(int index)
	{
		if(uiComboBox != null)		{	uiComboBox.OnClose();	}
		// Apply runs even when the same index is chosen again, so reselecting refreshes the list.
		if(selectedIdx != index)	{	selectedIdx = index;	}
		Apply();
	}

	#endregion
}
