/*
 * Shows a draft pick screen for player cards from an opened pack. Active copies the server's
 * DraftSelectInfo into a reused seInfo, fills up to five card slots with prices and material
 * labels, and adds the prices into totalPrice. A timer then reveals the cards one by one:
 * SetOpenCardDelayEffect arms it, and Update calls ActiveCardOpen each time it expires. Before the
 * draft ends, a click records a 1-based selIndex and OnClick_Next sends it. After the end, a
 * result panel is shown, and Close hides the window only once the reveal is over and, for roster
 * packs, once the result panel has reported through OnResult2Finish.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;


public class EffectCardDraft_SE : UIBase
{
    [SerializeField] private GameObject			eff_Scene;
	[SerializeField] private GameObject			eff_Card_Add;
	[SerializeField] private UIGrid				grid;
	/// <summary>
	/// Each cardRoot entry is matched by index with cardList and cardObjList.
	/// </summary>
	[SerializeField] private GameObject[]		cardRoot;					// 머터리얼선수 카드 부모객체
	[SerializeField] private GameObject[]		cardList;					// 머터리얼선수 카드객체
	
	[SerializeField] private GameObject			goNext;						// 다음버튼
	[SerializeField] private GameObject			goResult;					// 결과
	[SerializeField] private GameObject			goResult2;					// 2차결과

	[SerializeField]  private UILabel			Label_Select;				// 라벨(선수를 선택해주세요)
	[SerializeField]  private UILabel			Label_SelectPosition;		// 라벨(위치정보)
	[SerializeField]  private UILabel			Label_StepTitle;			// 라벨(몇차 선택)
	[SerializeField]  private UILabel			Label_Step;					// 라벨(몇차 선택)
	[SerializeField]  private UILabel			Label_Result;				// 라벨
	[SerializeField]  private UILabel			Label_Auction_Price;		// 라벨(머터리얼 합산가격)
	[SerializeField]  private UILabel			Label_Auction_Price_Title;	// 라벨(합산가격 타이틀)
	[SerializeField]  private DualCardItem		dualCard;					// 듀얼카드 프리팹
	[SerializeField]  private GameObject		button_Close;				// 버튼(확인)
	[SerializeField]  private GameObject		button_Next;				// 버튼(다음)

	//현재 선택된 아이템 가격 합산
	private long totalPrice = 0;

	/// <summary>
	/// Created once by InitCardList, one per cardList slot, with the same indexes.
	/// </summary>
	private DualCardItem[] cardObjList;				// 머터리얼선수 듀얼카드 객체
	/// <summary>
	/// Counts only the obtained cards in the incoming info, not the list seInfo has built up. A
	/// value of 1 picks the bk_Card_Draft_Desc01 reveal animation.
	/// </summary>
	private int totalCardCount;
	/// <summary>
	/// Set true only in OnClick_Next. Once it is set, every later reveal plays bk_Card_Draft_Add02.
	/// </summary>
	private bool isNextStep = false;				// 선수 선택완료후 다음단계로 넘어갈지 true

	/// <summary>
	/// 1-based slot of the chosen card, where 0 means nothing is chosen; clicking the third slot
	/// stores 3. Active resets it, and OnClick_Next sends only values above 0.
	/// </summary>
	private int selIndex;

	private Net.DraftSelectInfo seInfo = null;
	private List<PlayerBase> cards = null;
	private ItemTBLData itemdata = null;
	
	/// <summary>
	/// Set by the roster result panel's callback. Close waits for it on CardPack_Roster items.
	/// </summary>
	private bool bFinish = false;					// 카드팩 O
	
	// 카드팩 확인
	private ExpireTimer timer;
	/// <summary>
	/// Gap between two card reveals. The first reveal waits 1.5 seconds instead while ef_Motion is
	/// playing.
	/// </summary>
	private float delayTime = 0.3f;
	/// <summary>
	/// openCardCount is how many slots to reveal, currOpenCardCount is the next slot, and
	/// isActiveCardOpen gates Update, card clicks and Close while a reveal runs.
	/// </summary>
	private int openCardCount = 0;
	private int currOpenCardCount = 0;
	private bool isActiveCardOpen = false;
	
	// 선수 정보 출력
	public void Active(Net.DraftSelectInfo info, PlayerBase selCard)
	{
		// seInfo is built with 5 on the first call and reused after that, so its obtainCards list
		// lasts between calls.
		if ( seInfo == null )
		{
			// 최초 활성화일 때는 초기 값 설정.
			seInfo = new Net.DraftSelectInfo(5);
		}

		selIndex = 0;

		seInfo.openItemID			= info.openItemID;
		seInfo.openItemCount		= info.openItemCount;
		seInfo.selectCount			= info.selectCount;
		seInfo.selectCards			= info.selectCards;

		// A call without selCard starts a fresh list. A call with selCard keeps earlier obtained
		// cards, appends the ones in info, then appends selCard.
		if ( selCard == null )
			seInfo.obtainCards.Clear();

		if ( info.obtainCards.Count > 0  )
		{
			for( int i=0; i<info.obtainCards.Count; i++ )
			{
				seInfo.obtainCards.Add(info.obtainCards[i]);
			}
		}

		totalCardCount = info.obtainCards.Count;
		// Runs before selCard is appended, but it only builds the slot objects once and does not
		// read seInfo.
		InitCardList();

		if ( selCard != null )
		{
			seInfo.obtainCards.Add(selCard);
		}

		// card setup
		if ( !seInfo.isEnd )
			cards = seInfo.selectCards;
		else
			cards = seInfo.obtainCards;

		// 구매/팩개봉일 경우.
		itemdata = ItemTBL.GetData(seInfo.openItemID);
		// Without item data, the method returns before any slot, label or panel is updated.
		if ( itemdata == null )
			return;

		// Hides every slot first. ApplyCardInfo turns each used cardRoot back on, and
		// ActiveCardOpen turns each cardList entry on later.
		ActiveCardObjList(false);

		totalPrice = 0;

		// For an ended roster pack the slots stay hidden and totalPrice stays 0, because the
		// Result2 panel shows the cards instead.
		if ( !seInfo.isEnd || itemdata.effectCategory != ITEM_EFFECT_CATEGORY.CardPack_Roster )
			SetCardList();

		// Lang Set
		UIUtil.SetLabel(Label_Select, 936542);							// "원하는 선수를 선택해 주세요."
		if ( itemdata.effectCategory == ITEM_EFFECT_CATEGORY.CardPack_Roster )
		{
			// Rule 정보
			RuleRosterData rule = RuleRosterTBL.GetData(itemdata.itemEffectValue, seInfo.selectCount);
			if ( rule != null )
			{
				UIUtil.SetActive(Label_SelectPosition, true);
				UIUtil.SetLabel(Label_SelectPosition, rule.desc);
			}

			UIUtil.SetLabel(Label_StepTitle, 936543);
			// Fills the step text from string 936544 with selectCount and openItemCount.
			UIUtil.SetLabel(Label_Step, Manage.Utility.GetStringFormat(936544, new object[] { seInfo.selectCount, seInfo.openItemCount }));
		}
		else if ( itemdata.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPack_Select )
		{
			UIUtil.SetActive(Label_SelectPosition, true);
			UIUtil.SetLabel(Label_SelectPosition, 936549);					//  "한 번 선택하면 돌릴 수 없어요."
			UIUtil.SetLabel(Label_StepTitle, string.Empty);
			UIUtil.SetLabel(Label_Step, string.Empty);
		}
		else
		{
			UIUtil.SetActive(Label_SelectPosition, false);
			UIUtil.SetLabel(Label_StepTitle, string.Empty);
			UIUtil.SetLabel(Label_Step, string.Empty);
		}

		UIUtil.SetLabel(Label_Auction_Price, Manage.Utility.GetMoneyText(totalPrice));
		UIUtil.SetLabel(button_Next, Localize.ButtonText_Close, 936545);		// 입찰

		UIUtil.SetLabel(Label_Auction_Price_Title, 925542);						// 총 합산금액
		UIUtil.SetLabel(button_Close, Localize.ButtonText_Close, 900081);		// 확인
		UIUtil.SetLabel(Label_Result, 936550);

		if ( selCard == null )
			AppSound.PlayUISound(UIEffectSound.TeamPackage25, true);
		else
			AppSound.PlayUISound(UIEffectSound.Ok, true);

		// Chooses one of three panels: the pick controls while the draft runs, Result2 for an
		// ended roster pack, or the plain result panel otherwise.
		if ( !seInfo.isEnd )
		{
			UIUtil.SetActive(goResult, false);
			UIUtil.SetActive(goResult2, false);
			UIUtil.SetActive(goNext, true);
		}
		else if ( itemdata.effectCategory == ITEM_EFFECT_CATEGORY.CardPack_Roster )
		{
			UIUtil.SetActive(goResult2, true);
			UIUtil.SetActive(goResult, false);

			EffectCardDraft_SE_Result2 goRsult2Script = goResult2.GetComponent<EffectCardDraft_SE_Result2>();
			// Here cards is the obtained list, because isEnd is true on this branch.
			goRsult2Script.ApplyData(itemdata, cards, OnResult2Finish);
			AppSound.PlayUISound(UIEffectSound.TeamPackage25, true);

			UIUtil.SetActive(goNext, false);
		}
		else
		{
			UIUtil.SetActive(goResult, true);
			UIUtil.SetActive(goResult2, false);
			UIUtil.SetActive(goNext, false);
		}

		// The Next button stays hidden until ApplyCardSelect shows it after a click.
		UIUtil.SetActive(button_Next, false);
	}

	private void OnResult2Finish()
	{
		bFinish = true;
	}

	// 각 홀더의 듀얼카드 생성
	private void InitCardList()
	{
		if (cardObjList == null)
		{
			cardObjList = new DualCardItem[cardList.Length];
			for (int i = 0; i < cardObjList.Length; ++i)
			{				
				// Each instance gets its click handler bound to slot i, so OnClick_Select receives
				// the slot index.
				cardObjList[i] = (DualCardItem)GameObject.Instantiate(dualCard);
				cardObjList[i].ApplyClickEvent(OnClick_Select, i);

				// The card is parented under the slot's AniRoot child and reset to zero position
				// and unit scale. Depth 3500 draws it above the slot widgets.
				GameObject go = GameObjectUtil.FindChildByName(cardList[i], "AniRoot");
				if (go != null)
				{
					cardObjList[i].transform.parent = go.transform;
					cardObjList[i].transform.localPosition = Vector3.zero;
					cardObjList[i].transform.localScale = Vector3.one;
				}

				UIWidget widget = cardObjList[i].GetComponent<UIWidget>();
				if (widget != null)
					widget.depth = 3500;
			}
		}
	}
	
	// 머터리얼 선수 리스트 활성화
	private void ActiveCardObjList( bool active )
	{
		for (int i=0; i<cardRoot.Length; i++)
			UIUtil.SetActive(cardRoot[i], active);
		
		for (int i=0; i<cardList.Length; ++i)
			UIUtil.SetActive(cardList[i], active);
	}
	
	// 머터리얼 선수 리스트 활성화
	private void SetCardList()
	{
		// The reveal count is capped at the slot count; for example, 7 cards and 5 slots reveal 5.
		// The price loop below still adds up every card.
		int openCount = ( cards.Count > cardList.Length ) ? cardList.Length : cards.Count;
		
		for ( int i=0; i<cards.Count; ++i )
		{
			ApplyCardInfo(i, cards[i] );
			totalPrice += (long)cards[i].price;
		}
		
		grid.repositionNow = true;

		SetOpenCardDelayEffect(openCount);
	}
	
	private void ApplyCardInfo(int index, PlayerBase pb)
	{
		// Slots are fixed at five, so index 5 or higher breaks into the debugger and is skipped.
		if ( index >= 5)
		{
			Debug.DebugBreak();
			return;
		}

		// 머터리얼선수 카드객체 활성
		UIUtil.SetActive(cardRoot[index], true);
		
		cardObjList[index].Apply(pb);
		
		GameObject go = cardList[index];
		UIUtil.SetLabel(go, "Label_Auction_Price", Manage.Utility.GetMoneyText(pb.price));
		// The select button starts visible only after the draft ends. ShowFinish switches it to
		// the opposite state once the slot animation finishes.
		UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "Btn_Select"), seInfo.isEnd);
		UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "Sprite_MaterialIcon"), pb.isGoodCard);
		UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "Label_Skill_N"), false);
		UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "Label_Skill_C"), false);
		UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "Label_Situation"), false);
		ApplyMaterialLabel(go, pb.playerID);

		EffectCardDraft_SE_Ani ani = go.GetComponent<EffectCardDraft_SE_Ani>();
		ani.Apply(ShowFinish, index);
	}

	/// <summary>
	/// Looks up playerID as a material in the legend player table and the team ability table. Each
	/// match shows its own label block: ObjRoot_LR for a legend player, ObjTeamAbility for a team
	/// ability.
	/// </summary>
	private void ApplyMaterialLabel( GameObject go, int playerID )
	{
		LegendPlayerTBLData playerData = LegendPlayerListTBL.GetDataByPlayerMaterial(playerID);
		TeamAbilityData teamAbilityData = TeamAbilityTBL.GetDataByPlayerMaterial(playerID);

		bool bActivePlayer = (playerData != null);

		bool bActiveGrid = (teamAbilityData != null);

		// This local grid is the card's own Grid child, not the field, and it is repositioned at
		// the end.
		UIGrid grid = GameObjectUtil.FindChildComponentByName<UIGrid>(go.transform, "Grid");

		GameObject lrLabelRoot = GameObjectUtil.FindChildByName(go, "ObjRoot_LR");
		GameObject teamAbilityRoot = GameObjectUtil.FindChildByName(go, "ObjTeamAbility");

		UISprite playerSprite = GameObjectUtil.FindChildComponentByName<UISprite>(lrLabelRoot.transform, "Player_Image");
		UISprite abilitySprite = GameObjectUtil.FindChildComponentByName<UISprite>(teamAbilityRoot.transform, "Ability_Image");
		
		UIUtil.SetActive(lrLabelRoot, bActivePlayer);
		if(bActivePlayer && playerSprite != null)
		{
			UIUtil.SetLabel(lrLabelRoot, "NameLabel", Manage.Utility.GetPlayerYearNameText(playerData.playerID));
			playerSprite.atlas = Card.Utility.GetPlayerCardIconAtlas();
		}

		UIUtil.SetActive(teamAbilityRoot, bActiveGrid);
		if(bActiveGrid && abilitySprite != null)
		{
			UIUtil.SetLabel(teamAbilityRoot, "NameLabel", Manage.Utility.GetString(teamAbilityData.name));
			abilitySprite.atlas = AppAtlas.Utility.GetUIAtlas("Atlas_TextureNGUIEtc06");
			UIUtil.SetSprite(abilitySprite, bActiveGrid ? teamAbilityData.icon : string.Empty);
		}

		grid.repositionNow = true;
	}

    private void ShowFinish(int idx)
	{
        GameObject go = cardList[idx];
        if (go != null)
        {
            UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "Btn_Select"), !seInfo.isEnd);
        }
    }

    /// <summary>
    /// After the draft ends, a click only toggles the card. Before that, clicking the already
    /// chosen slot again also toggles it; for example, slot 1 sets selIndex to 2, and a second
    /// click on it calls OnSwitch.
    /// </summary>
    private void ApplyCardSelect(int index)
	{
		// 선수 선택 완료
		if( seInfo.isEnd ) {
			cardObjList[index].OnSwitch();
		}
		else {
			if (index + 1 == selIndex)
				cardObjList[index].OnSwitch();

			selIndex = index + 1;

			// 선택버튼 활성화
			UIUtil.SetActive(button_Next, true);
		}

		// Only slots up to selectCards.Count are touched. The clicked slot gets the frame, the
		// others get the mask, and both stay hidden once the draft has ended.
		for ( int i=0; i<seInfo.selectCards.Count; ++i )
		{
			GameObject go = cardList[i];
			UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "Sprite_Icon"), false);
			UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "Sprite_FrameSelect"), (i == index) && !seInfo.isEnd);
			UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "FrontMask"), (i != index) && !seInfo.isEnd);
		}

		AppSound.PlayUISound(UIEffectSound.Ok);
	}
	
	private void Close()
	{
		// Before the end, Close is a no-op. On roster packs it also waits for bFinish. With no
		// seInfo, these checks are skipped.
		if( seInfo != null ){
			if( seInfo.isEnd == false  )
				return;

			if ( itemdata.effectCategory == ITEM_EFFECT_CATEGORY.CardPack_Roster && !bFinish )
				return;
		}

		if (isActiveCardOpen)
			return;

		AppSound.PlayUISound(UIEffectSound.Cancel);
		
		UIUtil.SetActive(this, false);
	}
	
	public void OnClick_Select(int idx)
	{
		if (isActiveCardOpen)
			return;
		
		ApplyCardSelect(idx);
	}
	
	public void OnClick_Next()
	{
		// Clicks are ignored while the bk_Card_Draft_Add02 animation is playing.
		Animation show = eff_Card_Add.GetComponent<Animation>();
		if (show != null)
		{
			if (show.IsPlaying("bk_Card_Draft_Add02"))
				return;
		}
		
		if( selIndex > 0 ) {
			isNextStep = true;

			AppSound.PlayUISound(UIEffectSound.MenuSelect);
			
			// 보낸다.
			Net.GProtocol.OnSend_N_CARD_SELECT(selIndex);
		}
	}
	
	public void OnClick_Close()
	{
		Close();
	}
	
	private void Update()
	{
		if (isActiveCardOpen)
		{
			if (timer.isExpire)
				ActiveCardOpen();
		}
	}
	
	/// <summary>
	/// Starts the reveal. Update fires ActiveCardOpen after the delay, and each reveal waits
	/// delayTime before the next one.
	/// </summary>
	private void SetOpenCardDelayEffect(int cardCount)
	{
		float delay = delayTime;
		
		Animation ani = eff_Scene.GetComponent<Animation>();
		if (ani.IsPlaying("ef_Motion"))
			delay = 1.5f;
		
		openCardCount = cardCount;
		
		timer.Active(delay);
		
		ani = eff_Card_Add.GetComponent<Animation>();
		if (ani != null)
		{
			if (isNextStep)
				ani.Play("bk_Card_Draft_Add02");
			else if (totalCardCount == 1)
				ani.Play("bk_Card_Draft_Desc01");
			else
				ani.Play("bk_Card_Draft_Add01");
		}
		
		isActiveCardOpen = true;
	}
	
	/// <summary>
	/// With openCardCount 3, the first three calls reveal slots 0, 1 and 2, and the fourth clears
	/// the flag and resets the counter. A null slot returns without advancing or re-arming the
	/// timer, so the next Update tries the same slot again.
	/// </summary>
	private void ActiveCardOpen()
	{
		if (currOpenCardCount >= openCardCount)
		{
			currOpenCardCount = 0;
			isActiveCardOpen = false;
			return;
		}
		
		if (cardList[currOpenCardCount] == null)
			return;

		if (cardObjList[currOpenCardCount] == null)
			return;
		
		GameObject go = cardList[currOpenCardCount];
		
		UIUtil.SetActive(go, true);
		UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "DualCardItem(Clone)"), true);
		UIUtil.SetActive(GameObjectUtil.FindChildByName(go, "Sprite_MaterialIcon"), cardObjList[currOpenCardCount].playerBase.isGoodCard);

		if (cardObjList[currOpenCardCount].playerBase.isGoodCard)
			AppSound.PlayUISound(UIEffectSound.Card_Draft_Good);

		AppSound.PlayUISound(UIEffectSound.Card_Draft_Open);
		
		timer.Active(delayTime);
		
		currOpenCardCount++;
	}
	
	public override void Init()
	{
		base.Init();
	}
	
	/// <summary>
	/// Returns true even when Close keeps the window open.
	/// </summary>
	public override bool Shuts()
	{
		Close();
		
		return true;
	}

	public static EffectCardDraft_SE Open(Net.DraftSelectInfo info, PlayerBase selCard)
	{
        // Gets or creates the UI from the bk_CardDraft_SE resource and then runs Active on it.
        // Returns null if no instance was obtained.
        EffectCardDraft_SE obj = MainUI.ActiveUI<EffectCardDraft_SE>(UI.CardDraft_SE, new UIResc("bk_CardDraft_SE"));
						
		if (obj != null ) {
			obj.Active(info, selCard);
		}

        return obj;
    }
}
