/*
 * Runs the auction detail search popup. It fills a search-criteria object held by AuctionManager
 * from three inputs: a position pad, three wheels for kind, year and team, and a name field with a
 * suggestion list. Pressing Search hands that object to a callback the caller supplies. Open
 * activates the popup, stores the callback and calls Apply. Apply clears the criteria and wires
 * the pad and wheels only once per instance, so reopening keeps earlier choices.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AuctionDetailSearchBoxUI : UIBase
{
	// ---------------------------------------------------------------------------------
	#region Unit Edit 

	[SerializeField]	private Unit.StringUIs	stringUIs;

	[SerializeField]	private UIInput					uiSearchInput;
	[SerializeField]	private AuctionPlayerSearchListUI	uiPlayerSearchList;

	[SerializeField]	private AuctionDetailSearchPadUI	uiPad;
	[SerializeField]	private AuctionDetailSearchWrapUI	uiWarp;
	
	#endregion
	#region Property
	// ---------------------------------------------------------------------------------

	public dgAuctionSearchInfo	onClickSearch { get; set; }

	/// <summary>
	/// Each access reads the singleton's object, so every edit here lands in AuctionManager's
	/// criteria rather than in popup-local state.
	/// </summary>
	private Auction.SearchInfo	searchInfo	{ get { return Singleton<AuctionManager>.Inst.searchInfo; } }


	/// <summary>
	/// Set by the first Apply so that later Open calls skip clearing and rewiring.
	/// </summary>
	private bool	bLoaded;

	#endregion


	// ---------------------------------------------------------------------------------
	#region Init & Open & Close
	// ---------------------------------------------------------------------------------

	public override void Init ()
	{
		base.Init();

		Initialize();
		if (null != uiPad)				uiPad.Init();
	}

	public override void Clear ()
	{
		base.Clear();

		if (null != uiPad)				uiPad.Clear();
	}

	public static AuctionDetailSearchBoxUI	Open ( dgAuctionSearchInfo onSearch )
	{
		AuctionDetailSearchBoxUI	a	= MainUI.ActiveUI<AuctionDetailSearchBoxUI>(UI.AuctionDetailSearchPopupUI, new UIResc("Prefabs/UI/Shop/Auction/AuctionDetailSearchBox"), true, false);
		if (null != a)
		{
			a.onClickSearch = onSearch;
			// The callback is assigned before Apply, so it is already in place once the pad and
			// wheels are wired.
			a.Apply ();
		}

		return a;
	}

	public static void Close ()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		MainUI.InactiveUI<AuctionDetailSearchBoxUI>(UI.AuctionDetailSearchPopupUI);
	}

	public override bool	Shuts()
	{	
		Close ();

		return	true;
	}

	#endregion

	// ---------------------------------------------------------------------------------
	#region Initialize
	// ---------------------------------------------------------------------------------

	public	bool	Initialize()
	{
		// Slots 0 to 5 of stringUIs receive text by numeric text id.
		Unit.StringUIs.SetLabel(stringUIs, 0, 933063);		

		Unit.StringUIs.SetLabel(stringUIs, 1, 933064);		


		Unit.StringUIs.SetLabel(stringUIs, 2, 900402);		


		Unit.StringUIs.SetLabel(stringUIs, 3, 900403);		// 포지션
		Unit.StringUIs.SetLabel(stringUIs, 4, 933060);		// 리그
		Unit.StringUIs.SetLabel(stringUIs, 5, 933114);		// 팀
		

		if (null != uiPad)					uiPad.Init();
		if (null != uiPlayerSearchList)		uiPlayerSearchList.Init();
		// Picking a suggestion routes back into OnSelectSearchListName, which fills the input and
		// hides the list.
		if (null != uiPlayerSearchList)		uiPlayerSearchList.onClickPlayer   = OnSelectSearchListName;

		return	true;
	}

	public		void	Apply ()
	{
		if (false == bLoaded)
		{
			bLoaded		= true;

			// The criteria are cleared before the pad and wheels are set up, so any values those
			// steps write are not wiped afterwards.
			searchInfo.Clear ();

			SetPadUI ();	
			SetWrapUI ();

			SetInputUI();
		}
	}


	private		void	SetInputUI ()
	{
		searchInfo.name	= string.Empty;
	}

	private		void	SetPadUI ()
	{
		// 켜지지 않을 때 .
		if (null != uiPad)
		{		
			uiPad. Apply(OnClickPadPosition);	
		}
		else
		{
			// Without a pad the criteria still carry every position, so the search is not narrowed
			// by position.
			searchInfo.AllPositionSelect();
		}
	}

	private		void	SetWrapUI ()
	{

		// The wheels report centre changes through these three handlers, which write kind, year
		// and team into searchInfo.
		uiWarp.onCenterType		= SelectKind;
		uiWarp.onCenterYear		= SelectYear;
		uiWarp.onCenterTeam		= SelectTeam;
		
		uiWarp.Init ();

		uiWarp.SetWrapYear();	
		uiWarp.SetWrapType();	
		uiWarp.SetWrapTeam();	
	}
	
	#endregion

	// ---------------------------------------------------------------------------------
	#region Apply Event
	// ---------------------------------------------------------------------------------

	public		void	OnInputName (UIInput input)
	{
		// Trimming means surrounding spaces don't count toward the suggestion length limit: " ab "
		// is measured as 2 characters.
		searchInfo.name = input.value.Trim();
		CheckPlayerSearchList ();
	}

	private		void	OnClickPadPosition (PlayerPositionPadKeyUI.KeyType keyType, bool value)
	{
		PlayerPosition	position;
		switch (keyType)
		{
		// All on selects every position; All off empties the list, which the pad sends before a
		// single key so that key starts a fresh list.
		case PlayerPositionPadKeyUI.KeyType.All:
			if (value)	searchInfo.AllPositionSelect();
			else		searchInfo.lstPosition.Clear();
			break;

		default:
			// A single key is converted to its position code, which is added when the key is on
			// and removed when it is off.
			position	= PlayerPositionPadKeyUI.ConvertBy (keyType);

			if (value)	searchInfo.lstPosition.Add((int)position);
			else		searchInfo.lstPosition.Remove((int)position);
			break;

		case PlayerPositionPadKeyUI.KeyType.All_P:
		{
			App.Utility.Assert(value);
			// All_P replaces the list with exactly the codes 10, 11 and 12.
			searchInfo.ClearPosition();
			searchInfo.lstPosition.Add(10);
			searchInfo.lstPosition.Add(11);
			searchInfo.lstPosition.Add(12);
			
		}	break;

		case PlayerPositionPadKeyUI.KeyType.All_B:
		{
			App.Utility.Assert(value);
			// All_B is the complement of All_P: every position except 10, 11 and 12.
			searchInfo.AllPositionSelect();
			searchInfo.lstPosition.Remove(10);
			searchInfo.lstPosition.Remove(11);
			searchInfo.lstPosition.Remove(12);
			
		}	break;
		}
	}

	private		void	SelectKind (int type)	{	searchInfo.kind	= type;	}

	private		void	SelectYear (int year)	{	searchInfo.year	= year;	}
	private		void	SelectTeam (int team)	
	{	
		// The league comes from the wheel's current league selection. Team 0 selects all of that
		// league's teams; any other value leaves just that one team.
		searchInfo.league = uiWarp.selectLeague;

		if(0 == team)
		{
			searchInfo.AllTeamSelectByLeague (uiWarp.selectLeague);
			return;
		}

		searchInfo.lstTeam.Clear();
		searchInfo.lstTeam.Add(team);	
	}

	#endregion

	// ---------------------------------------------------------------------------------
	#region Button Event
	// ---------------------------------------------------------------------------------

	public void OnClickSearch ()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// Hiding through SetActive instead of Close avoids the cancel sound that Close plays.
		SetActive(false);

		// The callback receives the same object AuctionManager holds, not a snapshot.
		if (null != onClickSearch)	onClickSearch(searchInfo);
	}

	public void OnClickClose ()
	{
		Close ();
	}

	#endregion

	// ---------------------------------------------------------------------------------
	#region Search Method
	// ---------------------------------------------------------------------------------

	private	void	CheckPlayerSearchList ()
	{
		if (null == uiPlayerSearchList)	return;

		// Korean and Japanese names need 2 characters before suggestions show, others 3. For
		// example, "Ki" under English is 2 < 3, so the list is hidden with an empty query.
		int	limit	= 0;

		switch (GameSetting.Name_Language)
		{
			// goto case makes Korean share the Japanese branch.
			case GameSetting.LANGUAGE.KOR:	goto case GameSetting.LANGUAGE.JPN;
			case GameSetting.LANGUAGE.JPN:				limit	= 2;	break;	
			case GameSetting.LANGUAGE.ENG:				limit	= 3;	break;			
			default:									limit	= 3;	break;
		}

		if (searchInfo.name.Length >= limit)	uiPlayerSearchList.Apply(true, searchInfo.name);
		else									uiPlayerSearchList.Apply(false, string.Empty);
	}

	private void	OnSelectSearchListName(string name)
	{
		searchInfo.name = name;
		
		if (null != uiSearchInput)		uiSearchInput.Set (name, false);
		// The list is hidden once a name is chosen, so it doesn't stay open over the filled input.
		if (null != uiPlayerSearchList)	uiPlayerSearchList.Apply(false, string.Empty);
	}


	#endregion
}
