using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The players that may be offered in a trade, as pooled small cards keyed by uniqueID. With no
/// players it shows an empty group whose buttons lead to scouting or the shop.
/// </summary>
public class PlayerTradeRosterListUI : UIBase
{
	public CardUI.dgOnClickCard dgOnClickCard;
	public dgOnUIEventArg1 dgOnDetail;
	public dgOnUIEvent dgOnScout;
	public dgOnUIEvent dgOnShop;

	[SerializeField] UIScrollView uiScroll;
	[SerializeField] UIGrid uiGrid;
	[SerializeField] GameObject emptyGroup;

	GameObjectPool go_Pool;
	Dictionary<int, SmallCardItem> dicCard = new Dictionary<int, SmallCardItem>();

	public int count { get { return dicCard.Count; } }

	/// <summary>
	/// The pool is made only once, so Init may run more than once.
	/// </summary>
	public override void Init()
	{
		base.Init();
		if (go_Pool == null)
			go_Pool = GameObjectPool.MakeComponent(gameObject, AppResc.smallCardPrefab.gameObject, 12, 12);
	}

	public override void Clear()
	{
		base.Clear();
		if (go_Pool != null)
			go_Pool.Remove(uiGrid.gameObject);
		dicCard.Clear();
	}

	/// <summary>
	/// Rebuilds the list; the players whose uniqueID is in lstSelectPlayer are shown selected.
	/// </summary>
	public void Apply(List<PlayerBase> lst, List<int> lstSelectPlayer)
	{
		Clear();

		if (lst != null)
		{
			for (int i = 0; i < lst.Count; ++i)
			{
				SmallCardItem card = SetCard(lst[i]);
				if (card != null && lstSelectPlayer != null && lstSelectPlayer.Contains(card.uniqueID))
					card.SetSelected(true, Card.SelectType.Dest);
			}
		}

		if (uiGrid != null)
			uiGrid.Reposition();
		if (uiScroll != null)
			uiScroll.ResetPosition();
	}

	public void Adjust(PlayerBase pb)
	{
		if (pb == null)
			return;

		SmallCardItem card;
		if (dicCard.TryGetValue(pb.uniqueID, out card))
			card.Adjust(pb);
	}

	public void SetSelected(int uid, bool active)
	{
		SmallCardItem card;
		if (dicCard.TryGetValue(uid, out card))
			card.SetSelected(active, Card.SelectType.Dest);
	}

	public void SetSelectedAll(bool active)
	{
		foreach (var v in dicCard)
			v.Value.SetSelected(active, Card.SelectType.Dest);
	}

	/// <summary>
	/// True shows the empty group in place of the list.
	/// </summary>
	public void SetEnable(bool enable)
	{
		UIUtil.SetActive(emptyGroup, enable);
		UIUtil.SetActive(uiScroll, !enable);
	}

	SmallCardItem SetCard(PlayerBase pb)
	{
		if (go_Pool == null || pb == null || dicCard.ContainsKey(pb.uniqueID))
			return null;

		GameObject go = go_Pool.AddChild(uiGrid.gameObject);
		if (go == null)
			return null;

		SmallCardItem card = go.GetComponent<SmallCardItem>();
		if (card == null)
			return null;

		card.onClickUID = OnClickCard;
		card.onPressEvent = OnClickDetail;
		card.Apply(pb);
		dicCard.Add(pb.uniqueID, card);
		return card;
	}

	void OnClickCard(int uID)
	{
		if (dgOnClickCard != null)
			dgOnClickCard(uID);
	}

	void OnClickDetail(int uID)
	{
		if (dgOnDetail != null)
			dgOnDetail(uID);
	}

	public void OnClickScout()
	{
		if (dgOnScout != null)
			dgOnScout();
	}

	public void OnClickShop()
	{
		if (dgOnShop != null)
			dgOnShop();
	}
}
