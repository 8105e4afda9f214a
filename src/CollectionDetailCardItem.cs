/*
 * Shows one card entry in the collection detail list: Init loads the card prefab under its root
 * once and sets the default price and button texts. Apply then shows a player card, dims it when
 * the player does not own it, and prices it from the player price manager. OnMoveAuction sends the
 * shown card's player ID on to the auction move.
 */
using UnityEngine;


public class CollectionDetailCardItem : UIBase
{
	#region Inspector
	[SerializeField] private GameObject			object_CardRoot		= null;
	[SerializeField] private UILabel			label_Price			= null;
	[SerializeField] private BandButtonUI		button_BandButton	= null;
	#endregion
	private DualCardItem						item_DualCard		= null;
	/// <summary>
	/// Falls back to 0 when no card prefab has been loaded.
	/// </summary>
	private int playerID
	{
		get
		{
			return (item_DualCard != null) ?  item_DualCard.playerID : 0;
		}
	}
	#region 오버라이드
	public override void Init()
	{
		base.Init();

		// The prefab is loaded only while no card is held, so calling Init again on the same item
		// reuses its card.
		if (item_DualCard == null)
		{
			if (object_CardRoot != null)
				item_DualCard = UIUtil.GetPrefab<DualCardItem>(object_CardRoot, new UIResc("UI/PlayerCard/DualCardItem") );
		}

		if (label_Price != null)
			UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(0L));

		if (button_BandButton != null)
		{
			button_BandButton.bandText = Manage.Utility.GetString(953011);
			button_BandButton.buttonText = Manage.Utility.GetString(953010);
			button_BandButton.Init();
		}
	}
	public override void Clear()
	{
		base.Clear();

		item_DualCard			= null;
		label_Price				= null;
		button_BandButton		= null;
	}
	#endregion

	public void Apply(PlayerBase playerBase, bool bHaveCard)
	{
		// The price stays 0 when either the card or the player data is missing.
		long p_MarketPrice = 0L;

		if (item_DualCard != null && playerBase != null)
		{
			item_DualCard.Apply(playerBase);
			item_DualCard.SetTextureColor(GetBlindTextureColor(!bHaveCard));

			p_MarketPrice = Singleton<PlayerPriceManager>.Inst.Get(playerBase.playerID, playerBase.playerEnchant, playerBase.rank);
		}

		if (label_Price != null)
			UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(p_MarketPrice));

		if (button_BandButton != null)
			button_BandButton.SetActiveBand(bHaveCard);
	}

	/// <summary>
	/// Cards the player does not own get a dark grey tint, and owned cards get plain white.
	/// </summary>
	private Color GetBlindTextureColor(bool bBlind)
	{
		if (bBlind == true)
		{
			return new Color(0.1764706f, 0.1764706f, 0.1764706f);
		}
		else
		{
			return new Color(1.0f, 1.0f, 1.0f);
		}
	}

	public void OnMoveAuction()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		Auction.App.Utility.OnAuctonMove(playerID);
	}
}
