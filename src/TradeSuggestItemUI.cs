/*
 * Shows one offer in a suggestion list, either a player card with its price or a staff card
 * without one, and reports clicks by offer index. Each Apply clears the previous card, records the
 * offer index, builds a new card under cardRoot and resets the highlight. A click on an unselected
 * item passes the click to the card and then calls onSelect with idx.
 */
using UnityEngine;

public class TradeSuggestItemUI : MonoBehaviour
{

    [SerializeField]
    private GameObject cardRoot;
	/// <summary>
	/// At most one of these is set after Apply; Clear hides and drops whichever is set, so each
	/// Apply starts with no card shown.
	/// </summary>
	private DualCardItem playerCard = null;
    private StaffDualCardUI staffCard = null;

    //가격 UI
    [SerializeField]
    private GameObject	go_PriceGroup;
    [SerializeField]
    private UILabel		label_PriceTitle;
    [SerializeField]
    private UILabel		label_Price;

    public int idx
    {
        get;
        private set;
    }

    public int type
    {
        get;
        // Set only by the player Apply; a staff Apply leaves the previous value in place.
        private set;
    }

    private bool select = false;

    public dgOnUIEventArg1 onSelect = null;

    public void Start()
    {
        UIUtil.SetLabel(label_PriceTitle, 928005);
    }

    public void Clear()
    {
        if (playerCard != null)
        {
            playerCard.SetActive(false);
            playerCard = null;
        }

        if(staffCard != null)
        {
			staffCard.SetActive(false);
            staffCard = null;
        }
    }

    public void Apply(TradeSuggestData suggest)
    {
        Clear();

        idx = suggest.btOfferIndex;
        type = suggest.btOfferType;

        go_PriceGroup.SetActive(true);
		SetPlayerCard(suggest.nplayerUID, (PlayStyle)suggest.playStyle);

		SetPriceLabel( suggest.playerPrice );

        SetSelected(false);
    }

    public void Apply(TradeStaffSuggestData staffSuggestData)
    {
        Clear();

        idx = staffSuggestData.offerIndex;

        go_PriceGroup.SetActive(false);
		SetStaffCard(staffSuggestData.staff);

        SetSelected(false);
    }

    public void SetSelected(bool selected)
    {
        select = selected;
        // The player card is checked first; if no card was created, the flag is still stored but
        // nothing is highlighted.
        if (playerCard != null)
            playerCard.SetSelected(select, Card.SelectType.Dest);
        else if (staffCard != null)
            staffCard.SetSelected(select, StaffCard.SelectType.Dest);
    }

    public void OnClickElement()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        
        // The flag is changed only by SetSelected, not here, so repeated clicks keep firing
        // onSelect until the owner marks the item selected.
        if (select == false)
        {
			if (playerCard != null)
				playerCard.OnCardClick();
            else if(staffCard != null)
                staffCard.OnCardClick();

            if (onSelect != null)
                onSelect(idx);
        }
    }

    void SetPlayerCard(int UID, PlayStyle playStyle)
    {
        if (cardRoot == null)
            return;

		playerCard = UIUtil.GetPrefab<DualCardItem> (cardRoot, AppResc.dualCardItem);
		if (playerCard == null) return;

		playerCard.SetActive(true);
		playerCard.Apply(UID, playStyle);
		// The card's own collider is turned off so clicks reach this item, and OnClickElement
		// forwards them to the card.
		playerCard.SetEnableCollider(false);
    }

    void SetStaffCard(StaffBase staff)
    {
        if (cardRoot == null)
            return;

		staffCard = UIUtil.GetPrefab<StaffDualCardUI>(cardRoot, AppResc.staffDualCardPrefab);
		if (staffCard == null) return;

		staffCard.SetActive(true);
		staffCard.Apply(staff);
		staffCard.SetEnableCollider(false);
    }

    public void SetPriceLabel(long price)
    {
        if (label_Price == null)
            return;

        // Hidden for zero or negative prices, e.g. 0 hides the label; the text is set either way.
        UIUtil.SetActive(label_Price, 0L < price);
            UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(price));
    }
}
