using UnityEngine;

/// <summary>
/// The reward pick after a match: the cards lie face down, the one picked shows the match's
/// reward (pickItem) and the others then show the decoy items. One pick per Apply.
/// </summary>
public class MatchRewardPickUI : UIBase
{
	[SerializeField] Unit.ItemUnitUI[]	item_Cards;

	ItemUnit		pickItem;
	ItemUnits		decoItems;
	dgOnUIEvent		onPickItem;

	public bool		isPicked		{ get; private set; }
	public int		pickedIndex		{ get; private set; }

	/// <summary>
	/// isAuto hides nothing: the auto player then picks through OnPickAuto.
	/// </summary>
	public bool Apply( ItemUnit pickItem, ItemUnits decoItems, dgOnUIEvent onPickItem, bool isAuto = false )
	{
		this.pickItem	= pickItem;
		this.decoItems	= decoItems;
		this.onPickItem	= onPickItem;
		isPicked		= false;
		pickedIndex		= -1;

		// Face down until picked.
		if ( item_Cards != null )
		{
			for ( int i = 0; i < item_Cards.Length; ++i )
			{
				UIUtil.SetActive( item_Cards[i], false );
			}
		}
		return true;
	}

	/// <summary>
	/// The card buttons: the picked card shows the reward, every other card a decoy in order.
	/// Without cards the pick still counts, so the result can go on.
	/// </summary>
	public void OnPick( int index )
	{
		int count = ( item_Cards != null ) ? item_Cards.Length : 0;
		if ( isPicked || index < 0 || ( count > 0 && index >= count ) )
		{
			return;
		}

		isPicked	= true;
		pickedIndex	= index;

		int deco = 0;
		for ( int i = 0; i < count; ++i )
		{
			if ( i == index )
			{
				ShowCard( i, pickItem );
			}
			else if ( decoItems != null && deco < decoItems.items.Count )
			{
				ShowCard( i, decoItems.items[deco++] );
			}
		}

		AppSound.PlayUISound( UIEffectSound.Ok );

		if ( onPickItem != null )
		{
			onPickItem();
		}
	}

	public void OnPickAuto()
	{
		int count = ( item_Cards != null ) ? item_Cards.Length : 0;
		OnPick( ( count > 0 ) ? Random.Range( 0, count ) : 0 );
	}

	void ShowCard( int index, ItemUnit item )
	{
		if ( item_Cards[index] == null )
		{
			return;
		}
		UIUtil.SetActive( item_Cards[index], true );
		item_Cards[index].Apply( item );
	}
}
