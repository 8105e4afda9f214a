/*
 * Shows the drafted agent cards with controls to protect cards, re-open the draft, buy or close.
 * Apply fills, in this order, the card grid from a pool, the auction and protect texts, the expiry
 * timer, the re-open cost and the price. Card elements call back into OnClickCard and
 * OnClickProtect, which update every element in cardList and then pass the chosen slot to the
 * owner through onProtect. The buy, close and re-open buttons only forward to the owner's
 * delegates. The timer refreshes itself every second and writes the sale state and end time into
 * the goods data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Net;

public class MegaCardDraft_Result : UIBase
{
	#region delegate
	public dgOnUIEvent onBuy = null;
	public dgOnUIEvent onClose = null;
	public dgOnUIEvent onReOpen = null;
	public dgOnUIEventArg1 onProtect = null;
	#endregion

	#region SerializeField
	[SerializeField] private UIScrollView sv = null;
	[SerializeField] private UIGrid grid = null;
	[SerializeField] private GameObject goMegaCard = null;

	[SerializeField] private UILabel label_AuctionPrice = null;	// 경매시작가
	[SerializeField] private UILabel label_AuctionTitle = null;	// 현재 경매가
	[SerializeField] private UILabel label_Buy = null;			// 원하는 선수 선택 후 '획득'
	[SerializeField] private UILabel label_Desc = null;			// 선수 보호 가능 수 텍스트
	[SerializeField] private UILabel label_Amount = null;		// 가격
	[SerializeField] private UILabel label_OrgAmount = null;	// 원가
	[SerializeField] private UIButton btn_ReOpen = null;
	[SerializeField] private UILabel label_ReOpen = null;		// 남은 다시공개 횟수 텍스트
	[SerializeField] private UILabel label_ReOpenAmount = null;	// 다시공개 비용 텍스트
	[SerializeField] private UISprite sprite_ReOpenMoneyType = null;
	[SerializeField] private UILabel label_ExpireTime = null;   // 경매종료시간 텍스트
	[SerializeField] private GameObject go_Mileage = null;
    [SerializeField] private UILabel label_Mileage = null;					// '구매시 마일리지' 라벨
	[SerializeField] private UISprite sprite_BuyIcon = null;

	[SerializeField] private GameObject goCard_Prefeb = null;
	[SerializeField] private GameObject go_Withdrawal = null;
	[SerializeField] private UILabel label_Protect = null;
	#endregion

	/// <summary>
	/// Created once in Init and reused across Clear calls; ApplyCard takes its card objects from
	/// it.
	/// </summary>
	GameObjectPool goPool = null;

	/// <summary>
	/// Every card cloned by ApplyCard, used to reach each MegaCardElement when selection or
	/// protection changes.
	/// </summary>
	List<GameObject> cardList = null;

	DraftAgentInfo info = null;
	GoodsData goods = null;

	/// <summary>
	/// True while protect toggles are shown. ApplyCard sets it if any card is already protected,
	/// and Init and Clear reset it.
	/// </summary>
	private bool isProtectMode = false;

	public override void Init ()
	{
		base.Init ();

		if (null == goPool) {
			goPool = GameObjectPool.MakeComponent (this.gameObject, goMegaCard, 20, 4);
		}

		cardList = new List<GameObject> ();

		UIUtil.SetLabel (label_AuctionTitle, 925542);
		UIUtil.SetLabel (label_Buy, 936572);

		UIUtil.SetLabel (label_Amount, string.Empty);
		UIUtil.SetLabel (label_OrgAmount, string.Empty);

		UIUtil.SetActive (sprite_BuyIcon, false);

		UIUtil.SetLabel (label_Protect, 936580);

		this.isProtectMode = false;
	}

	public override void Clear ()
	{
		// remove to pool
		if (null != grid) {
			goPool.Remove (grid.gameObject);
		}

		this.isProtectMode = false;

		cardList.Clear ();

		// base element
		UIUtil.SetActive (this, false);

		base.Clear ();
	}

	public void Apply(DraftAgentInfo i, GoodsData g)
	{
		UIUtil.SetActive (this, true);

		info = i;
		goods = g;

		ApplyCard (i);
		ApplyInfo (i);
		ApplyTimer (i);
		ApplyReOpen (i);
		ApplyPrice (goods);
	}

	public void ApplyReOpen(DraftAgentInfo info)
	{
		btn_ReOpen.isEnabled = info.IsEnableReOpen ();

		string strMoneyType = string.Empty;
		E_GAME_MONEY moneyType = (E_GAME_MONEY)info.tableData.btProtectMoneyType;
		switch (moneyType) {
		case E_GAME_MONEY.eGM_POINT:
			strMoneyType = Manage.Utility.GetString (970214);
			break;
		case E_GAME_MONEY.eGM_CASH:
			strMoneyType = Manage.Utility.GetString (970215);
			break;
		}

		// The cost is the protect cost times the protected cards plus the re-open cost. With 100
		// per protect, 2 protected and 50 to re-open, it is 250.
		int nCalcMoney = info.tableData.nProtectMoneyAmount * info.protectCount + info.tableData.nReOpenMoneyAmount;

		// 다시공개
		string strReOpenText = Manage.Utility.GetStringFormat (936557, info.reOpenCount, info.tableData.btReOpenMaxCount);

		// 금액
		string strReOpenAmount = Manage.Utility.GetMoneyText (nCalcMoney);
		// With any protected card, the total is replaced by a two-part text of the re-open cost
		// and the protect total, 50 and 200 in the same example.
		if (0 < info.protectCount) {
			strReOpenAmount = Manage.Utility.GetStringFormat (936558, info.tableData.nReOpenMoneyAmount, info.tableData.nProtectMoneyAmount * info.protectCount);
		}

		// Money type 1 uses the CASH_GOLD_002 sprite; any other value uses CASH_GOLD_001.
		UIUtil.SetSprite (sprite_ReOpenMoneyType, (info.tableData.btProtectMoneyType == 1) ? "CASH_GOLD_002" : "CASH_GOLD_001");
		UIUtil.SetLabel (label_ReOpen, strReOpenText);
		UIUtil.SetLabel (label_ReOpenAmount, strReOpenAmount);
	}

	void ApplyInfo(DraftAgentInfo info)
	{
		string strDescText = Manage.Utility.GetStringFormat (936559, info.tableData.btProtectMaxCount);

		UIUtil.SetLabel (label_AuctionPrice, Manage.Utility.GetMoneyText (info.GetAuctionPrice ()));
		UIUtil.SetLabel (label_Desc, strDescText);
	}

	void ApplyTimer(DraftAgentInfo info)
	{
		UIUtil.SetLabel (label_ExpireTime, Manage.Utility.GetStringFormat (936560, info.timer.ToString ()));

		// On expiry the goods go to cool-down for the table's start minutes turned into seconds
		// (30 gives 1800), and the owner is asked to close.
		if (true == info.timer.isExpire) {
			TimeSpan ts = new TimeSpan (0, 0, info.tableData.nStartMinute, 0);
			goods.goodsState = GoodsState.CoolTime;
			goods.nEndSaleTime = (int)ts.TotalSeconds;
			
			if (null != onClose) {
				onClose ();
			}
		} else {
			goods.goodsState = GoodsState.Ing;
			goods.nEndSaleTime = (int)info.timer.totalSeconds;
		}

		// Rescheduled after every pass, expired or not. The chain ends when Unity stops the
		// coroutine because this object is deactivated, which Clear does.
		StartCoroutine (doUpdateTimer (1f));
	}
	IEnumerator doUpdateTimer(float fSecond)
	{
		yield return new WaitForSeconds (fSecond);

		ApplyTimer (info);
	}

	void ApplyPrice(GoodsData goods)
	{
		SetBuyIcon (goods.buyMethod);
		
		// Direct purchases show the platform store price; every other method shows the in-game
		// sale price.
		if(goods.buyMethod == GoodsBuyMethod.Directly){
			SetPrice_Charge(goods.slotData[0]);
		}else{
			SetPrice(goods.slotData[0]);
		}
		
		// The mileage line is shown only when the first slot gives bonus mileage.
		UIUtil.SetActive (go_Mileage, (0 < goods.slotData[0].bonusMileage));			
		if (0 < goods.slotData [0].bonusMileage) {
			UIUtil.SetLabel(label_Mileage, string.Format(Manage.Utility.GetString (936577), Manage.Utility.GetMoneyText(goods.slotData [0].bonusMileage)) );
		}
            
		UIUtil.SetLabel (go_Withdrawal, "Label_Withdrawal", Manage.Utility.GetString(936331));

		// The withdrawal control is shown only when the language setting is 0.
		if(GameSetting.Language == 0)
			go_Withdrawal.SetActive(true);
		else
			go_Withdrawal.SetActive(false);
	}
	void SetPrice(GoodsSlotData slotData)
	{
		UIUtil.SetLabel(label_Amount,  Manage.Utility.GetMoneyText(slotData.salePrice), CustomColor.Color_05);

		// A zero real price hides the original price. Otherwise the sale price is recoloured and
		// the original price is shown beside it.
		if(slotData.realPrice == 0){
			UIUtil.SetActive(label_OrgAmount, false);
		}else{
			UIUtil.SetLabel(label_Amount,  Manage.Utility.GetMoneyText(slotData.salePrice), CustomColor.Color_12 );
			UIUtil.SetActive(label_Amount, true);

			UIUtil.SetLabel(label_OrgAmount,  Manage.Utility.GetMoneyText(slotData.realPrice));
		}
	}

	void SetPrice_Charge(GoodsSlotData slotData)
	{		
		NewChargeData chargeData = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
		if(chargeData != null){
			Garlania.IAP.Product product = Singleton<GoodsManager>.Inst.ProductInfo(chargeData.itemID);
			if(product != null)
				UIUtil.SetLabel(label_Amount, product.GetUseMoney(Config.isSYVIZO));

			UIUtil.SetActive(label_Amount, (product != null));
		}
		
		// The slot's real price is used here as a charge table key, not as an amount, to find the
		// store product for the original price.
		NewChargeData chargeDataOrg = ChargeTBL.GetData(goods.slotData[0].realPrice, AppConfig.goodsMarket);
		if(chargeDataOrg != null){
			Garlania.IAP.Product productOrg = Singleton<GoodsManager>.Inst.ProductInfo(chargeDataOrg.itemID);
			if(productOrg != null)
				UIUtil.SetLabel(label_OrgAmount, productOrg.GetUseMoney(Config.isSYVIZO));
			
			UIUtil.SetActive(label_OrgAmount, (productOrg != null));
		}else{
			UIUtil.SetActive(label_OrgAmount, false);
		}
	}

	void SetBuyIcon(GoodsBuyMethod buyMethod)
	{
		bool isSprite = false;
		string strIcon = string.Empty;
		
		switch (buyMethod)
		{
		case GoodsBuyMethod.Gold:      strIcon = "CASH_GOLD_001"; isSprite = true; break;
		case GoodsBuyMethod.Diamond:   strIcon = "CASH_GOLD_002"; isSprite = true; break;
		case GoodsBuyMethod.Mileage:   strIcon = "CASH_GOLD_003"; isSprite = true; break;
		case GoodsBuyMethod.Directly:
			break;
		}
		
		// Direct purchase leaves the sprite name empty and the icon hidden; the size is forced to
		// 18 by 18 for every method.
		sprite_BuyIcon.width = 18;
		sprite_BuyIcon.height = 18;
		sprite_BuyIcon.spriteName = strIcon;
		UIUtil.SetActive (sprite_BuyIcon,isSprite);
	}

	void ApplyCard(DraftAgentInfo info)
	{
		for (int i = 0; i < info.agentCards.Count; i++) {

			// clone
			GameObject goCard = goPool.AddChild (grid.gameObject);
			// The clone joins cardList before the component check. A clone without MegaCardElement
			// ends the method early, which skips the protect label, pivot and layout steps.
			cardList.Add (goCard);

			// set data
			MegaCardElement uiMegaCardElement = goCard.GetComponent<MegaCardElement> ();
			if (null == uiMegaCardElement)
				return;

			uiMegaCardElement.Init ();

			bool isProtected = info.IsProtected (info.agentCards [i].uniqueID);
			uiMegaCardElement.Apply (info, info.agentCards [i], isProtected, goCard_Prefeb);
			uiMegaCardElement.onClickProtect = OnClickProtect;
			uiMegaCardElement.onClickCard = OnClickCard;

			if (true == isProtected) {
				isProtectMode = true;
			}
		}

		SetProtectedBtn (isProtectMode);

		// camera check
		if (5 < grid.transform.childCount) {
			sv.contentPivot = UIWidget.Pivot.TopLeft;
		} else {
			sv.contentPivot = UIWidget.Pivot.Center;
		}

		grid.Reposition ();

		sv.ResetPosition ();
		sv.enabled = (grid.transform.childCount > 5) ? true : false;
	}
	
	void SetProtectedBtn(bool isProtected)
	{
		// Picks string 936580 when nothing is protected and the next ID when a card is.
		UIUtil.SetLabel (label_Protect, 936580 + ((isProtected) ? 1 : 0));
	}

	/// <summary>
	/// slotIndex is the clicked card's player unique ID; every element except the clicked one
	/// clears its selection.
	/// </summary>
	void OnClickCard(int slotIndex)
	{
		AppSound.PlayUISound (UIEffectSound.Ok);
		
		// cancel select self card
		foreach (GameObject go in cardList) {
			MegaCardElement element = go.GetComponent<MegaCardElement> ();
			if (null != element) {
				element.ResetClick (slotIndex);
			}
		}
	}

	void OnClickProtect(int slotIndex, int protect)
	{
		AppSound.PlayUISound (UIEffectSound.Ok);

		// protect is 0 when the card asks to be protected and 1 when it asks to be released, so
		// only a new protection is refused once none remain.
		if (0 >= info.remainProtectCount () && 0 == protect) {
			MessageUI.Active (Manage.Utility.GetStringFormat(936567, info.tableData.btProtectMaxCount), -1f);
			return;
		}

		foreach (var golist in cardList) {
			MegaCardElement uiCard = golist.GetComponent<MegaCardElement> ();
			if (null == uiCard) {
				continue;
			}

			if (uiCard.SlotIndex == slotIndex) {
				uiCard.UpdateProtect ();
			} else {
				// Releasing a card shows the toggles on the other cards again; protecting one
				// hides them.
				uiCard.SetProtectMode (1 == protect);
			}		
		}

		// The label switches to its protected form only when this click protected a card.
		SetProtectedBtn (0 == protect);

		if (null != onProtect) {
			onProtect (slotIndex);
		}
	}

	public void OnClick_Withdrawal()
	{
		AppSound.PlayUISound (UIEffectSound.Ok);
		if (null != onClose) {
			onClose ();
		}
		
		// The owner is asked to close first, and then the withdrawal screen opens.
		WithdrawalUI.Open();
	}

	public void OnClickClose()
	{
		AppSound.PlayUISound (UIEffectSound.Cancel);

		if (null != onClose) {
			onClose ();
		}
	}

	public void OnClickReOpen()
	{
		AppSound.PlayUISound (UIEffectSound.Ok);

		if (null != onReOpen) {
			onReOpen ();
		}
	}

	public void OnClickBuy()
	{
		AppSound.PlayUISound (UIEffectSound.Ok);

		if (null != onBuy) {
			onBuy ();
		}
	}
	public void OnClickProtectMode()
	{
		// Turning the mode off while a card is protected does not hide the toggles. Instead, that
		// card's own protect click releases it through OnClickProtect, the mode is forced back on
		// and the loop stops. Cards reached earlier in the loop had their toggles hidden, and that
		// release shows them again.
		isProtectMode = !isProtectMode;

		foreach (var golist in cardList) {
			MegaCardElement uiCard = golist.GetComponent<MegaCardElement> ();
			if (null == uiCard) {
				continue;
			}

			if (true == uiCard.IsProtect && false == isProtectMode) {
				uiCard.OnClickProtect();	// unprotect
				isProtectMode = true;
				break;
			}                                                 

			uiCard.SetProtectMode (isProtectMode);
		}
	}
}
