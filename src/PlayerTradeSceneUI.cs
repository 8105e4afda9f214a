/*
 * Drives the player trade screen by wiring and forwarding calls to five serialized child panels:
 * roster list, target list, sort bar, info bar and suggestion list. Callers attach handlers
 * through write-only properties that store each handler on the child panel itself. Init must run
 * first so the lists pick up their detail handlers. After that, the Apply, Add, Remove and
 * SetSelected methods push roster players, target UIDs and info counts into the panels. The screen
 * keeps no trade state of its own. Player data lives in the panels or is looked up by UID.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTradeSceneUI : UIBase
{
	public delegate bool dgOnIsEvent();
	public dgOnIsEvent onBackScene;

	/// <summary>
	/// The detail delegates are copied into the lists before their Init. Assigning
	/// onDetailRosterList or onDetailTargetList after Init does not reach the lists.
	/// </summary>
	public override void Init()
	{
		if( null != rosterLst )
		{
			rosterLst.dgOnDetail = onDetailRosterList;
			rosterLst.Init();
		}

		if( null != targetLst )
		{
			targetLst.dgOnDetail = onDetailTargetList;
			targetLst.Init();
			targetLst.Setup();
		}

		if( null != sort ) sort.Init();
		if( null != info ) info.Init();

		if( null != rosterLst ) UIUtil.SetActive( rosterLst, true );
		if( null != targetLst ) UIUtil.SetActive( targetLst, true );
		if( null != sort ) UIUtil.SetActive( sort, true );
		if( null != info ) UIUtil.SetActive( info, true );

		if( null != suggest ) suggest.Init();
	}
	public override void Clear()
    {
        if (rosterLst != null)
        {
            rosterLst.Clear();
        }
        
        if (targetLst != null)
        {
            targetLst.Clear();
        }
        
        if (sort != null)
        {
            sort.Clear();
        }

        if (info != null)
        {
            info.Clear();
        }
    }

	public override bool Shuts()
	{
		return false;
	}


	public void OnClick_Back()
	{
		if( null != onBackScene ) onBackScene();
	}



	public void OpenPopupUI( int regCnt, int offerCnt, int totalOverallPoint, int averageOvall, PlayerTradePopupUI.OnClickTrade dg )
	{
		PlayerTradePopupUI.Open( offerCnt, totalOverallPoint, averageOvall, dg );
	}

	/// <summary>
	/// Data is applied only when showing. A hide call returns before Apply, so the list and
	/// callbacks are ignored.
	/// </summary>
	public void SetActive_SuggestUI( bool active, List<TradeSuggestData> lstData = null, System.Action<int> dgselect = null, System.Action<int> dgreoffer = null, bool reoffer = false )
	{
		suggest.SetActive( active );

		if( active == false ) return;

		suggest.Apply( lstData, dgselect, dgreoffer, reoffer );
	}

	/// <summary>
	/// The roster size is also handed to the target list, which uses it to set up its auto-select
	/// group.
	/// </summary>
	public void Apply_RosterList( List<PlayerBase> lst, List<int> lstSelectPlayer )
	{
		rosterLst.Apply( lst, lstSelectPlayer );
		targetLst.SetEnable_AutoSelectGroup( lst.Count );
	}
	/// <summary>
	/// The roster and sort panels are toggled in opposite directions. For example, true enables the
	/// roster and disables sorting.
	/// </summary>
	public void SetEnableEmptyGroup( bool enable )
	{
		rosterLst.SetEnable( enable );
		sort.SetEnable( !enable );
	}

	public void SetSelected_RosterList( int uid, bool active )
	{
		rosterLst.SetSelected( uid, active );
	}

	public void SetSelectedAll_RosterList( bool active )
	{
		rosterLst.SetSelectedAll( active );
	}

	/// <summary>
	/// Each UID is resolved to a card in order, so the list given to the target panel matches lst
	/// in length and order.
	/// </summary>
	public void Apply_TargetList( List<int> lst )
	{
		List<PlayerBase> dest = new List<PlayerBase>();

		for( int i=0; i<lst.Count; ++i )
		{
			dest.Add( Manage.Utility.FindPlayerCard( lst[i] ) );
		}

		targetLst.Apply( dest );
	}
	public void Add_TargetList( int uid )
	{
		targetLst.Add( Manage.Utility.FindPlayerCard( uid ) );
	}
	public void Remove_TargetList( int uid )
	{
		targetLst.Remove( uid );
	}

	public void SetActive_AutoSelectGroup( int selectCount )
	{
		targetLst.SetActive_AutoSelectGroup( selectCount );
	}

	public void Apply_Info( int suggestCnt, int minOverall, int maxOverall )
	{
		info.Apply( suggestCnt, minOverall, maxOverall );
	}

	public void Adjust( PlayerBase pb )
	{
		rosterLst.Adjust( pb );
	}

	[SerializeField] PlayerTradeRosterListUI rosterLst;
	[SerializeField] PlayerTradeTargetListUI targetLst;
	[SerializeField] PlayerTradeSortUI sort;
	[SerializeField] PlayerTradeInfoUI info;
	[SerializeField] PlayerTradeSuggestUI suggest;

	/// <summary>
	/// These setters store the handler on the child panel, so it cannot be read back here. Where
	/// the child is null-checked, a handler set while the child is missing is dropped.
	/// </summary>
	public CardUI.dgOnClickCard onClickCard_roster { set { if( null != rosterLst ) rosterLst.dgOnClickCard = value; } }
	public CardUI.dgOnClickCard onClickCard_target { set { if( null != targetLst ) targetLst.dgOnClickCard = value; } }
	public PlayerTradeTargetListUI.OnAutoSelect onClickAutoSelectThree { set{ if( null != targetLst ) targetLst.onAutoSelect_Three = value; } }
	public PlayerTradeTargetListUI.OnAutoSelect onClickAutoSelectSix { set{ if( null != targetLst ) targetLst.onAutoSelect_Six = value; } }
	public PlayerTradeTargetListUI.OnAutoSelect onClickAutoSelectNine { set{ if( null != targetLst ) targetLst.onAutoSelect_Nine = value; } }
	public PlayerTradeTargetListUI.OnClearSelelctList onClick_ClearSelectList { set{ if( null != targetLst ) targetLst.onClearSelelctList = value; } }
	public PlayerTradeInfoUI.OnClickTradeBtn onClickTradeBtn { set{ if( null != info ) info.onClickTradeBtn = value; } }
	public dgOnUIEventArg1 onClickSort { set{ sort.onClickSort = value; } }
	public dgOnUIEventArg1 onClickFilter { set{ sort.onClickFilter = value; } }

	/// <summary>
	/// These are read only inside Init, where they are handed to the two lists.
	/// </summary>
	public dgOnUIEventArg1 onDetailRosterList;
	public dgOnUIEventArg1 onDetailTargetList;
	public dgOnUIEvent onSout         { set{ rosterLst.dgOnScout = value; } }
	public dgOnUIEvent onShop { set{ rosterLst.dgOnShop = value; } }
	public dgOnUIEvent onClickAction;

	[SerializeField]
	GameObject goGuideGroup;
	public void SetActiveGuideGroup( bool isActive )
	{
		UIUtil.SetActive( goGuideGroup, isActive );
	}
}
