/*
 * Shows a staff position label and, once a staff is given, a small staff card in a UI slot. Awake
 * builds the card under cardRoot, InitStaff sets the position and hides the card, and ApplyStaff
 * fills the card and shows it.
 */
using UnityEngine;

public class PreviewStaffItem : UIBase
{
    [SerializeField]
    UILabel label_Position;
    [SerializeField]
    Transform cardRoot;
	StaffSmallCardUI card;

    public Staff.Position position { get; private set; }

    void Awake()
    {
        AttatchCardItem();
    }

    void AttatchCardItem()
    {
        if (card == null)
        {
            var go = Instantiate(AppResc.staffSmallCardPrefab.gameObject);
            // If this fails, card stays null and the later calls skip the card.
            if (go == null) return;
            card = go.GetComponent<StaffSmallCardUI>();
            // The local transform is reset after parenting so the card sits at cardRoot's origin
            // on this item's layer.
            card.transform.parent = cardRoot;
            card.transform.localPosition = Vector3.zero;
            card.transform.localRotation = Quaternion.identity;
            card.transform.localScale = Vector3.one;
            card.gameObject.layer = this.gameObject.layer;
        }
    }

    public void InitStaff(Staff.Position pos)
    {
        this.position = pos;

        if (card != null) card.SetActive(false);

        UIUtil.SetLabel(label_Position, Staff.StaffUtility.GetPosition(position), null);
    }

    public void ApplyStaff(StaffBase staff)
    {
        // A null staff leaves the card as it was, which is hidden if InitStaff ran last.
        if (staff == null) return;

        if (card != null)
        {
            card.Apply(staff);
            card.SetActive(true);
        }
    }
}
