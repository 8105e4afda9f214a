/*
 * Shows the detail box for one card collection: a title with team emblem, the reward item, a
 * progress gauge and a scrollable list of the collection's cards with their market prices. Open
 * activates the box and calls Apply, which only stores the collection and reward callback and
 * sends an auction base-price request for the collection's cards. The panels are filled by
 * RefreshUIs, which Init registers under the auction-price refresh type and which the static
 * Refresh also calls while the box is active. Each nested group class reads the same
 * CollectionData and updates only its own widgets, and OnReward hands the collection's UniqueID
 * back to the stored callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CollectionDetailBoxUI : UIBase
{
	#region 팀슬롯 데이터 그룹 클래스
	[Serializable]
	public class TitleGroup
	{
		[SerializeField] private UILabel label_Title		= null;		// 이름

		[SerializeField] private UITexture texture_Logo = null;

		public void Apply(CollectionData data)
		{
			// A null collection gives an empty title and team number -1 for the emblem lookup
			// below.
			CollectionSeriesData collectionData = (data != null) ? data.GetBasicInfo() : null;

			if (label_Title != null)
				UIUtil.SetLabel(label_Title, collectionData != null ? Manage.Utility.GetString(collectionData.NameEx) : "");

			if (texture_Logo != null)
			{
				int nTeamNO = collectionData != null ? collectionData.Group : -1;

				TeamListData teamListData = Manage.Utility.GetTeamListData(Manage.Utility.GetTeamIDFromTeamNO(nTeamNO));
				// When no team list entry is found for the group's team, the common emblem is
				// shown instead of a team logo.
				if (teamListData == null)
				{
					UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture("ps.data0.common_emblem"));
				}
				else
				{
					UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture(teamListData.teamLogo_Temp01));
				}

				// Team number 31 always ends on the common emblem, overriding whatever logo the
				// lookup above set.
				if (nTeamNO == 31) //< 카드 스트라이커즈
				{
					UIUtil.SetTexture(texture_Logo, Manage.Utility.GetTeamEmblemTexture("ps.data0.common_emblem"));
				}
			}
		}
	}
	#endregion

	#region 아이템 데이터 그룹 클래스
	[Serializable]
	public class ItemGroup
	{
		[SerializeField] private Unit.ItemUnitUX unit_ItemUX	= null;		// 아이템 UnitUX
		[SerializeField] private UILabel label_ItemName = null;		// 아이템 이름

		public void Apply(CollectionData data)
		{
			CollectionSeriesData collectionData = (data != null) ? data.GetBasicInfo() : null;
			// Without a collection the reward is built as item ID 0 with count 0; the name lookup
			// is passed true only when the count is above zero.
			var itemUnit = new ItemUnit((collectionData != null) ? collectionData.RewardItemID : 0, (collectionData != null) ? collectionData.RewardItemCount : 0);
			unit_ItemUX.Init(new UIResc((UIBase)AppResc.uiItemUnit128LabelEmpty));
			unit_ItemUX.Apply(itemUnit);
			if (label_ItemName != null)
				UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(itemUnit, (itemUnit.itemCount > 0) ? true : false));
		}
	}
	#endregion

	#region 슬라이더 그룹
	[Serializable]
	public class SliderGroup
	{
		[SerializeField] private UIProgressBar		progress_Gauge				= null;
		[SerializeField] private UILabel			label_curValue				= null;
		[SerializeField] private UILabel			label_maxValue				= null;
		[SerializeField] private UILabel			label_Slash					= null;
		[SerializeField] private UILabel			label_Collecting			= null;
		[SerializeField] private UILabel			label_Complete				= null;
		[SerializeField] private BandButtonUI		button_BandButton			= null;

		public void Apply(CollectionData data)
		{
			int nMaxCount = 0;
			int nCurCount = 0;
			float fRatio = 0.0f;
			if (data != null)
			{				
				// The out ratio is treated as a percentage: a ratio of 40 sets the gauge to 0.4,
				// while a zero or negative ratio keeps the gauge at 0.
				nCurCount = data.HaveCardCount2Collection(out fRatio);
				nMaxCount = data.CardListCount;
			}

			if (progress_Gauge != null)
				progress_Gauge.value = fRatio > 0f ? fRatio / 100f : 0f;

			if (label_curValue != null)
				UIUtil.SetLabel(label_curValue, nCurCount.ToString());

			if (label_maxValue != null)
				UIUtil.SetLabel(label_maxValue, nMaxCount.ToString());

			if (label_Collecting != null)
				UIUtil.SetLabel(label_Collecting, 953012);

			if (label_Complete != null)
				UIUtil.SetLabel(label_Complete, 953013);

			// Normal state shows the current and max counts, the slash and the collecting label;
			// any other state hides them and shows the complete label. In Complete the band button
			// is enabled with its band on; in any other non-Normal state it is enabled with the
			// band off.
			bool bActiveObject = (data.State == CollectionSeriesData.State.Normal);
			bool bSetBandActive = (data.State == CollectionSeriesData.State.Complete);
			if (label_curValue != null) UIUtil.SetActive(label_curValue,	bActiveObject);
			if (label_maxValue != null) UIUtil.SetActive(label_maxValue,	bActiveObject);
			if (label_Slash != null)	UIUtil.SetActive(label_Slash,		bActiveObject);
			if (label_Collecting != null)	UIUtil.SetActive(label_Collecting,	bActiveObject);
			if (label_Complete != null)	UIUtil.SetActive(label_Complete,	!bActiveObject);

			if (button_BandButton != null)
			{
				button_BandButton.SetButtonEnabled(!bActiveObject);
				button_BandButton.SetActiveBand(bSetBandActive);
			}
		}
	}
	#endregion
	

	#region Inspector
	/// <summary>
	/// Each group is filled from the same stored data on every RefreshUIs call.
	/// </summary>
	[SerializeField] private TitleGroup			group_Title			= null;		// 타이틀
	[SerializeField] private ItemGroup			group_item			= null;		// 보상아이템 그룸
	[SerializeField] private SliderGroup		group_Slider		= null;		// 슬라이더 그룹

	[SerializeField] private Unit.ScrollViewUI	unit_ScrollView		= null;		// 스크롤뷰

	[SerializeField] private BoxBaseFrameUI		baseFrameUI			= null;
	/// <summary>
	/// Awake writes fixed strings into entries 0 to 2, so this array needs at least three labels.
	/// </summary>
	[SerializeField] private UILabel[]			label				= null;		// 카드 컬렉션 라벨

	// 슬라이더 설정.
	[SerializeField] private UISlider			slider_value		= null;		// 슬라이더 바.
	[SerializeField] private UILabel			label_value			= null;		// 카드 진행도.
	[SerializeField] private UILabel			label_maxValue		= null;		// 최대 수량.
	[SerializeField] private UILabel			label_curValue		= null;		// 현재 보유 수량.
	[SerializeField] private UILabel			label_desc			= null;		// 설명.
	[SerializeField] private UILabel			label_state			= null;		// 상태.

	[SerializeField] private Unit.ItemUnitUI	itemUI				= null;		// 아이템 슬롯.

	[SerializeField] private UIButtonEx			button_reward		= null;		// 보상버튼.

	[SerializeField] private GameObject			complete			= null;		// 완료상태 오브젝트.

	[SerializeField]
	private UIScrollView Scroll = default;

	[SerializeField]
	private UIGrid Grid = default;

	[SerializeField]
	private GameObjectPool pool = default;
	#endregion

	// 보상버튼 연결.
	private Action<int>			rewardAction	= null;
	/// <summary>
	/// Set by Apply and read by RefreshUIs and OnReward.
	/// </summary>
	private CollectionData		data			= null;



	/// <summary>
	/// Returns the box without applying any data when activation yields no UI.
	/// </summary>
	public static CollectionDetailBoxUI Open(CollectionData data, Action<int> rewardAction)
	{
		CollectionDetailBoxUI ui = MainUI.ActiveUI<CollectionDetailBoxUI>(UI.CollectionDetailBoxUI, new UIResc("UI/IndividualPackages/CollectionDetailBoxUI"), true);
		if (ui != null)
			ui.Apply(data, rewardAction);

		return ui;
	}

	/// <summary>
	/// Redraws only a box that is currently active; a box hidden by OnClose is left untouched.
	/// </summary>
	public static void Refresh()
	{
		CollectionDetailBoxUI ui = MainUI.ActiveUI<CollectionDetailBoxUI>(UI.CollectionDetailBoxUI, new UIResc("UI/IndividualPackages/CollectionDetailBoxUI"), false);
		if (ui != null)
		{
			if (ui.gameObject.activeSelf)
				ui.RefreshUIs();
		}
	}

	private void Awake()
	{
		UIUtil.SetLabel(label[0], 953002);
		UIUtil.SetLabel(label[1], 951005);
		UIUtil.SetLabel(label[2], 951007);
	}

	#region 오버라이드
	public override void Init()
	{
		base.Init();

		unit_ScrollView.Init();

		// 전체 갱신
		RefreshUI.Register(GetType().ToString(), RefreshType.Auction_Price, RefreshUIs);
	}

	public override void Clear()
	{
		// Drops the registration Init made under the same type-name key, so a cleared box no
		// longer receives refresh calls.
		RefreshUI.Remove(GetType().ToString());

		base.Clear();
	}

	public override bool Shuts()
	{
		this.OnClose();

		return true;
	}
	#endregion

	/// <summary>
	/// Draws nothing itself; the panels and card list appear once RefreshUIs runs.
	/// </summary>
	public void Apply(CollectionData _data, Action<int> _rewardAction)
	{
		this.data			= _data;
		this.rewardAction	= _rewardAction;

		// 표시할 카드목록. 해당 ID에 대해 옥션평균금액 확인.
		Singleton<DataGlobalProtocol>.Inst.OnSend_R_AUCTION_BASEPRICE_EX(PlayerPriceManager.MakeKeyList(data));
	}

	// UI정보 갱신.
	public void RefreshUIs()
	{
		UIUtil.SetLabel(baseFrameUI.Title, 953014);

		// 그룹 데이터 적용.
		if (group_item != null)
			group_item.Apply(data);
		
		if (group_Title != null)
			group_Title.Apply(data);

		if (group_Slider != null)
			group_Slider.Apply(data);

		CollectionDetailCardItem CardItem;
		if (unit_ScrollView != null)
		{
			// The list is rebuilt from scratch on every refresh, so repeated price refreshes do
			// not stack duplicate card entries.
			unit_ScrollView.RemoveAll();

			if (data != null)
			{
				List<CollectionListItemData>		CardList = data.GetCardInfo();
				if (CardList != null)
				{
					for (int nCardListIndex = 0; nCardListIndex < CardList.Count; nCardListIndex++)
					{
						CardItem = unit_ScrollView.AddItem<CollectionDetailCardItem>();
						if (CardItem != null)
						{
							// Each entry builds a fresh card from the collection's UID, enchant
							// and rank values; IsActive tells the item whether the player owns it,
							// which drives its dimming and band.
							PlayerBase playerBase = PlayerFactory.BuildNewCard(CardList[nCardListIndex].CardUID, CardList[nCardListIndex].CardEnchantValue, CardList[nCardListIndex].CardRankValue);
							CardItem.Init();
							CardItem.Apply(playerBase, CardList[nCardListIndex].IsActive);
						}
					}
				}
			}
		}
	}

	public void OnClose()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
		// Only hides the object; the stored data and refresh registration stay, and Refresh skips
		// the box while it is hidden.
		gameObject.SetActive(false);
	}

	public void OnReward()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		// Passes the collection's UniqueID to the callback that was given to Open or Apply.
		rewardAction(data.UniqueID);		
	}
}
