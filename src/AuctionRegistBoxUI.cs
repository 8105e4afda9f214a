/*
 * Shows a popup for putting a player card up for auction or re-listing it, and lets the user set a
 * price on a number pad. Open activates the popup and calls Apply, which copies the listing data,
 * fills the same-player list, sets the title, builds the card and prepares the pad. Pad presses
 * then change info.userPrice. The register button checks the minimum price and stores info in
 * AuctionManager, then opens a confirmation popup. On Ok, the fee and the listing count are
 * checked, the popup closes, and onClickRegist receives the re-register flag and info.
 */
using UnityEngine;
using System.Collections.Generic;
using Auction;

/// <summary>
/// 경매등록 팝업 UI
/// TBoxUI
/// </summary>
public class AuctionRegistBoxUI : UIBase
{
	#region Variables (Inspector)

	[SerializeField]
	private Unit.StringUIs				stringUIs;
	[SerializeField]
	private BoxBaseFrameUI				uiBoxFrame;
	[SerializeField]
	private AuctionRegistPadUI			uiPad;
	[SerializeField]
	private AuctionRegistUserPriceUI	uiUserPrice;
	[SerializeField]
	private AuctionRegistSamePlayerListUI	uiSamePlayerList;
	[SerializeField]
	private GameObject					prefab_Card;
	[SerializeField]
	private GameObject					goCardRoot;

	#endregion

	#region System
	/// <summary>
	/// Price step taken from the table for minPrice; every typed digit count is multiplied by it.
	/// </summary>
	private int				unitPrice;
	/// <summary>
	/// Number typed so far on the pad, in units of unitPrice; 0 means nothing has been typed.
	/// </summary>
	private long			currPrice;

	// 재등록
	private bool			bReregist;
	#endregion

	// 경매 등록정보
	private DefaultRegistInfo			info = new DefaultRegistInfo();
	/// <summary>
	/// Listing entries for this player, copied from the caller; filtered into enchantLstInfo by
	/// enchant and rank.
	/// </summary>
	private List<DefaultInfo>			lstInfo = new List<DefaultInfo>();
	private List<DefaultInfo>			enchantLstInfo = new List<DefaultInfo>();

	public CardUI	uiCard{ get; private set; }
	public dgAuctionRegistComplete	onClickRegist{ get ; set ; }

	private RegistInfo auctionRegistInfo
	{
		// Shared listing state; OnClickRegist writes the chosen info here before the confirmation
		// popup opens.
		get { return Singleton<AuctionManager>.Inst.registInfo; }
	}

	#region 유니티 로직
	/// <summary>
	/// 초기화
	/// </summary>
	public override void Init()
	{
		base.Init();

		Initialize();
	}

	/// <summary>
	/// 제거
	/// </summary>
	public override void Clear()
	{
		base.Clear();
	}
	/// <summary>
	/// 닫기.
	/// </summary>
	/// <returns></returns>
	public override bool Shuts()
	{
		Close();
		return true;
	}
	#endregion

	#region 데이터 세팅
	private bool Initialize()
	{
		Unit.StringUIs.SetLabel(stringUIs, 0, 933071);
		Unit.StringUIs.SetLabel(stringUIs, 1, 933068);
		Unit.StringUIs.SetLabel(stringUIs, 2, 933067);
		Unit.StringUIs.SetLabel(stringUIs, 3, 933072);
		Unit.StringUIs.SetLabel(stringUIs, 4, 933073);
		Unit.StringUIs.SetLabel(stringUIs, 5, 933074);
		Unit.StringUIs.SetLabel(stringUIs, 6, 933066);
		Unit.StringUIs.SetLabel(stringUIs, 7, 933066);
		Unit.StringUIs.SetLabel(stringUIs, 8, 933075);
		Unit.StringUIs.SetLabel(stringUIs, 9, 933009);
		Unit.StringUIs.SetLabel(stringUIs, 10, 933010);
		Unit.StringUIs.SetLabel(stringUIs, 11, 933011);
		Unit.StringUIs.SetLabel(stringUIs, 12, 933012);

        return true;
	}

	/// <summary>
	/// 카드id, 등록정보 데이터set한후 ui set
	/// </summary>
	public void Apply( int uID, bool isReregist, DefaultRegistInfo info, List<DefaultInfo> lstInfo)
	{
		// Hooked before the list is filled, so changes made in the same-player list re-filter
		// through RefreshSameList.
		uiSamePlayerList.onClickChange	= RefreshSameList;

		// 기초데이터 셋팅
		bReregist = isReregist;
		// Must run first, since the later steps read info, lstInfo and unitPrice.
		CopyData( info, lstInfo);

		SetSamePlayerList();
		SetBoxName( isReregist);
		SetCardInfo( uID);
		SetPadUI();
		SetUserPriceUI( isReregist);
	}

	private void CopyData( DefaultRegistInfo info, List<DefaultInfo> lstInfo)
	{
		// Resets the typed number so a reopened popup starts with an empty entry.
		currPrice = 0;

		unitPrice = MarketSalePriceRangeTBL.GetPriceUnit( info.minPrice);

		// The caller's info and list are copied into this object's own fields, so later changes to
		// the caller's list do not alter what is shown.
		this.info.Copy( info);
		this.lstInfo.Clear();

		int i = 0;
		while( i < lstInfo.Count)
		{
			this.lstInfo.Add( lstInfo[ i]);
			i++;
		}
	}

	private void SetPadUI()
	{
		int i = 0;
		while( i < uiPad.padInfo.Length)
		{
			// Number pads are labelled from 1, so slot 0 gets value 1 and slot 3 gets value 4.
			uiPad.SetPadInfo( i, i + 1, RegistPadInfo.Type.Number, OnClickPad);
			i++;
		}

		uiPad.SetPadInfo( OnClickPad);
		uiPad.RefreshPad();
	}

	private void SetBoxName( bool isReregist)
	{
		if( isReregist)
		{
			uiBoxFrame.SetTitleStringID( 933070);
			// Label 5 is set again here because its text depends on the re-register flag, which
			// overrides the value set in Initialize.
			Unit.StringUIs.SetLabel( stringUIs, 5, 933074);
		}
		else
		{
			uiBoxFrame.SetTitleStringID( 933069);
			Unit.StringUIs.SetLabel( stringUIs, 5, 933017);
		}
	}

	private void SetCardInfo( int uID)
	{
		PlayerBase	player;
		uiCard = UIUtil.GetPrefab<CardUI>( goCardRoot, prefab_Card);
		if( bReregist)
		{
			// A re-listed card is looked up among the user's cards by uID; a new listing instead
			// builds a card from the player id, enchant and rank in info.
			player = Manage.Utility.FindPlayerCard( uID);
			uiCard.Apply( player);
		}
		else
		{
			player = PlayerFactory.BuildNewCard( info.defInfo.playerID, info.defInfo.enchant, info.defInfo.rank);
			uiCard.Apply( player);
		}
	}

	private void SetUserPriceUI( bool isReregist)
	{
		// The price starts at the average, so confirming without using the pad lists at avgPrice.
		info.userPrice = info.avgPrice;

		uiUserPrice.Apply( isReregist, info.avgPrice, info.minPrice, info.maxPrice, unitPrice, info.prevPrice);
	}

	private void SetSamePlayerList()
	{
		uiSamePlayerList.Init();
		// Enchant and rank are passed as their sum; RefreshSameList splits it back, so enchant 10
		// with rank 2 gives 12, then 10 and 2.
		RefreshSameList( info.defInfo.enchant + info.defInfo.rank);
	}
	#endregion

	#region pad
	private void OnClickPad( int value, RegistPadInfo.Type type)
	{
		if( type == RegistPadInfo.Type.Number)
		{
			RefreshUserPrice( value);
		}
		else if( type == RegistPadInfo.Type.High)
		{
			RefreshMinOrMaxPrice( false);
		}
		else if( type == RegistPadInfo.Type.Low)
		{
			RefreshMinOrMaxPrice( true);
		}
	}

	private long SetSelectPrice( int value)
	{
		// Appends a digit: currPrice 5 with value 3 gives 53.
		return currPrice * 10 + value;
	}

	private void RefreshUserPrice( int value)
	{
		// 자릿수 방어 : maxPrice 초과일때 빠꾸
		if( info.maxPrice < SetSelectPrice( value) * unitPrice)
		{
			// 가격알림 ui
			MessageUI.Active( 933108, 2f);
			return;
		}

		// value = 0이면서 currPrice == 0일때 무시
		if( value == 0 && currPrice == 0)
			return;

		// With unitPrice 100, typing 5 then 3 sets userPrice to 500 and then to 5300.
		currPrice = SetSelectPrice( value);
		info.userPrice = currPrice * unitPrice;

		uiUserPrice.SetPriceColor( info.userPrice, unitPrice);
	}

	/// <summary>
	/// 최고, 최저 가격을 가져와 info의 currPrice와 unitPrice 셋팅
	/// </summary>
	/// <param name="isMin"></param>
	private void RefreshMinOrMaxPrice( bool isMin)
	{
		// Clearing the typed number makes the next digit start a new price instead of extending
		// the old one.
		currPrice = 0;
		if( isMin)
		{
			info.userPrice = info.minPrice;
			uiUserPrice.SetPriceColor( info.minPrice, unitPrice);
		}
		else
		{
			info.userPrice = info.maxPrice;
			uiUserPrice.SetPriceColor( info.maxPrice, unitPrice);
		}
	}

	private void RefreshSameList( int idx)
	{
		byte enchant;
		byte rank;

		// Any value of 10 or more is treated as enchant 10 plus a rank (13 gives enchant 10, rank
		// 3). Lower values are an enchant with rank 0 (7 gives enchant 7, rank 0).
		if( idx >= 10)
		{
			enchant = 10;
			rank = (byte)(idx - enchant);
		}
		else
		{
			enchant = (byte)idx;
			rank = 0;
		}

		RefreshEnchantList( enchant, rank);
		uiSamePlayerList.Apply( enchant, rank, enchantLstInfo);
	}

	private void RefreshEnchantList( byte enchant, byte rank)
	{
		// The list is rebuilt on every call, so only entries that match both the enchant and the
		// rank remain.
		enchantLstInfo.Clear();
		int i = 0;
		while( i < lstInfo.Count)
		{
			if( lstInfo[ i].enchant.Equals( enchant) && lstInfo[ i].rank.Equals( rank))
			{
				enchantLstInfo.Add( lstInfo[ i]);
			}

			i++;
		}
	}
	#endregion

	#region button
	public void OnClickRegist()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true);
		// Prices below the minimum are stopped here, before the confirmation popup opens and
		// before the shared state is written.
		if( info.userPrice < info.minPrice)
		{
			// 최소금액보다 낮습니다.
			MessageUI.Active( 933084);
			return;
		}

		auctionRegistInfo.selectInfo = info;

		PlayerRecruitCommonPopupUI.Open( PlayerRecruitCommonPopupUI.Type.Auction_Regist, OnClickRegistOrCancel);
	}

	private void OnClickRegistOrCancel( MsgID id)
	{
		if( id == MsgID.Ok)
		{
			// Checks run in this order: the fee, then the listing count. The popup closes before
			// the callback, and only when both checks pass.
			if( !CheckCommissionOk( info))
			{
				// 보유 포인트가 부족합니다.
				MessageUI.Active( 933086);
				return;
			}

			if( Singleton< AuctionManager>.Inst.IsRegistCountMax())
			{
				// 경매 등록 카드수가 최대값입니다.
				MessageUI.Active( 933082);
				return;
			}

			Close();

			if( onClickRegist != null)
			{
				onClickRegist( bReregist, info);
			}
		}
	}

	private bool CheckCommissionOk( DefaultRegistInfo info)
	{
		long fee;
		PlayerBase	player;
		// A card is built only to read its cardKind, which the fee table needs together with the
		// chosen price. If the card cannot be built, the check fails.
		player = PlayerFactory.BuildNewCard( info.defInfo.playerID, info.defInfo.enchant, info.defInfo.rank);
		if( player == null)
			return false;

		fee = MarketCommonPriceTBL.GetChargePrice( player.cardKind, info.userPrice);
		if( Singleton<UserBase>.Inst.GetMoney( E_GAME_MONEY.eGM_POINT) < fee)
			return false;

		return true;
	}

	public void OnClickClose()
	{
		Close();
	}

	#endregion

	#region 외부사용
	/// <summary>
	/// 호출
	/// </summary>
	public static AuctionRegistBoxUI Open( int uID, bool isReregist, DefaultRegistInfo info, List<DefaultInfo> lstInfo,
		dgAuctionRegistComplete onClick)
	{
		AuctionRegistBoxUI ui;
		// If activation returns null, nothing is applied and null is returned to the caller.
		ui = MainUI.ActiveUI<AuctionRegistBoxUI>( UI.AuctionRegistPopupUI, new UIResc("UI/AuctionRegistPopupUI"));
		if( ui != null)
		{
			ui.Apply( uID, isReregist, info, lstInfo);
			// The callback is assigned after Apply, but it is only read later, in
			// OnClickRegistOrCancel.
			ui.onClickRegist	= onClick;
		}

		return ui;
	}

	/// <summary>
	/// 닫기
	/// </summary>
	public static void Close()
	{
		// Static, so instance code such as Shuts and the Ok handler closes the popup through the
		// same path, which also plays the cancel sound.
		AppSound.PlayUISound(UIEffectSound.Cancel, true);
		MainUI.InactiveUI<AuctionRegistBoxUI>( UI.AuctionRegistPopupUI);
	}

	#endregion
}
