using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Card list of the trade screens: the cards come from a pool under the grid, a tap goes to the
/// click handler and a long press opens the card's detail through onDetail.
/// </summary>
[System.Serializable]
public class PlayerTradeListUI
{
	[SerializeField]	UIGrid grid;
	[SerializeField]	GameObject prefab;
						GameObjectPool pool;

	List<ListTypePlayerCardUI> lst = new List<ListTypePlayerCardUI>();

	public dgOnUIEventArg1 onDetail;

	public Vector3 cardScale { get; set; }

	public int count { get { return lst.Count; } }

	public void Init(GameObject poolRoot)
	{
		if (pool == null && prefab != null && poolRoot != null) {
			pool = GameObjectPool.MakeComponent(poolRoot, prefab, 12, 12);
		}
		cardScale = Vector3.one;
	}

	public void Clear()
	{
		lst.Clear();
		if (pool != null) {
			pool.Remove(grid.gameObject);
		}
	}

	/// <summary>
	/// Replaces the list; the cards whose uid is in selected start selected.
	/// </summary>
	public void Apply(List<PlayerBase> datalst, List<int> selected, CardUI.dgOnClickCard dgUID)
	{
		if (datalst == null) return;
		Clear();
		foreach (PlayerBase pb in datalst) {
			AddCard(pb, dgUID, selected != null && selected.Contains(pb.uniqueID));
		}
		if (grid != null) grid.repositionNow = true;
	}

	public void Add(PlayerBase pb, CardUI.dgOnClickCard dg)
	{
		if (pb == null || Contains(pb.uniqueID)) return;
		AddCard(pb, dg, false);
		if (grid != null) grid.repositionNow = true;
	}

	public void Remove(int uid)
	{
		ListTypePlayerCardUI item = lst.Find(card => card.uniqueID == uid);
		if (item == null) return;
		lst.Remove(item);
		if (pool != null) pool.Delete(item.gameObject);
		if (grid != null) grid.repositionNow = true;
	}

	bool Contains(int uid)
	{
		return lst.Exists(card => card.uniqueID == uid);
	}

	void AddCard(PlayerBase pb, CardUI.dgOnClickCard dgUID, bool selected)
	{
		if (pool == null) return;
		GameObject go = pool.AddChild(grid.gameObject);
		if (go == null) return;
		ListTypePlayerCardUI card = go.GetComponent<ListTypePlayerCardUI>();
		if (card == null) return;

		card.onClickUID = dgUID;
		card.onPressEvent = OnPressCard;
		card.Apply(pb);
		card.transform.localScale = cardScale;
		card.SetSelected(selected, Card.SelectType.Dest);
		lst.Add(card);
	}

	void OnPressCard(int uid)
	{
		if (onDetail != null) onDetail(uid);
	}
}
