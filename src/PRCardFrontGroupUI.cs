using UnityEngine;

/// <summary>
/// The recruit popup's front card: the player to be scouted or exchanged, with its reveal effect.
/// </summary>
public class PRCardFrontGroupUI : UIBase
{
	[SerializeField]	CardUI		uiCard;
	[SerializeField]	GameObject	goCardEffect;

	public void SetCardFrontInfo(int playerID, byte enchant, byte rank, byte playStyle)
	{
		UIUtil.SetActive(goCardEffect, false);
		PlayerBase player = PlayerFactory.BuildNewCard(playerID, enchant, rank);
		if (player != null)
			uiCard.Apply(player);
	}

	public void ActiveCardEffect()
	{
		UIUtil.SetActive(goCardEffect, true);
	}
}
