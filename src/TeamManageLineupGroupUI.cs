using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lineup side of the roster screen: one card slot per lineup player in order (batting order
/// or pitching order), and the staff slots' selection object.
/// </summary>
public class TeamManageLineupGroupUI : UIBase
{
	public dgOnUIEventArg1 onClickCard;
	public dgOnUIEventArg1 onPressCard;
	public dgOnUIEvent onClickPlayerChange;
	public dgOnUIEvent onClickPositionChange;

	[SerializeField] UIGrid uiGrid;
	[SerializeField] GameObject prefab_Card;
	[SerializeField] GameObject goStaffSelect;

	GameObjectPool pool;
	List<TeamManageCardItem> lstCard = new List<TeamManageCardItem>();

	public override void Init()
	{
		base.Init();
		if (pool == null && prefab_Card != null)
			pool = GameObjectPool.MakeComponent(gameObject, prefab_Card, 10, 10);
	}

	public override void Clear()
	{
		base.Clear();
		if (pool != null && uiGrid != null)
			pool.Remove(uiGrid.gameObject);
		lstCard.Clear();
	}

	public void Apply(TeamManage.SetInfo setInfo, List<PlayerBase> lineupList)
	{
		Clear();
		if (pool == null || lineupList == null)
			return;

		for (int i = 0; i < lineupList.Count; ++i)
		{
			GameObject go = pool.AddChild(uiGrid.gameObject);
			if (go == null)
				continue;

			TeamManageCardItem card = go.GetComponent<TeamManageCardItem>();
			if (card == null)
				continue;

			card.onClickCard = OnClickCard;
			card.onPressCard = OnPressCard;
			card.onPlayerChangeEvent = OnClickPlayerChange;
			card.onPositionChangeEvent = OnClickPositionChange;
			card.Apply(setInfo, lineupList[i]);
			card.SetEndLine(i == lineupList.Count - 1);
			lstCard.Add(card);
		}

		uiGrid.Reposition();
	}

	/// <summary>
	/// Same players in the same slots: only the cards and the selection are updated.
	/// </summary>
	public void Adjust(TeamManage.SetInfo setInfo, List<PlayerBase> lineupList)
	{
		if (lineupList == null || lineupList.Count != lstCard.Count)
		{
			Apply(setInfo, lineupList);
			return;
		}

		for (int i = 0; i < lstCard.Count; ++i)
		{
			lstCard[i].Adjust(setInfo, lineupList[i]);
			lstCard[i].SetSelected(setInfo);
		}
	}

	public void CloseStaffSelectObject()
	{
		UIUtil.SetActive(goStaffSelect, false);
	}

	void OnClickCard(int uID)
	{
		if (onClickCard != null)
			onClickCard(uID);
	}

	void OnPressCard(int uID)
	{
		if (onPressCard != null)
			onPressCard(uID);
	}

	// The change buttons of the picked cards: swap the two players, or only their field positions.
	void OnClickPlayerChange()
	{
		if (onClickPlayerChange != null)
			onClickPlayerChange();
	}

	void OnClickPositionChange()
	{
		if (onClickPositionChange != null)
			onClickPositionChange();
	}
}
