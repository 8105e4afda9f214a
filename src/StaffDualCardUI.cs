/*
 * Keeps a front card and a back card under this object and flips between them. Both cards are
 * built through UIUtil.GetPrefab on the first Apply and are reused after that. Each Apply gives
 * both cards the same staff, shows the front, hides the back and turns off both colliders.
 */
using UnityEngine;

public class StaffDualCardUI : StaffCardUI
{
    private StaffCardUI frontCard;
    private StaffCardUI backCard;

    public override void Apply(StaffBase staff = null)
    {
        staffBase = staff;

        // A card is created only while its field is null, so later Apply calls reuse the existing
        // instances.
        if(frontCard == null) { frontCard = UIUtil.GetPrefab<StaffFrontCardUI>(gameObject, AppResc.staffFrontCardPrefab); }
        if(backCard == null) { backCard = UIUtil.GetPrefab<StaffBackCardUI>(gameObject, AppResc.staffBackCardPrefab); }

        if(frontCard != null)
        {
            frontCard.Apply(staff);
            frontCard.SetActive(true);
            frontCard.SetEnableCollider(false);
        }

        if(backCard != null)
        {
            backCard.Apply(staff);
            backCard.SetActive(false);
            backCard.SetEnableCollider(false);
        }
    }

    public override void Apply(int staffID)
    {
        Apply(GetStaffBase(staffID));
    }

    public override void SetSelected(bool isActive, StaffCard.SelectType type = StaffCard.SelectType.Dest)
    {
        // The type argument is not forwarded, so both cards take the default Dest tint.
        frontCard.SetSelected(isActive);
        backCard.SetSelected(isActive);
    }

    public void OnCardClick()
    {
        // XOR with true inverts each card's isActive. After Apply, one click hides the front and
        // shows the back, and a second click swaps them back.
        var toggle = true;

        if(frontCard != null) { frontCard.SetActive(frontCard.isActive ^ toggle); }
        if(backCard != null) { backCard.SetActive(backCard.isActive ^ toggle); }
    }

    /// <summary>
    /// true shows the front and hides the back; false does the reverse.
    /// </summary>
    public void SetCardActive(bool isActive)
    {
        if (frontCard != null) { frontCard.SetActive(isActive); }
        if (backCard != null) { backCard.SetActive(!isActive); }
    }
}
