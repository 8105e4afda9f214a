/*
 * Drives the player inventory screen: the owning code pushes the current tab, cards, selection and
 * counts in through Apply, and the screen reports presses back only through its public delegates.
 * Tab and button presses play the menu sound before calling out, while card clicks are passed on
 * without a sound. The toggles never change the tab themselves: onChangeState asks the owner to
 * switch, and the owner is expected to call Apply again with the new state.
 */
using System.Collections.Generic;
using UnityEngine;
using TeamManage.PlayerInven;

/// <summary>
/// Screen of the player inventory: tabs for roster A, roster B and the players outside both, the
/// card list, the inventory count and the release and lock buttons.
/// </summary>
public class PlayerInvenSceneUI : UIBase
{
	public CardUI.dgOnClickCard onClickCard;
	public System.Action<ListState> onChangeState;
	public dgOnUIEvent onClickRelease;
	public dgOnUIEvent onClickLock;

	[SerializeField] PlayerInvenListUI uiList;
	[SerializeField] UILabel label_Count;
	[SerializeField] UIToggle toggle_RosterA;
	[SerializeField] UIToggle toggle_RosterB;
	[SerializeField] UIToggle toggle_NonRoster;

	/// <summary>
	/// The base class is set up before the card list, and the list receives this screen's game
	/// object.
	/// </summary>
	public override void Init()
	{
		base.Init();
		uiList.Init(gameObject);
	}

	/// <summary>
	/// Clears in the reverse order of Init: the list first, then the base.
	/// </summary>
	public override void Clear()
	{
		uiList.Clear();
		base.Clear();
	}

	/// <summary>
	/// Only the toggle matching state is switched on, so exactly one tab looks active. A toggle
	/// left unassigned is skipped.
	/// </summary>
	public void Apply(ListState state, List<PlayerBase> players, List<int> lstSelect, int count, int invenCount)
	{
		if (toggle_RosterA != null) toggle_RosterA.value = (state == ListState.RosterA);
		if (toggle_RosterB != null) toggle_RosterB.value = (state == ListState.RosterB);
		if (toggle_NonRoster != null) toggle_NonRoster.value = (state == ListState.NonRoster);

		// The selection marks are laid after the list is rebuilt, so they land on the new cards.
		// The count label reads count over invenCount, for example 45 and 60 show as "45/60".
		uiList.Apply(players, OnClickCard);
		foreach (int uid in lstSelect)
			uiList.SetSelected(uid, true);

		UIUtil.SetLabel(label_Count, string.Format("{0}/{1}", count, invenCount));
	}

	public void SetSelected(int uid, bool active)
	{
		uiList.SetSelected(uid, active);
	}

	/// <summary>
	/// The card list calls this with the clicked card's uid, and it is forwarded unchanged to
	/// onClickCard when one is set.
	/// </summary>
	void OnClickCard(int uID)
	{
		if (onClickCard != null)
			onClickCard(uID);
	}

	void ChangeState(ListState state)
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (onChangeState != null)
			onChangeState(state);
	}

	public void OnClickRosterA()	{ ChangeState(ListState.RosterA); }
	public void OnClickRosterB()	{ ChangeState(ListState.RosterB); }
	public void OnClickNonRoster()	{ ChangeState(ListState.NonRoster); }

	public void OnClickRelease()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (onClickRelease != null)
			onClickRelease();
	}

	public void OnClickLock()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if (onClickLock != null)
			onClickLock();
	}
}
