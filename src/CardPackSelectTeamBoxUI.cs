using System.Collections.Generic;
using UnityEngine;
using Manage;

public class CardPackSelectTeamBoxUI : UIBase
{
	[SerializeField]
	SelectedItemInfoUI	uiItemInfo;

	[SerializeField]
	Unit.StringUIs	stringUIs;

	SmallBoxBaseFrameUI		uiBoxFrame	= null;

	/// <summary>
	/// Holds the team entries for the current item and passes each selection change to
	/// OnChangeData; the left and right buttons step it by one entry.
	/// </summary>
	Selector<RuleTeamItemData>	teamSelector = new Selector<RuleTeamItemData>(IndexUtil.Type.curcle);

	System.Action<int>			onClickOK	= null;	// process = OnOK(select teamNO)

	int			useItemID	= 0;
	/// <summary>
	/// Team number passed to the OK callback. It starts as the number given to Apply and is
	/// overwritten on every selection change.
	/// </summary>
	int			selTeamNO	= 0;

	[System.Serializable]
	public class SelectedItemInfoUI
	{
		//--------------------------------
		/// SelectedItemUI

		[SerializeField]
		Unit.ItemUnitUI		itemUI;

		[SerializeField]
		UILabel		label_ItemName;

		[SerializeField]
		UILabel		label_Desc;

		[SerializeField]
		UILabel		label_Quetion;

		[SerializeField]
		UIButton	btn_PlayerList;


		//------------------------------------
		/// SelectedItemUI

		public void Init()
		{
		}

		public void Clear()
		{
		}

		public void SetItemInfo(RuleTeamItemData data)
		{
			// The labels and icon are filled only when the item is in the table, but the
			// player-list button is set either way.
			ItemTBLData	itemData	= ItemTBL.GetData(data.itemID);

			if (itemData != null)
			{
				UIUtil.SetLabel(label_ItemName, Utility.GetItemName(itemData.uID));
				UIUtil.SetLabel(label_Desc, Utility.GetString(itemData.itemDesc));

				if (itemUI != null)
				{
					itemUI.SetToolTip(null, setTooltip:false);
					itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128), setTooltip:false);
					itemUI.Apply(new ItemUnit(data.itemID), setTooltip:false);
				}
			}

			SetPlayerListBtn(data.itemID);
		}

		void SetPlayerListBtn(int itemID)
		{
			// The button is shown only for market or roster player-list items; every other item
			// hides it.
			if (Utility.IsMarketPlayerListItem(itemID) || Utility.IsRosterPlayerListItem(itemID))
			{
				UIUtil.SetActive(btn_PlayerList, true);
				UIUtil.SetButton(btn_PlayerList, true, Utility.GetString(936428));
			}
			else
			{
				UIUtil.SetActive(btn_PlayerList, false);
			}
		}
	}

	//--------------------------------------
	/// UIBase

	public static CardPackSelectTeamBoxUI Open(int itemID, int teamNO, System.Action<int> onOK)
	{
		CardPackSelectTeamBoxUI	ui	= MainUI.ActiveUI<CardPackSelectTeamBoxUI>(UI.CardPackSelectTeamBoxUI, new UIResc(AppResc.uiCardPackSelectTeamBoxUI), true);

		if (ui != null)
		{
			ui.onClickOK = onOK;

			ui.Apply(itemID, teamNO, onOK);
		}
		return	null;
	}

	public static void	Close()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		MainUI.InactiveUI<CardPackSelectTeamBoxUI>(UI.CardPackSelectTeamBoxUI);
	}

	public override void	Init()
	{
		base.Init();

		uiItemInfo.Init();

		// Cached here and cleared in Clear, so SetTitle skips the title when this component is
		// absent.
		uiBoxFrame = gameObject.GetComponent<SmallBoxBaseFrameUI>();

		Unit.StringUIs.SetLabel(stringUIs, 0, 936465);

		Unit.StringUIs.SetLabel(stringUIs, 1, 936466);
	}

	
	public override void	Clear()
	{
		// Resetting the selector and dropping the callback keeps a later OK press from reaching a
		// caller whose box was already cleared.
		teamSelector.Clear();

		uiItemInfo.Clear();
		uiBoxFrame = null;

		onClickOK = null;

		base.Clear();
	}

	public override bool	Shuts()
	{
		Close();

		return	true;
	}

	//------------------------------------
	/// interface

	public void	Apply(int itemID, int teamNO, System.Action<int> onOK)
	{
		this.onClickOK	= onOK;

		useItemID	= itemID;
		selTeamNO	= teamNO;

		// selTeamNO is stored before SetTeamList, because the selection made there may overwrite
		// it through OnChangeData.
		SetTitle(itemID);

		SetTeamList(itemID, teamNO);
	}

	void SetTitle(int itemID)
	{
		const int TitleStringID = 936464;

		if (uiBoxFrame != null)
		{
			ItemTBLData	itemData	= ItemTBL.GetData(itemID);

			uiBoxFrame.SetTitleString(itemData != null ? itemData.itemName : TitleStringID);
		}
	}

	void	SetTeamList(int itemID, int teamNO)
	{
		List<RuleTeamItemData>	teamItemDataList	= null;
		int						selIndex			= 0;

		ItemTBLData	item	= ItemTBL.GetData(itemID);

		// The item's effect value chooses which team list is loaded.
		teamItemDataList	= RuleTeamItemListTBL.GetDataList(item.itemEffectValue);

		// Searches for the entry whose team matches teamNO. If nothing matches or the list is
		// null, index 0 is kept: for teams 3, 7, 9, teamNO 7 gives index 1 and teamNO 5 gives 0.
		if (teamItemDataList != null)
		{
			for (int i=0; i < teamItemDataList.Count; i++)
			{
				if (teamItemDataList[i].teamNO == teamNO)
				{
					selIndex	= i;
					break;
				}
			}
		}
		teamSelector.Apply(teamItemDataList, OnChangeData);

		// OnChangeData is the handler registered just above, so selTeamNO and the info panel are
		// set from this selection.
		teamSelector.SetChange(selIndex);
	}

	void OnChangeData(RuleTeamItemData data)
	{
		if (data == null)	return;

		selTeamNO	= data.teamNO;

		uiItemInfo.SetItemInfo(data);
	}

	void	OnChangeDataByListBox(RuleTeamItemData data)
	{
		if (data == null)	return;

		// The info panel and selTeamNO are refreshed only when the selector accepts the entry
		// picked in the player list box.
		if (teamSelector.SetChange(data))
		{
			OnChangeData(data);
		}
	}

	//--------------------------------------
	/// UI callback

	public void	OnClickOK()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// The box is hidden before the callback runs, and the callback receives the team number
		// that is currently selected.
		SetActive(false);

		if (onClickOK != null)
		{
			onClickOK(selTeamNO);
		}
	}

	public void	OnClickClose()
	{
		Close();
	}

	public void		OnClickLeftTeam()
	{
		teamSelector.AddChange(-1);
	}

	public void		OnClickRightTeam()
	{
		teamSelector.AddChange(1);
	}

	public void		OnClickPlayerList()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		// Passing OnChangeDataByListBox lets a team picked in the list box move this box's
		// selection as well.
		PackagePlayerListBoxUI.Open(useItemID, selTeamNO, OnChangeDataByListBox);
	}
}
