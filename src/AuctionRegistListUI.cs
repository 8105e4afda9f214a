/*
 * Fills a scroll view with one item per player card, sorted with Manage.Utility.CompareByPrice,
 * and passes item clicks on to outside handlers. When an item is picked for listing, a copy of its
 * info is kept in refreshInfo before onClickRegistItem runs. Init creates the item pool, and Clear
 * empties the view and removes the "AuctionRegistListUI" refresh entry.
 */
using UnityEngine;
using System.Collections.Generic;

using Auction;
/// <summary>
/// 경매 등록 리스트 ui
/// UseScrollView
/// </summary>
public class AuctionRegistListUI : UIBase
{
	#region Variables (Inspector)
	[SerializeField]
	private Unit.ScrollViewUI uiRegistList;
	#endregion

	public Unit.ScrollViewUI uiList
	{
		get { return uiRegistList; }
	}

	public dgOnUIEventArg1 onClickDetail{ get ; set ; }

	/// <summary>
	/// 선택한 등록정보
	/// </summary>
	private DefaultRegistInfo refreshInfo;
	public dgAuctionRegistPlayer onClickRegistItem{ get ; set ; }

	#region 유니티로직
	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		base.Init();

		if( refreshInfo == null)
		{
			// Created only once, so repeated Init calls keep the same instance, which
			// OnClickRegistItem clears and fills again.
			refreshInfo = new Auction.DefaultRegistInfo();
		}
		
		uiRegistList.MakeGameObjectPool( 30, 5);
	}

	/// <summary>
	/// 제거
	/// </summary>
	public override void Clear()
	{
		base.Clear();

		uiRegistList.RemoveAll();
		RefreshUI.Remove("AuctionRegistListUI");
	}
	#endregion 유니티 로직

	public void Apply( List<PlayerBase> lstPlayerBase)
	{
		// An empty list returns early and leaves any items already shown in place.
		if( lstPlayerBase.Count < 1)
			return;

		// List.Sort reorders the caller's list in place.
		lstPlayerBase.Sort( Manage.Utility.CompareByPrice);
		SetInvenRegistList( lstPlayerBase);
	}

	public void ClearList()
	{
		uiRegistList.RemoveAll();
	}

	private void SetInvenRegistList( List<PlayerBase> lstPlayerBase)
	{
		uiRegistList.RemoveAll();

		AuctionListItemUI	uiItem;
		int i = 0;

		while( i < lstPlayerBase.Count)
		{
			// A null entry or a failed AddItem ends the method at once. The remaining entries are
			// not added and ResetPosition is not reached.
			if( lstPlayerBase[ i] == null)
				return;

			uiItem = uiRegistList.AddItem<AuctionListItemUI>();
			if( uiItem == null)
				return;

			uiItem.onClickDetail = OnClickDetail;
			uiItem.onClickRegistItem = OnClickRegistItem;
			uiItem.ApplyRegistListItem( lstPlayerBase[ i]);

			uiRegistList.Reposition();

			i++;
		}

		// grid를 reset
		uiRegistList.ResetPosition();
	}

	/// <summary>
	/// item 클릭
	/// </summary>
	public void OnClickRegistItem( DefaultRegistInfo info)
	{
		// The info is copied rather than kept as a reference, so refreshInfo keeps its values even
		// if the item's data changes later.
		refreshInfo.Clear();
		refreshInfo.Copy( info);

		if( onClickRegistItem != null)
		{
			onClickRegistItem( info);
		}
	}

	public void OnClickDetail( int uniqueID)
	{
		if( onClickDetail != null)
		{
			onClickDetail( uniqueID);
		}
	}

	/// <summary>
	/// 경매 등록 ui의 data refresh
	/// </summary>
	private void RefreshInfo()
	{
		if( onClickRegistItem != null)
		{
			onClickRegistItem( refreshInfo);
		}
	}
}
