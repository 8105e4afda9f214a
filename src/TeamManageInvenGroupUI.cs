using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inventory side of the roster screen: the players outside this roster that may come into
/// the lineup, sorted and filtered as the screen asks.
/// </summary>
public class TeamManageInvenGroupUI : UIBase
{
	public dgOnUIEventArg1 onClickCard;
	public dgOnUIEventArg1 onPressCard;

	[SerializeField] UIGrid uiGrid;
	[SerializeField] GameObject prefab_Card;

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

	public void Apply(TeamManage.SetInfo setInfo, List<PlayerBase> invenList)
	{
		Clear();
		if (pool == null || invenList == null)
			return;

		for (int i = 0; i < invenList.Count; ++i)
		{
			GameObject go = pool.AddChild(uiGrid.gameObject);
			if (go == null)
				continue;

			TeamManageCardItem card = go.GetComponent<TeamManageCardItem>();
			if (card == null)
				continue;

			card.onClickCard = OnClickCard;
			card.onPressCard = OnPressCard;
			card.Apply(setInfo, invenList[i]);
			lstCard.Add(card);
		}

		uiGrid.Reposition();
	}

	/// <summary>
	/// Same players in the same places: only the cards and the selection are updated.
	/// </summary>
	public void Adjust(TeamManage.SetInfo setInfo, List<PlayerBase> invenList)
	{
		if (invenList == null || invenList.Count != lstCard.Count)
		{
			Apply(setInfo, invenList);
			return;
		}

		for (int i = 0; i < lstCard.Count; ++i)
		{
			lstCard[i].Adjust(setInfo, invenList[i]);
			lstCard[i].SetSelected(setInfo);
		}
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
}
