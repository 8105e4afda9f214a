/*
 * Builds and maintains a grid of player cards taken from an object pool of one prefab. Init must
 * run first with a pool root, because Apply and Add spawn nothing until the pool exists. Apply
 * clears the grid and spawns one card per player, while Add and Remove change a single card. The
 * list lst mirrors the spawned cards and backs lookups, selection and info-group changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class PlayerInvenListUI
{
	[SerializeField]	UIGrid grid;
	[SerializeField]	GameObject prefab;
						GameObjectPool pool;

	/// <summary>
	/// Cards currently spawned, in spawn order; Contains, SetSelected and Apply_CardInfoGroup
	/// search only this list, not the grid's children.
	/// </summary>
	List<ListTypePlayerCardUI> lst = new List<ListTypePlayerCardUI>();

	public Vector3 cardScale { get; set; }

						
	public void Init(GameObject poolRoot)
	{
		if (pool == null) {
			if (prefab != null && poolRoot != null) {
				Init_ObjPool(poolRoot);
			}
		}
		// Init resets the scale on every call, so a cardScale set before Init is overwritten with
		// one.
		cardScale = Vector3.one;
	}
	void Init_ObjPool(GameObject poolRoot)
	{
		pool = GameObjectPool.MakeComponent(poolRoot, prefab, 12, 12);
	}
	
	public void Clear()
	{
		lst.Clear();
		if (pool != null) {
			// The grid's pooled children go back to the pool in one call, and lst is emptied first
			// so it no longer refers to them.
			pool.Remove(grid.gameObject);
		}
	}

	public void Apply(List<PlayerBase> datalst, CardUI.dgOnClickCard dgUID = null, TeamManage.PlayerInven.CardInfoGroup group = TeamManage.PlayerInven.CardInfoGroup.TypeA)
	{
		if (datalst == null) return; 
		// Clearing before spawning makes Apply replace the cards rather than append; a null list
		// returns early and leaves the old cards in place.
		Clear();
		Apply_RosterList(datalst, dgUID, group);

		grid.repositionNow = true;
	}
	void Apply_RosterList(List<PlayerBase> datalst, CardUI.dgOnClickCard dgUID, TeamManage.PlayerInven.CardInfoGroup group)
	{
		if (this.pool == null) {
			return;
		}

		GameObject go;
		foreach (PlayerBase pb in datalst) {			
			go = pool.AddChild(grid.gameObject);

			if (go != null) {
				Apply_Card( go, pb, dgUID, group );
			}
		}
	}
	void Apply_Card(GameObject go, PlayerBase pb, CardUI.dgOnClickCard dgUID, TeamManage.PlayerInven.CardInfoGroup group)
	{
		if (!go) {
			return;
		}

		ListTypePlayerCardUI card = go.GetComponent<ListTypePlayerCardUI>();
		if( !card ) {
			return;
		}

		card.onClickUID = dgUID;

		card.Apply( pb );
		// The scale is read when each card is spawned, so changing cardScale later does not
		// rescale existing cards.
		card.transform.localScale = cardScale;
		card.SetInfoGroup( group );
		
		card.SetSelected( false, Card.SelectType.Dest );

		lst.Add(card);
	}
	public void Apply_CardInfoGroup( TeamManage.PlayerInven.CardInfoGroup group )
	{
		foreach (ListTypePlayerCardUI card in lst) {
			card.SetInfoGroup( group );
		}
	}

	public void Add(PlayerBase pb, TeamManage.PlayerInven.CardInfoGroup group, CardUI.dgOnClickCard dg = null)
	{
		if (pool != null)
		{
			// A player whose uniqueID is already in lst is ignored, so Add never shows the same
			// player twice.
			if( Contains(pb.uniqueID) ) {
				return;
			}
			GameObject go = pool.AddChild( grid.gameObject );
			if( go ) {
				Apply_Card( go, pb, dg, group );
			}

			grid.repositionNow = true;
		}
	}
	
	public void Remove(int uid)
	{
		if (pool != null) {
			
			// The card is found by walking the grid's children and comparing playerBase.uniqueID,
			// but it is removed only when Contains finds the uid in lst.
			ListTypePlayerCardUI item = FindListItem(uid);

			if (Contains(uid)) {
				lst.Remove(item);

				pool.Delete( item.gameObject );
				grid.repositionNow = true;
			}
		}
	}
	
	bool Contains(int uid)
	{
		foreach (ListTypePlayerCardUI item in lst) {
			if (item.uniqueID == uid) {
				return true;
			}
		}
		return false;
	}

	ListTypePlayerCardUI FindListItem(int uID)
	{
		int index = 0;
		do {
			Transform t = grid.GetChild(index);
			if (t) {
				ListTypePlayerCardUI card = t.GetComponent<ListTypePlayerCardUI>();
				if( null != card ) {
					if (uID == card.playerBase.uniqueID) {
						return card; 
					}
				}
			}
			++index;
		}
		while (index < grid.transform.childCount);
		
		return null;
	}

	public void SetSelected(int uid, bool active)
	{
		foreach (ListTypePlayerCardUI item in lst) {
			if (item.uniqueID == uid) {
				item.SetSelected(active, Card.SelectType.Dest);
				// The loop stops at the first match, so only one card changes even if several
				// share the uid.
				break;
			}
		}
	}
	public void SetSelectedAll(bool active)
	{
		foreach (ListTypePlayerCardUI item in lst) {
			item.SetSelected(active, Card.SelectType.Dest);
		}
	}
}
