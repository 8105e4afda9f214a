/*
 * Fills a pooled grid with the player cards a package can give. Open activates the UI and calls
 * Apply. Apply either shows the team selector for a team-select pack or lists the item's players
 * directly. Each selector change goes to OnChangeTeam, which sets the team label, rebuilds the
 * grid and passes the team to the opener's callback, once Apply has installed it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the players a package can give (its market list or its roster list). A team-select pack
/// lists the item of one team at a time; moving to another team tells the opener which one.
/// </summary>
public class PackagePlayerListBoxUI : UIBase
{
	[SerializeField] GameObject go_TeamGroup;
	[SerializeField] UILabel label_TeamItemName;
	[SerializeField] UIScrollView uiScroll;
	[SerializeField] UIGrid uiGrid;

	GameObjectPool pool;

	Selector<RuleTeamItemData> teamSelector = new Selector<RuleTeamItemData>(IndexUtil.Type.curcle);

	Action<RuleTeamItemData> onChangeTeam = null;

	public override void Init()
	{
		base.Init();

		// The card pool is made once in Init and reused by every Apply.
		pool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("PackagePlayerCardItemUI")), 20, 10);
	}

	public override void Clear()
	{
		teamSelector.Clear();
		onChangeTeam = null;

		base.Clear();
	}

	public override bool Shuts()
	{
		OnClickClose();
		// Shuts closes the box and always reports true.
		return true;
	}

	public void Apply(int itemID, int teamNO, Action<RuleTeamItemData> onChange)
	{
		// The team shown first is the opener's own, so it is not reported back.
		onChangeTeam = null;

		ItemTBLData itemData = ItemTBL.GetData(itemID);
		// Only a select-team card pack gets a team list, keyed by its itemEffectValue. Anything
		// else lists the item itself.
		List<RuleTeamItemData> teamList = (itemData != null && itemData.IsSelectTeamCardPack()) ? RuleTeamItemListTBL.GetDataList(itemData.itemEffectValue) : null;

		if (teamList != null && teamList.Count > 0)
		{
			UIUtil.SetActive(go_TeamGroup, true);

			// FindIndex gives −1 when the team is not in the list, and Max turns that into the
			// first team. For example, the default teamNO of 0 falls back to index 0 unless some
			// entry has teamNO 0.
			int selIndex = Mathf.Max(0, teamList.FindIndex(data => data.teamNO == teamNO));
			teamSelector.Apply(teamList, OnChangeTeam);
			teamSelector.SetChange(selIndex);
		}
		else
		{
			teamSelector.Clear();
			UIUtil.SetActive(go_TeamGroup, false);

			ApplyPlayers(itemID);
		}

		// The callback is installed only after the first SetChange, so only later left and right
		// moves report a team to the opener.
		onChangeTeam = onChange;
	}

	void ApplyPlayers(int itemID)
	{
		// All cards are returned to the pool first, so cards from the previous team do not remain.
		pool.Remove(uiGrid.gameObject);

		List<PlayerBase> players;
		// The market list is tried first and the roster list is the fallback. If players stays
		// null, the grid is left empty.
		if (!Manage.Utility.GetMarketPlayerList(itemID, out players))
			Manage.Utility.GetRosterPlayerList(itemID, out players);

		if (players != null)
		{
			for (int i = 0; i < players.Count; ++i)
			{
				GameObject go = pool.AddChild(uiGrid.gameObject);
				if (go == null)
					continue;

				go.GetComponent<PackagePlayerCardItemUI>().Apply(players[i]);
			}
		}

		// Reposition runs after all cards are added, and the scroll view then resets to its start.
		uiGrid.Reposition();
		uiScroll.ResetPosition();
	}

	void OnChangeTeam(RuleTeamItemData data)
	{
		UIUtil.SetLabel(label_TeamItemName, Manage.Utility.GetItemName(data.itemID));
		ApplyPlayers(data.itemID);

		if (onChangeTeam != null)
			onChangeTeam(data);
	}

	public void OnClickLeftTeam()
	{
		// One step back in the team list; the selector then calls OnChangeTeam for the new team.
		teamSelector.AddChange(-1);
	}

	public void OnClickRightTeam()
	{
		teamSelector.AddChange(1);
	}

	public void OnClickClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		SetActive(false);
	}

	public static void Open(int itemID, int teamNO = 0, Action<RuleTeamItemData> onChange = null)
	{
		PackagePlayerListBoxUI ui = MainUI.ActiveUI<PackagePlayerListBoxUI>(UI.PackagePlayerListBoxUI, new UIResc("PackagePlayerListBoxUI"));
		if (ui != null)
			ui.Apply(itemID, teamNO, onChange);
	}
}
