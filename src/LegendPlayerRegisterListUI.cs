using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of the legend register list: up to as many cards as the row holds; a card click gives
/// the card's unique id.
/// </summary>
public class LegendPlayerRegisterListUI : UIBase
{
	[SerializeField]	CardUI[]	uiCards;

	public System.Action<int> onClickCard;

	List<PlayerBase> lstPlayer = new List<PlayerBase>();

	/// <summary>
	/// A null list empties the row.
	/// </summary>
	public void Apply(List<PlayerBase> lst)
	{
		lstPlayer.Clear();
		if (lst != null)
			lstPlayer.AddRange(lst);

		for (int i = 0; i < uiCards.Length; ++i)
		{
			if (uiCards[i] == null)
				continue;
			bool isCard = i < lstPlayer.Count;
			uiCards[i].gameObject.SetActive(isCard);
			if (!isCard)
				continue;
			uiCards[i].Apply(lstPlayer[i]);
			uiCards[i].onClickUID = OnClickCard;
			uiCards[i].SetSelected(false);
		}
	}

	/// <summary>
	/// True when the row holds the card, which is then shown selected.
	/// </summary>
	public bool ApplyPlayerSelect(int playerUID)
	{
		int idx = lstPlayer.FindIndex(x => x.uniqueID == playerUID);
		if (idx < 0)
			return false;
		if (idx < uiCards.Length && uiCards[idx] != null)
			uiCards[idx].SetSelected(true);
		return true;
	}

	public void SetCardSelect(int playerUID)
	{
		for (int i = 0; i < uiCards.Length && i < lstPlayer.Count; ++i)
		{
			if (uiCards[i] != null)
				uiCards[i].SetSelected(lstPlayer[i].uniqueID == playerUID);
		}
	}

	public void OnClickCard(int uID)
	{
		if (onClickCard != null)
			onClickCard(uID);
	}
}
