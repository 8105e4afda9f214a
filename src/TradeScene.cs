/*
 * Runs the player and staff trade sub-screen: Enter switches the app scene, creates the trade UI
 * once, fills it, asks the server for both trade offer lists and re-applies the UI whenever the
 * shop closes. UI callbacks wired in Initialize and SetActive_* lead to sceneProtocol sends.
 * Re-offer flows compute a cost, confirm it in a message box, check the balance, then send.
 * tempCost and tempCostType carry the cost from opening that box to its callback, and the player
 * and staff flows share tempCost.
 */
using System.Collections.Generic;
using Manage;
using Manage.App;
using UnityEngine;

public partial class TradeScene : TeamManageSubScene
{
	#region member

	public TradeScene(
		TeamManageScene root,
		bool bRootScene,
		bool bBackScene
	) : base(
		root,
		TeamManageSubScene.Type.PlayerTrade,
		bRootScene,
		bBackScene
	)
	{

	}

	/// <summary>
	/// Null until Initialize runs and again after Exit, so members that use it need Enter to have
	/// run first.
	/// </summary>
	public TradeSceneUI uiTradeScene
	{
		get;
		private set;
	}

	#endregion

	#region implement

	public override void Enter()
	{
		base.Enter();

		do
		{
			// Initialize must precede Apply, because Apply dereferences uiTradeScene through
			// Clear.
			AppScene.Change((int)this.sceneType);
			this.Initialize();
			this.Apply();

			// 트레이드 정보 요청.
			this.sceneProtocol.OnSend_R_TEAMCARD_OFFER_CHECK();
			// The registration below uses ToString() as its key, and Exit removes the same key.
			this.sceneProtocol.OnSend_R_TEAMSTAFF_TRADE_CHECK();
		} while(false);

		// Shop Close 시 갱신.
		RefreshUI.Register(this.ToString(), RefreshType.Shop_Close,
			this.Apply);
	}

	public override void Exit()
	{
		do
		{
			if(null == this.sceneUI)
				break;

			// The UI is hidden before its reference is dropped, so the next Enter goes through
			// ActiveTradeUI again.
			this.sceneUI.InactiveTradeUI();
		} while(false);

		this.uiTradeScene.Clear();
		this.uiTradeScene = null;

		RefreshUI.Remove(this.ToString());
		base.Exit();
	}

	public override void Execute()
	{

	}

	public override bool OnBack()
	{
		// Always false, and it is also the UI's onBackScene callback.
		return false;
	}

	public override void Adjust()
	{
		this.uiTradeScene.AdjustPlayer();
	}

	#endregion

	public void Initialize()
	{
		do
		{
			// Skips re-wiring when the UI already exists, so repeated calls keep the first
			// callbacks.
			if(null != this.uiTradeScene)
				break;

			this.uiTradeScene = this.sceneUI.ActiveTradeUI();
			this.uiTradeScene.onBackScene = this.OnBack;
			this.uiTradeScene.onClickTrade = this.OnClick_PlayerTrade;
			this.uiTradeScene.onClickStaffTrade = this.OnClick_StaffTrade;
		} while(false);
	}

	public void Clear()
	{
		// Drops both suggestion lists, so the isPlayerSuggestActive guard in Apply and Refresh
		// passes again.
		this.lstPlayerSuggest = null;
		this.lstStaffSuggest = null;
		this.uiTradeScene.Clear();
	}
	
	public void Apply()
	{
		do
		{
			// While a non-empty player suggestion list is held, neither this nor a shop-close
			// refresh may wipe it.
			if(this.isPlayerSuggestActive)
				break;

			// 최초 정보 Open 시 비우는 기능 실행.
			// (서버에서 바로 주는 경우 존재)
			this.Clear();

			// 현재 목록 체크.
			this.CheckEmpty();

			this.uiTradeScene.Apply();
		} while(false);
	}

	public void Refresh()
	{
		do
		{
			if(this.isPlayerSuggestActive)
				break;

			// Unlike Apply, skips CheckEmpty and calls the UI's Refresh instead of Apply.
			this.Clear();

			this.uiTradeScene.Refresh();
		} while(false);
	}

	private void CheckEmpty()
	{
		do
		{
			this.uiTradeScene.CheckPlayerEmpty();
		} while(false);
	}

	#region suggest data

	// 현재 목록 정보 (스카우트 화면.)
	// RSP_TEAMCARD_OFFER_CHECK
	public List<TradeSuggestData> lstPlayerSuggest {get; private set;}
	/// <summary>
	/// True only for a non-null list with at least one entry; an empty list counts as inactive.
	/// </summary>
	private bool isPlayerSuggestActive
	{
		get
		{
			return (null != this.lstPlayerSuggest) &&
				(0 < this.lstPlayerSuggest.Count);
		}
	}

	public void SetPlayerSuggestList(
		List<TradeSuggestData> lstData
	)
	{
		this.lstPlayerSuggest = lstData;
	}

	public void SetActive_PlayerSuggestUI(
		bool active,
		bool reoffer = false
	)
	{
		// The guide button below is shown only while the suggestion UI is hidden.
		this.uiTradeScene.SetActive_PlayerSuggestUI(
			active,
			this.lstPlayerSuggest,
			this.OnClick_PlayerTrade_Select,
			this.OnClick_PlayerTrade_ReOffer,
			reoffer
		);

		// 가이드 버튼 동적 표시 조정.
		MainTopUI.SetGuideButton(!active);
	}

	private void OnClick_PlayerTrade(
		byte offerUp,
		byte overallUp,
		byte leagueOption,
		byte divisionOption,
		List<int> lstSelectInven = null
	)
	{
		do
		{
			// 패킷 전송.
			this.sceneProtocol.OnSend_R_TEAMCARD_TRADE(
				offerUp,
				overallUp,
				leagueOption,
				divisionOption,
				lstSelectInven
			);
		} while(false);
	}

	private void OnClick_PlayerTrade_Select(int idx)
	{
		// The cast keeps the low 8 bits, so only indices 0–255 pass unchanged.
		this.sceneProtocol.OnSend_R_TEAMCARD_TRADE_SELECT((byte)idx);
	}

	private int tempCost = 0;
	private void OnClick_PlayerTrade_ReOffer(int offerCnt)
	{
		// Looks up cost at offerCnt−1, but uses offerCnt when that is 0 or less: 3 gives 2, while
		// 1 and 2 both give 1, and 0 gives 0.
		this.tempCost = ManageTradeCountTBL.GetReOfferCost(
			0 >= offerCnt - 1 ? offerCnt : offerCnt - 1);
		MessageBoxUI.Open(
			MsgType.OkCancel,
			this.OnPlayerReofferMsg,
			NotiType.Notification,
			null,
			Manage.Utility.GetString(925719),
			null,
			null,
			-1,
			this.tempCost,
			-1
		);
	}

	private void OnPlayerReofferMsg(MsgID msg)
	{
		if(MsgID.Ok == msg)
		{
			// The player re-offer is always checked against the point balance, whatever the table
			// cost.
			var nMoney = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
			if(nMoney < this.tempCost)
			{
				MessageBoxUI.Open(
					MsgType.Ok,
					null,
					NotiType.Notification,
					null,
					Manage.Utility.GetString(925733),
					null,
					null,
					-1,
					-1,
					-1
				);
			}else
			{
				this.OnSend_R_TEAMCARD_TRADE_REOFFER();
			}
		}
	}

	private void OnSend_R_TEAMCARD_TRADE_REOFFER()
	{
		do
		{
			// The player re-offer request always carries 0, unlike the staff one, which sends the
			// cost.
			this.sceneProtocol.OnSend_R_TEAMCARD_TRADE_REOFFER(0);
		} while(false);
	}

	#endregion

	#region suggest staff data

	// RSP_TEAMSTAFF_TRADE_CHECK
	// RSP_TEAMSTAFF_TRADE_REOFFER
	public List<TradeStaffSuggestData> lstStaffSuggest {get; private set;}
	private bool isStaffSuggestActive
	{
		get
		{
			return (null != this.lstStaffSuggest) &&
				(0 < this.lstStaffSuggest.Count);
		}
	}

	public void SetStaffSuggestList(
		List<TradeStaffSuggestData> lstSuggestData
	)
	{
		this.lstStaffSuggest = lstSuggestData;
	}

	public void SetActive_StaffSuggestUI(
		bool active,
		byte kindID = 0,
		bool reoffer = false
	)
	{
		this.uiTradeScene.SetActive_StaffSuggestUI(
			active,
			kindID,
			this.lstStaffSuggest,
			this.OnClick_StaffTrade_Select,
			this.OnClick_StaffTrade_ReOffer,
			reoffer
		);

		// 가이드 버튼 동적 표시 조정.
		MainTopUI.SetGuideButton(!active);
	}

	private void OnClick_StaffTrade(
		List<int> lstUID,
		byte[] lstProb,
		long costCash,
		byte kindID
	)
	{
		do
		{
			// The staff trade cost is checked against points before sending; on a shortfall
			// nothing is sent.
			if(Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, costCash))
			{
				this.sceneProtocol.OnSend_R_TEAMSTAFF_TRADE(
					lstUID,
					lstProb,
					costCash,
					kindID
				);
			}else
			{
				MessageUI.Active(941033 /* 보유 부족 */);
			}
		} while(false);
	}

	private void OnClick_StaffTrade_Select(int selectIndex)
	{
		this.sceneProtocol.OnSend_R_TEAMSTAFF_TRADE_SELECT(selectIndex);
	}

	private byte tempCostType = 0;
	private void OnClick_StaffTrade_ReOffer(
		int offerCnt,
		byte kindID
	)
	{
		do
		{
			var data = StaffTradeCountTBL.GetReofferData(
				kindID,
				offerCnt
			);

			// A missing table row for this kind and count shows no dialog, and tempCost keeps its
			// earlier value.
			if(null == data)
				break;

			this.tempCostType = data.reofferCostType;

			tempCost = data.reofferCost;
			// The cost fills the first of the three numeric slots for type 2 and the second for
			// type 1; the others get −1.
			MessageBoxUI.Open(
				MsgType.OkCancel,
				this.OnStaffReofferMsg,
				NotiType.Notification,
				null,
				Manage.Utility.GetString(925719),
				null,
				null,
				2 == this.tempCostType ? this.tempCost : -1,
				1 == this.tempCostType ? this.tempCost : -1,
				-1
			);
		} while(false);
	}

	private void OnStaffReofferMsg(MsgID id)
	{
		if(MsgID.Ok == id)
		{
			// Any type other than 1 or 2 leaves eGM_MAX as the balance type.
			var moneyType = E_GAME_MONEY.eGM_MAX;
			if(1 == this.tempCostType)
				moneyType = E_GAME_MONEY.eGM_POINT;
			else if(2 == this.tempCostType)
				moneyType = E_GAME_MONEY.eGM_CASH;

			var nMoney = Singleton<UserBase>.Inst.GetMoney(moneyType);
			if(nMoney < this.tempCost)
			{
				// On a shortfall, the OK button leads to the shop popup through OnMoveShopPopup.
				MessageBoxUI.Open(
					MsgType.OkCancel,
					this.OnMoveShopPopup,
					NotiType.Notification,
					0,
					941035,
					0,
					0,
					-1,
					-1,
					-1);
				return;
			}

			this.OnSend_R_TEAMSTAFF_TRADE_REOFFER(this.tempCost);
		}
	}

	private void OnMoveShopPopup(MsgID id)
	{
		// Passes the staff cost type stored when the re-offer dialog opened.
		if(MsgID.Ok == id)
			ShopPopUp.Open(
				Protocol.MARKET_MAIN_TYPE.MYSTIC_GOODS,
				this.tempCostType
			);
	}

	private void OnSend_R_TEAMSTAFF_TRADE_REOFFER(long costCash)
	{
		this.sceneProtocol.OnSend_R_TEAMSTAFF_TRADE_REOFFER(costCash);
	}

	#endregion
}
