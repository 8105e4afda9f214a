/*
 * Lists the players that can be registered against a material card, lets the user pick one, and
 * reports the result through the two callbacks. Apply fetches and sorts the candidates, splits
 * them into rows of wrapCount players, and fills a small fixed pool of row widgets in a wrapping
 * scroll view. While scrolling, the view refills those pooled widgets with the rows at the current
 * scroll position. The current pick is held in selectPlayerUID, where -1 means no pick. Init must
 * run before Apply, because Init creates the row data list.
 */
using System.Collections.Generic;
using UnityEngine;

public class LegendPlayerRegisterPossibleUI : UIBase
{
	public System.Action onClickCancel;
	public System.Action<int> onClickRegister;

	[SerializeField]
	Unit.StringUIs	stringUIs;
	[SerializeField]
	Unit.ScrollViewUI	scrollUI;
	[SerializeField]
	UIButtonEx	button_OK;

	[SerializeField]
	List<LegendPlayerRegisterListUI>	lstGroupUI;

	public int			selectPlayerUID = -1;
	List<PlayerBase>	lstPlayerBase;
	List<List<PlayerBase>>	lstPlayerGroupData;

	int	wrapCount = 5;
	int	minGroupCount = 3;

	public override void Init()
	{
		base.Init();
		lstPlayerGroupData = new List<List<PlayerBase>>();

		SetStaticUI();
	}

	public override void Clear()
	{
		base.Clear();

		lstGroupUI.Clear();
	}

	void SetStaticUI()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, Manage.Utility.GetString(940030));
		Unit.StringUIs.SetLabel(stringUIs, 1, Manage.Utility.GetString(900082));
		Unit.StringUIs.SetLabel(stringUIs, 2, Manage.Utility.GetString(900081));

	}

	public void Apply(PlayerMaterial material)
	{	
		List<PlayerBase> lst;
		if (material.cardType == CardType.FixEnchant)
			lst = Singleton<LegendManager>.Inst.GetRegisterPossibleList(material.data.playerID, material.data.fixEnchant);
		else
			lst = Singleton<LegendManager>.Inst.GetRegisterPossibleList(material);
		lst.Sort(SortPlayer);
		// Clears any earlier pick so the OK button starts disabled for the new list.
		selectPlayerUID = -1;

		// Ceiling division: 12 players with wrapCount 5 gives 2, then 3 groups, while 10 players
		// gives exactly 2.
		int groupCount = lst.Count / wrapCount;
		groupCount = lst.Count % wrapCount > 0 ? groupCount+1 : groupCount;

		lstPlayerBase = lst;

		ApplyPlayerGroupData(groupCount);
		ApplyPlayerGroupUI(groupCount);

		ApplyActiveOKButton();
		ApplyWrapContent();
	}

	void ApplyPlayerGroupData(int groupCount)
	{
		lstPlayerGroupData.Clear();

		int i = 0;
		int j = 0;

		List<PlayerBase> lst = null;

		// Fills the groups in sorted order with up to wrapCount players each, so only the last
		// group can be short; zero groups leaves the data empty.
		while (groupCount > j)
		{
			lst = new List<PlayerBase>();
			lstPlayerGroupData.Add(lst);

			int count = 0;
			while (wrapCount > count && lstPlayerBase.Count > i)
			{
				lst.Add(lstPlayerBase[i++]);
				count++;
			}

			j++;
		}
	}

	void ApplyPlayerGroupUI(int groupCount)
	{
		scrollUI.RemoveAll();

		lstGroupUI.Clear();

		LegendPlayerRegisterListUI ui = null;
		// The pool holds minGroupCount widgets, plus one spare when there are more groups, so rows
		// can wrap; 5 groups gives 4 widgets and 2 groups gives 3, and rows past the data are
		// given null.
		int size = minGroupCount < groupCount ? minGroupCount + 1 : minGroupCount;

		int idx = 0;

		while (size > idx)
		{
			ui = scrollUI.AddItem<LegendPlayerRegisterListUI>();
			if (ui != null)
			{
				if (lstPlayerGroupData.Count > idx)
					ui.Apply(lstPlayerGroupData[idx]);
				else
					ui.Apply(null);
				ui.onClickCard = OnClickCard;

				lstGroupUI.Add(ui);
			}

			++idx;
		}

		scrollUI.ResetPosition();
		scrollUI.Reposition();
	}

	void ApplyWrapContent()
	{
		// The scroll extent never drops below minGroupCount, so short lists still fill three rows.
		scrollUI.SetWrapContents( lstPlayerGroupData.Count > minGroupCount ? lstPlayerGroupData.Count : minGroupCount);
		scrollUI.onWrapUpdate = SetWrapContent;
		scrollUI.SortBasedOnScrollMovement();
	}

	void ApplyPlayerSelect()
	{
		foreach(LegendPlayerRegisterListUI ui in lstGroupUI)
		{
			// Stops at the first row that reports the selection as handled.
			if (ui.ApplyPlayerSelect(selectPlayerUID)) return;
		}
	}


	void ApplyActiveOKButton()
	{
		UIUtil.SetButtonEnable(button_OK, selectPlayerUID != -1);
	}

	/// <summary>
	/// wrapIndex picks the pooled widget and realIndex the data row; the selection is applied again
	/// because the widget now shows other players.
	/// </summary>
	void SetWrapContent(GameObject go, int wrapIndex, int realIndex)
	{
		if (lstPlayerGroupData.Count <= realIndex)
			lstGroupUI[wrapIndex].Apply(null);
		else
			lstGroupUI[wrapIndex].Apply(lstPlayerGroupData[realIndex]);

		ApplyPlayerSelect();
	}

	public void SetCardSelect()
	{
		foreach(LegendPlayerRegisterListUI ui in lstGroupUI)
		{
			ui.SetCardSelect(selectPlayerUID);
		}
	}

	public void Reset()
	{
		scrollUI.ResetPos();
		scrollUI.Reposition();
	}

	int SortPlayer(PlayerBase a, PlayerBase b)
	{
		// Arguments are swapped, so the roster order is reversed; name, overall and recency only
		// break ties.
		int result = Manage.Utility.CompareByRoster(b, a);

		if (result == 0)
			result = Manage.Utility.DesCompareByName(a, b);

		if (result == 0)
			result = Manage.Utility.CompareByOverRall_Down(a, b);

		if (result == 0)
			result = Manage.Utility.ComparePlayerLatest(a, b);

		return result;
	}

	public void OnClickCard(int UID)
	{
		// Clicking the selected card again clears the pick.
		if (selectPlayerUID == UID)
			selectPlayerUID = -1;
		else
			selectPlayerUID = UID;

		SetCardSelect();
		ApplyActiveOKButton();
	}

	public void OnClickCancel()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true);
		onClickCancel?.Invoke();
	}

	public void OnClickRegister()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);

		// With no pick, this shows a message instead of calling back.
		if (selectPlayerUID == -1)
		{
			MessageUI.Active(940031, -1f, true, false, null, true);
			return;
		}

		onClickRegister?.Invoke(selectPlayerUID);
	}
}
