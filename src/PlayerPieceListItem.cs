/*
 * One row of the piece exchange list. Apply stores the slot, player uid and enchant as keys for
 * lookup, and builds a fresh card from the offer to show the player. The row's buttons report back
 * through delegates set by the exchange box.
 */
using UnityEngine;

/// <summary>
/// One player of the piece exchange list: the card, the pieces and gold it needs, and its exchange
/// button.
/// </summary>
public class PlayerPieceListItem : MonoBehaviour
{
	[SerializeField]	Unit.PlayerBaseUI	unit_PlayerBase;
	[SerializeField]	UILabel				label_NeedPiece;
	[SerializeField]	UILabel				label_NeedGold;
	[SerializeField]	GameObject			goRecommand;

	public dgOnUIEvent			onClickCard;
	public dgOnClickExchange	onClickExchange;
	public dgOnUIEventArg1		onClickDetail;

	public byte	SLOT_NO		{ get; private set; }
	public int	playerUID	{ get; private set; }
	public byte	enchant		{ get; private set; }

	/// <summary>
	/// The slot comes in as its own argument and is what OnClickExchange reports. When the card
	/// can't be built, the card view is left as it was, but the labels still update.
	/// </summary>
	public void Apply(PlayerPiece.PiecePlayerInfo info, byte slotNo)
	{
		SLOT_NO		= slotNo;
		playerUID	= info.playerUID;
		enchant		= info.enchant;

		PlayerBase player = PlayerFactory.BuildNewCard(info.playerUID, info.enchant, info.rank);
		if (player != null)
			unit_PlayerBase.Apply(player);
		UIUtil.SetLabel(label_NeedPiece, info.needPiece.ToString());
		UIUtil.SetLabel(label_NeedGold, Manage.Utility.GetMoneyText(info.needGold));
		UIUtil.SetActive(goRecommand, info.isRecommand);
	}

	public void OnClickExchange()
	{
		if (onClickExchange != null)
			onClickExchange(SLOT_NO);
	}

	/// <summary>
	/// A card press fires onClickCard first, then onClickDetail with the stored player uid; either
	/// one may be unset.
	/// </summary>
	public void OnClickCard()
	{
		if (onClickCard != null)
			onClickCard();
		if (onClickDetail != null)
			onClickDetail(playerUID);
	}
}
