/*
 * Shows one trade suggestion, either a gold reward or a player card with its price. Apply reads
 * the offer index and type from TradeSuggestData. Type 0 builds a front and back card once and
 * fills both with the player, while any other type shows the gold amount through the item view.
 * Clicking the element reports idx through onSelect. Clicking a card flips between its front and
 * back positions.
 */
using UnityEngine;

public class PlayerTradeSuggestItemUI : MonoBehaviour
{
	[SerializeField] private GameObject goldGroup;
	[SerializeField] private GameObject playerGroup;
	[SerializeField] private UISprite sprite_itemSelect;
	[SerializeField] private BoxCollider collider;

	[SerializeField] private GameObject frontCardPrefab;
	[SerializeField] private GameObject frontCardPos;
	private CardUI frontCard;

	[SerializeField] private GameObject backCardPrefab;
	[SerializeField] private GameObject backCardPos;
	private CardUI backCard;

	[SerializeField] private Unit.ItemUnitUI itemUI;
	[SerializeField] private UILabel label_PriceTitle;
	[SerializeField] private UILabel label_Price;

	public dgOnUIEventArg1 onSelect;

	public int idx { get; set; }
	private bool		select;
	public int type;

	// Use this for initialization
	public void Start ()
	{
		UIUtil.SetLabel(label_PriceTitle, 928005/*젠*/);
	}
	public void Clear()
    {
	}

	/// <summary>
	/// Any non-zero type takes the gold branch, and only 0 uses the cards. The closing
	/// SetSelected(false) resets the highlight every time the item is reapplied.
	/// </summary>
	public void Apply( TradeSuggestData suggest )
	{
		idx = suggest.btOfferIndex;
		type = suggest.btOfferType;
		if( type != 0 )
		{
			UIUtil.SetActive( playerGroup, false );
			UIUtil.SetActive( goldGroup, true );

			if( null != itemUI )
			{
				itemUI.SetToolTip( null,false );
				itemUI.SetViewer( new Unit.ItemUnitUI.Viewer( false, true, 0.0f ) );
				itemUI.SetItemIconPrefab( new UIResc( AppResc.uiItemIcon128 ),false );
				itemUI.Apply( new ItemUnit( Manage.App.Utility.GetDefaultGoldItemID(), ( int )suggest.nObtainMoney ),false );
			}
		}
		else
		{
			UIUtil.SetActive( playerGroup, true );
			UIUtil.SetActive( goldGroup, false );

			Setup_PlayerCard();
			Adjust_SelectCard( suggest.nPlayerUID,suggest.playerPrice );
		}

		SetSelected( false );
	}

	/// <summary>
	/// For player offers, the card colliders are on only while selected and the element collider is
	/// off. A selected item's clicks therefore flip the card instead of selecting it again.
	/// </summary>
	public void SetSelected( bool selected )
	{
		if( type == 1 )
		{
			UIUtil.SetActive( sprite_itemSelect, selected );
		}
		else if( type == 0 )
		{
			frontCard.SetSelected( selected, Card.SelectType.Dest );
			frontCard.SetEnableCollider( selected );
			backCard.SetSelected( selected, Card.SelectType.Dest );
			backCard.SetEnableCollider( selected );
		}

		if( null != collider )
			 collider.enabled = !selected;

		select = selected;
	}
	public void OnClickElement()
	{
		AppSound.PlayUISound( UIEffectSound.MenuSelect );

		if( null != onSelect )
			 onSelect( idx );
	}


	/// <summary>
	/// Cards are created on the first player offer and reused on later Apply calls. The position
	/// object stays hidden while the prefab is instantiated.
	/// </summary>
	void Setup_PlayerCard()
	{
		if( null == frontCard )
		{
			UIUtil.SetActive( frontCardPos, false );
			frontCard = UIUtil.GetPrefab<CardUI>( frontCardPos, frontCardPrefab );
			if( null != frontCard )
			{
				frontCard.onClick = OnClickPlayerCard;
				UIUtil.SetActive( frontCard, true );
			}
		}

		if( null == backCard )
		{
			UIUtil.SetActive( backCardPos, false );
			backCard = UIUtil.GetPrefab<CardUI>( backCardPos, backCardPrefab );
			if( null != backCard )
			{
				backCard.onClick = OnClickBackCard;
				UIUtil.SetActive( backCard, true );
			}
		}
	}

	/// <summary>
	/// Leaves the front position shown and the back hidden, so a newly applied player always starts
	/// face up.
	/// </summary>
	public void Adjust_SelectCard( int playerUID, long price )
	{
		if( null != frontCard )
		{
			UIUtil.SetActive( frontCard, true );
			frontCard.Apply( playerUID, 1 );
			UIUtil.SetActive( frontCardPos, true );
		}

		if( null != backCard )
		{
			UIUtil.SetActive( frontCard, true );
			backCard.Apply( playerUID, 1 );
			UIUtil.SetActive( backCardPos, false );
		}

		if( null != label_Price )
			 UIUtil.SetLabel( label_Price, Manage.Utility.GetMoneyText( price ) );		
	}

	/// <summary>
	/// True hides the front position and shows the back. Clicking the front card passes true, and
	/// clicking the back card passes false.
	/// </summary>
	void FlipPlayerCard( bool isFrontCard )
	{
		frontCardPos.SetActive( !isFrontCard );
		backCardPos.SetActive( isFrontCard );
	}

	public void OnClickPlayerCard( int nPlayerUID )
	{
		FlipPlayerCard( true );
	}

	public void OnClickBackCard( int nPlayerUID )
	{
		FlipPlayerCard( false );
	}
}
