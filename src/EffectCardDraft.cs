/*
 * Shows a card-draft reveal for a batch of obtained players or staff, filling at most as many
 * cards as the prefab has slots. A static Open loads the player or staff prefab, sets bPlayerType,
 * and calls Init and then Active. Active builds the portrait items once, fills the slots by taking
 * cards from the front of the shared list, and starts a timed reveal. Update polls the timer, and
 * ActiveCardOpen flips one card each time the timer expires. While cards remain in the list, Next
 * runs Active again on the remainder; once the list is empty, only Close is offered.
 */
using LitJson;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class EffectCardDraft : UIBase
{
	[SerializeField]	GameObject				eff_Scene;
	[SerializeField]	GameObject				eff_Card_Add;
	[SerializeField]	UIGrid					grid;
	[SerializeField]	GameObject[]			cardRoot;		// 카드 나오는 이펙트 루트
	[SerializeField]	GameObject[]			cardList;		// 카드 오픈 상자
	// 재화 필요 정보
	[SerializeField]	GameObject				AuctionGroup;
	[SerializeField]	UILabel					Label_Auction_Price;
	[SerializeField]	UILabel					Label_Auction_Price_Title;
	// 버튼들
	[SerializeField]	GameObject				button_Close;
	[SerializeField]	GameObject				button_Next;

	/// <summary>
	/// Sum of the price of the player cards placed in the current batch, shown in
	/// Label_Auction_Price.
	/// </summary>
	long				totalPrice = 0;
	/// <summary>
	/// One portrait item per cardList slot, created on first use and reused by later batches; index
	/// i belongs to cardRoot[i] and cardList[i].
	/// </summary>
	DualCardItem[]		playerCardList;
	StaffDualCardUI[]	staffCardList;
	List<PlayerBase>	pbList;
	List<StaffBase>		staffList;
	/// <summary>
	/// Count of cards still in the list when Active was called, including those beyond the slot
	/// count; it selects the open animation.
	/// </summary>
	int					totalCardCount = 0;
	/// <summary>
	/// Set by OnClick_Next and not reset by Init or Clear, so every batch after the first plays
	/// Anim_Next1.
	/// </summary>
	bool				isNextStep = false;
	float				delayTime = 0.3f;
	ExpireTimer			timer;
	/// <summary>
	/// Number of slots the current batch fills; currOpenCardCount is the next slot to reveal.
	/// </summary>
	int					openCardCount = 0;
	int					currOpenCardCount = 0;
	/// <summary>
	/// True from SetOpenCardDelayEffect until ActiveCardOpen has revealed the batch; Next and Close
	/// are refused meanwhile.
	/// </summary>
	bool				isActiveCardOpen = false;

	/// <summary>
	/// Picks the player or staff path in ActiveButton, Close, OnClick_Next, ActiveCardOpen and
	/// Clear; Open sets it before Init.
	/// </summary>
	bool				bPlayerType = true;

	/// <summary>
	/// Keeps the caller's list by reference, so the removals made while filling slots shrink that
	/// same list.
	/// </summary>
	public void Active(List<PlayerBase> obtainCards, bool firstLoad)
	{
		// 카드 리스트 셋팅
		pbList = obtainCards;
		totalCardCount = pbList.Count;
		// 버튼 셋팅
		UIUtil.SetLabel(button_Close, "Card_Open", 900081);
		UIUtil.SetLabel(button_Next, "Card_Open", 911107);

		// 재화에 대한 처리를 여기서하자 나중에 이벤트 도입되면 이부분만 변경하면된다.
		UIUtil.SetActive(AuctionGroup, true);
		UIUtil.SetLabel(Label_Auction_Price_Title, 925542); // "능력가치 합계"
		// 초기화 및 셋팅
		InitPlayerCardList();
		if (firstLoad)
			AppSound.PlayUISound(UIEffectSound.Card_Draft_Start1, true, 0f, 0f);
		// Every root and box is hidden first; filling reactivates only the used roots, and the
		// reveal reactivates the boxes, so unused slots stay hidden.
		ActiveCardObjList(false);
		// Reset before filling so the label shows only this batch's sum.
		totalPrice = 0;
		SetPlayerCardList();
		UIUtil.SetLabel(Label_Auction_Price, Manage.Utility.GetMoneyText(totalPrice), CustomColor.Color_01);

		ActiveButton();
	}	
	/// <summary>
	/// Same flow as the player variant, but with no price total, so the currency group is hidden.
	/// </summary>
	public void Active(List<StaffBase> obtainCards, bool firstLoad, bool bLegend = false)
	{
		// 카드 리스트 셋팅
		staffList = obtainCards;
		totalCardCount = staffList.Count;
		// 버튼 셋팅
		UIUtil.SetLabel(button_Close, "Card_Open", 900081);
		UIUtil.SetLabel(button_Next, "Card_Open", 911107);

		UIUtil.SetActive(AuctionGroup, false);

		// 초기화 및 셋팅
		InitStaffCardList();
		if (firstLoad)
			AppSound.PlayUISound(UIEffectSound.Card_Draft_Start1, true, 0f, 0f);
		ActiveCardObjList(false);
		SetStaffCardList();

		ActiveButton();
	}

	//------- 초기화 셋팅 ---------------
	void InitPlayerCardList()
	{
		// Portraits are created only on the first call, placed under each box's PlayerPortrait
		// child at the origin with unit scale; later calls just reactivate them.
		if (playerCardList == null)
		{
			playerCardList = new DualCardItem[cardList.Length];
			for (int i = 0; i < playerCardList.Length; i++)
			{
				playerCardList[i] = UIUtil.GetPrefab<DualCardItem>(cardList[i], AppResc.dualCardItem);
				if (playerCardList[i] != null)
				{
					GameObject obj = GameObjectUtil.FindChildByName(cardList[i], "PlayerPortrait");
					if (obj != null)
					{
						Transform tr = playerCardList[i].transform;
						tr.parent = obj.transform;
						tr.localPosition = Vector3.zero;
						tr.localScale = Vector3.one;			// 스케일 이제 1로
					}

					// 포트레이트 뎁스 바꾸자
					UIWidget	widget = null;
					widget = playerCardList[i].GetComponent<UIWidget>();
					if (widget != null)
					{
						// In NGUI a higher depth draws over widgets with a lower depth.
						widget.depth = 3500;
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < playerCardList.Length; i++)
			{
				playerCardList[i].SetActive(true);
			}
		}
	}
	void InitStaffCardList()
	{
		if (staffCardList == null)
		{
			staffCardList = new StaffDualCardUI[cardList.Length];
			for (int i = 0; i < staffCardList.Length; i++)
			{
				staffCardList[i] = UIUtil.GetPrefab<StaffDualCardUI>(cardList[i], AppResc.staffDualCardPrefab);
				if (staffCardList[i] != null)
				{
					GameObject obj = GameObjectUtil.FindChildByName(cardList[i], "StaffPortrait");
					if (obj != null)
					{
						Transform tr = staffCardList[i].transform;
						tr.parent = obj.transform;
						tr.localPosition = Vector3.zero;
						tr.localScale = Vector3.one;			// 스케일 이제 1로
					}

					// Staff boxes hide the enchant group and blank the name and cost labels.
					UIGrid glist = GameObjectUtil.FindChildComponentByName<UIGrid>(cardList[i].transform, "enchant_Group");
					if (glist != null)
						UIUtil.SetActive(glist, false);

					// 스태프 임시값 변경
					UIUtil.SetLabel(cardList[i], "name_Staff", string.Empty);
					UIUtil.SetLabel(cardList[i], "name_Staff_cost", string.Empty);

					// 포트레이트 뎁스 바꾸자
					UIWidget	widget = null;
					widget = staffCardList[i].GetComponent<UIWidget>();
					if (widget != null)
					{
						widget.depth = 3500;
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < staffCardList.Length; i++)
			{
				staffCardList[i].SetActive(true);
				UIUtil.SetLabel(cardList[i], "name_Player", string.Empty);
				UIUtil.SetLabel(cardList[i], "name_Staff_cost", string.Empty);
			}
		}
	}

	void ActiveCardObjList(bool active)
	{
		for (int i = 0; i < cardRoot.Length; i++)
		{
			UIUtil.SetActive(cardRoot[i], active);
		}
		for (int i = 0; i < cardList.Length; i++)
		{
			UIUtil.SetActive(cardList[i], active);
		}
	}

	/// <summary>
	/// Example: with 7 players and 5 slots, validCount is 5, slots 0 to 4 get the first five
	/// players, and pbList keeps 2, so ActiveButton shows Next. With 3 players, validCount is 3 and
	/// the list ends empty.
	/// </summary>
	void SetPlayerCardList()
	{
		int validCount = 0;
		// Json 에서 받아온 카드리스트가 셋팅된 카드 리스트 갯수보다 클경우 셋팅된 카드 갯수만큼 따오자
		if (pbList.Count > cardList.Length)
		{
			validCount = cardList.Length;
		}
		else
		{
			validCount = pbList.Count;
		}

		for (int i = 0; i < validCount; i++)
		{
			// Always reads index 0 because the previous pass removed the former head.
			PlayerBase pb = pbList[0];
			ApplyPlayerCardInfo(i, pb);
			// 리스트에서 지워줘
			pbList.RemoveAt(0);
			// 토탈 가격 추가
			totalPrice += pb.price;
			// 그리드 정리
			grid.repositionNow = true;
		}

		// Starts the reveal only for the slots filled in this batch.
		SetOpenCardDelayEffect(validCount);
	}
	void SetStaffCardList()
	{
		// Json 에서 받아온 카드리스트가 셋팅된 카드 리스트 갯수보다 클경우 셋팅된 카드 갯수만큼 따오자
		int validCount = 0;
		if (staffList.Count > cardList.Length)
		{
			validCount = cardList.Length;
		}
		else
		{
			validCount = staffList.Count;
		}

		for (int i = 0; i < validCount; i++)
		{
			StaffBase s = staffList[0];
			ApplyStaffCardInfo(i, s);
			// 리스트에서 지워줘
			staffList.RemoveAt(0);
			// 그리드 정리
			grid.repositionNow = true;
		}
		SetOpenCardDelayEffect(validCount);
	}

	/// <summary>
	/// Shows the slot root, applies the player to its portrait, blanks the name, writes the price
	/// into name_Cost, then sets the material labels.
	/// </summary>
	void ApplyPlayerCardInfo(int index, PlayerBase pb)
	{
		GameObject	obj = cardRoot[index];
		UIUtil.SetActive(obj, true);
		playerCardList[index].Apply(pb);

		GameObject contents = cardList[index];
		UIUtil.SetLabel(contents, "name_Player", string.Empty);
		UIUtil.SetLabel(contents, "name_Cost", Manage.Utility.GetMoneyText(pb.price));

		ApplyMaterialLabel(contents, pb.playerID);
	}

	void ApplyStaffCardInfo(int index, StaffBase staff)
	{
		GameObject	obj = cardRoot[index];
		UIUtil.SetActive(obj, true);
		staffCardList[index].Apply(staff);
	}


	/// <summary>
	/// Each group is shown only when its table has a row for playerID: MaterialPointGroup uses
	/// LegendPlayerListTBL and shows the year-name text, while MaterialReqGroup uses TeamAbilityTBL
	/// and shows the team name with its icon from the DynAtlas_Unify1 atlas.
	/// </summary>
	void ApplyMaterialLabel(GameObject go, int playerID)
	{
		UIGrid uiGrid = GameObjectUtil.FindChildComponentByName<UIGrid>(go.transform, "enchant_Group");
		
		GameObject objPoint = GameObjectUtil.FindChildByName(go, "MaterialPointGroup");
		GameObject objReq = GameObjectUtil.FindChildByName(go, "MaterialReqGroup");

		// 돌파 포인트 수치 셋	
		UISprite sprPointImg = GameObjectUtil.FindChildComponentByName<UISprite>(objPoint.transform, "Img_Icon");
		UISprite sprReqImg    = GameObjectUtil.FindChildComponentByName<UISprite>(objReq.transform, "Img_Icon");

		LegendPlayerTBLData legendData = LegendPlayerListTBL.GetDataByPlayerMaterial(playerID);
		TeamAbilityData teamData = TeamAbilityTBL.GetDataByPlayerMaterial(playerID);

		bool isActivePoint = legendData != null;
		bool isActiveReq = teamData != null;

		UIUtil.SetActive(objPoint, isActivePoint);
		UIUtil.SetActive(objReq, isActiveReq);

		if (isActivePoint && sprPointImg != null)
		{
			UIUtil.SetLabel(objPoint, "PointValue", Manage.Utility.GetPlayerYearNameText(legendData.playerID));
			sprPointImg.atlas = Card.Utility.GetPlayerCardIconAtlas();
		}
		
		if (isActiveReq && sprReqImg != null)
		{
			UIUtil.SetLabel(objReq, "PointValue", Manage.Utility.GetString(teamData.name));
			sprReqImg.atlas = AppAtlas.Utility.GetUIAtlas("DynAtlas_Unify1");
			UIUtil.SetSprite(sprReqImg, teamData.icon, true);
		}
		
		// Relays out the enchant grid after groups are shown or hidden.
		uiGrid.repositionNow = true;
	}

	// 다음 상황에 대한 정리
	void ActiveButton()
	{
		// A null list counts as having cards left, so Next is shown.
		if (bPlayerType)
		{
			if (pbList == null || pbList.Count > 0)
			{
				UIUtil.SetActive(button_Next, true);
				UIUtil.SetActive(button_Close, false);
			}
			else
			{
				UIUtil.SetActive(button_Next, false);
				UIUtil.SetActive(button_Close, true);
			}
		}
		else
		{
			if (staffList == null || staffList.Count > 0)
			{
				UIUtil.SetActive(button_Next, true);
				UIUtil.SetActive(button_Close, false);
			}
			else
			{
				UIUtil.SetActive(button_Next, false);
				UIUtil.SetActive(button_Close, true);
			}
		}
	}
	/// <summary>
	/// Does nothing while the current list still holds cards or a reveal is running; otherwise
	/// plays the cancel sound and hides the window.
	/// </summary>
	void Close()
	{
		if (bPlayerType)
		{
			if (pbList != null && pbList.Count != 0) return;
		}
		else
		{
			if (staffList != null && staffList.Count != 0) return;
		}

		if (isActiveCardOpen) return;		// 카드 쨘날라갈때는 안됨
		AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
		UIUtil.SetActive(this, false);
	}
	// 다음 버튼 누름
	public void OnClick_Next()
	{
		// Re-enters Active with the remaining list and firstLoad false, so the start sound is not
		// replayed.
		if (isActiveCardOpen) return;

		isNextStep = true;

		if (bPlayerType)
			Active(pbList, false);
		else
			Active(staffList, false);
	}

	public void OnClick_Close()
	{
		Close();
	}

	/// <summary>
	/// The timer drives the reveal: each expiry calls ActiveCardOpen, which re-arms it.
	/// </summary>
	void Update()
	{
		if (isActiveCardOpen)
		{
			if (timer.isExpire)
			{
				ActiveCardOpen();
			}
		}
	}

	// 카드 딜 딜레이 이펙트
	void SetOpenCardDelayEffect(int cardCount)
	{
		// 카드 딜 딜레이 시간 초기화
		float time = delayTime;

		Animation	eAni = eff_Scene.GetComponent<Animation>();
		if (eAni.IsPlaying("Anim"))
		{
			// 뒤에 있는애 딜 시간
			time = 1.5f;	// 이 정도는해줘야 카드 뒤가 탁 잘리는 것이 보인다.
		}

		openCardCount = cardCount;
		timer.Active(time);

		eAni = eff_Card_Add.GetComponent<Animation>();
		if (eAni != null)
		{
			if (isNextStep)
				eAni.Play("Anim_Next1");
			else if (totalCardCount == 1)
				eAni.Play("Anim_Open1");
			else if (totalCardCount > 1 && totalCardCount < 6)
				eAni.Play("Anim_Open");
			else
				eAni.Play("Anim_Open6");
		}

		isActiveCardOpen = true;
	}

	/// <summary>
	/// Each call reveals slot currOpenCardCount: it activates the box and its SD_1st child, shows
	/// SD_Good only for good cards, plays the matching sound, advances, and re-arms for delayTime.
	/// Example: with openCardCount 3, calls open slots 0, 1 and 2 at 0.3 s spacing, and the fourth
	/// call resets the index and ends the reveal.
	/// </summary>
	void ActiveCardOpen()
	{
		if (currOpenCardCount < openCardCount)
		{
			if (cardList[currOpenCardCount] == null)
				return;
			if (bPlayerType)
			{
				if (playerCardList[currOpenCardCount] == null)
					return;
			}
			else
			{
				if (staffCardList[currOpenCardCount] == null)
					return;
			}

			// 카드 한장씩 오픈
			GameObject obj = cardList[currOpenCardCount];
			UIUtil.SetActive(obj, true);
			UIUtil.SetActive(GameObjectUtil.FindChildByName(obj, "SD_1st"), true);

			bool isGood = false;
			if (bPlayerType)
				isGood = playerCardList[currOpenCardCount].playerBase.isGoodCard;
			else
				isGood = staffCardList[currOpenCardCount].staffBase.isGoodCard;

			UIUtil.SetActive(GameObjectUtil.FindChildByName(obj, "SD_Good"), isGood);

			if (isGood)
				AppSound.PlayUISound(UIEffectSound.Card_Draft_Good, true, 0f, 0f);
			else
				AppSound.PlayUISound(UIEffectSound.Card_Draft_Open, true, 0f, 0f);

			currOpenCardCount++;
			timer.Active(delayTime);
		}
		else
		{
			currOpenCardCount = 0;
			isActiveCardOpen = false;
		}
	}

	//---------------------------------------------

	public override void Init()
	{
		base.Init();

		Clear();
	}

	/// <summary>
	/// Close may refuse while cards remain, but true is returned either way.
	/// </summary>
	public override bool Shuts()
	{
		Close();
		return true;
	}

	/// <summary>
	/// With bPlayerType true it hides the staff portraits and empties staffList; otherwise it hides
	/// the player portraits and empties pbList.
	/// </summary>
	public override void Clear()
	{
		if (bPlayerType)
		{
			if (staffCardList != null)
			{
				for (int i = 0; i < staffCardList.Length; i++)
				{
					staffCardList[i].SetActive(false);
				}
				if (staffList != null)
					staffList.Clear();
			}
		}
		else
		{
			if (playerCardList != null)
			{
				for (int i = 0; i < playerCardList.Length; i++)
				{
					playerCardList[i].SetActive(false);
				}
				if (pbList != null)
					pbList.Clear();
			}
		}
	}

	/// <summary>
	/// bPlayerType must be set before Init, because Clear branches on it, and before Active,
	/// because the buttons and the reveal read it.
	/// </summary>
	public static EffectCardDraft Open(List<PlayerBase> obtainCards)
	{
		EffectCardDraft	cDraft = MainUI.ActiveUI<EffectCardDraft>(UI.CardDraft, new UIResc(@"Prefab/UI/UI_DraftCard"), true, false);
		if (cDraft != null)
		{
			cDraft.bPlayerType = true;

			cDraft.Init();
			cDraft.Active(obtainCards, true);
		}

		return cDraft;
	}

	public static EffectCardDraft Open(List<StaffBase> obtainCards)
	{
		EffectCardDraft	cDraft = MainUI.ActiveUI<EffectCardDraft>(UI.CardDraft, new UIResc(@"Prefab/UI/UI_DraftCardStaff"), true, false);
		if (cDraft != null)
		{
			cDraft.bPlayerType = false;

			cDraft.Init();
			cDraft.Active(obtainCards, true);
		}
		return cDraft;
	}

	/// <summary>
	/// Plays the second draft-start sound; nothing in this class calls it.
	/// </summary>
	public void OnAniEvent_Start2()
	{
		AppSound.PlayUISound(UIEffectSound.Card_Draft_Start2, true, 0f, 0f);
	}
}
