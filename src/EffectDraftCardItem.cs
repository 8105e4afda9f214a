/*
 * Fills one draft card: creates the card UI under its root from the prefab and shows the good-card
 * marker when the player has it. It then labels the slot number and the lineup position name
 * according to whether the player is a pitcher or a batter.
 */
using UnityEngine;

public class EffectDraftCardItem : MonoBehaviour
{
    [SerializeField]
    UILabel label_LineupPosition;

    [SerializeField]
    UILabel label_SlotNo;

    [SerializeField]
    UISprite label_SlotNoBG;

    [SerializeField]
    GameObject goCardRoot;
    [SerializeField]
    GameObject prefab_Card;

    [SerializeField]
    GameObject goGoodCard;

    CardUI uiCard;


    public void Apply(PlayerBase player, int index, int pos)
    {
        uiCard = UIUtil.GetPrefab<CardUI>(goCardRoot, prefab_Card);
        uiCard.Apply(player);

        UIUtil.SetActive(goGoodCard, player.isGoodCard);

        if(player.isPitcher)
        {
            UIUtil.SetLabel(label_SlotNo, (index + 1).ToString());
            UIUtil.SetLabel(label_LineupPosition, TeamManage.Utility.GetLineupItemPitcherName(index));
            // The displayed slot is index plus one, so index 4 shows "5"; from index 5 on,
            // pitchers hide the number and its background.
            if(index >= 5)
            {
                UIUtil.SetActive(label_SlotNo, false);
                UIUtil.SetActive(label_SlotNoBG, false);
            }
        }
        else
        {
            UIUtil.SetLabel(label_SlotNo, (index + 1).ToString());
            UIUtil.SetLabel(label_LineupPosition, TeamManage.Utility.GetLineupItemBatterPositionName((PlayerPosition)pos));
            // Batters keep the slot number visible up to index 8, which shows "9", and hide it
            // from index 9.
            if(index >= 9)
            {
                UIUtil.SetActive(label_SlotNo, false);
                UIUtil.SetActive(label_SlotNoBG, false);
            }
        }

        // The card starts 900 units to the right of its local origin; the caller repositions the
        // grid after Apply returns.
        gameObject.transform.localPosition = new Vector3(900f, 0f, 0f);
    }
}
