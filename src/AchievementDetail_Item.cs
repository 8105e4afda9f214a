/*
 * Draws one step row of the detail panel. Apply colours the row as finished, current or locked by
 * comparing its index with the clear level, writes the step number and condition count, and shows
 * the step's reward icon. OnClick reports the stored index through ClickAction, and Select toggles
 * the highlight sprite.
 */
using UnityEngine;

public class AchievementDetail_Item : MonoBehaviour
{
    [SerializeField] private UILabel label_level;
    [SerializeField] private UILabel label_count;

    [SerializeField] private UISprite[] sprite_state = new UISprite[2];

    [SerializeField] private UISprite sprite_select;
    [SerializeField] private UISprite sprite_complete;

    [SerializeField] private Unit.ItemUnitUI itemUI;

    /// <summary>
    /// Kept from Apply so that OnClick reports the step this row was last filled for.
    /// </summary>
    int index;

    public System.Action<int> ClickAction;

    public void Apply(AchievementData data, int _index)
    {
        index = _index;

        // Shown one-based, so index 0 reads "Step. 1".
        UIUtil.SetLabel(label_level, "Step. " + (index + 1).ToString());

        ItemTBLData itemData = Manage.Utility.GetItemData(data.missionAchieveData.nReward_Item[index]);

        // Steps below the clear level are finished. With clear level 2, indexes 0 and 1 are
        // finished, 2 is current, and 3 and 4 are locked.
        if (data.nClearLevel > _index)//Complete
        {
            sprite_state[0].color = CustomColor.Color_17;
            sprite_state[1].color = CustomColor.Color_17;

            label_level.color = CustomColor.Color_07;

            label_count.color = CustomColor.Color_07;
            UIUtil.SetLabel(label_count, Manage.Utility.GetStringFormat(954009, data.missionAchieveData.nMission_Condition[index].ToString()));
            
            sprite_complete.gameObject.SetActive(true);
        }
        else
        {
            if (data.nClearLevel == _index)//ProgressLevel
            {
                // A current step whose progress meets its condition gets the finished colour,
                // marking it claimable, but the complete sprite stays hidden.
                if (data.nProgress >= data.missionAchieveData.nMission_Condition[index])
                {
                    sprite_state[0].color = CustomColor.Color_17;
                    sprite_state[1].color = CustomColor.Color_17;
                }
                else
                {
                    sprite_state[0].color = CustomColor.Color_21;
                    sprite_state[1].color = CustomColor.Color_21;
                }

                label_level.color = CustomColor.Color_07;

                label_count.color = CustomColor.Color_07;
                UIUtil.SetLabel(label_count, Manage.Utility.GetStringFormat(954009, data.missionAchieveData.nMission_Condition[index].ToString()));
                sprite_complete.gameObject.SetActive(false);
            }
            else//Locked
            {
                sprite_state[0].color = CustomColor.Color_09;
                sprite_state[1].color = CustomColor.Color_09;

                label_level.color = CustomColor.Color_10;

                label_count.color = CustomColor.Color_10;
                UIUtil.SetLabel(label_count, Manage.Utility.GetStringFormat(954009, data.missionAchieveData.nMission_Condition[index].ToString()));
                sprite_complete.gameObject.SetActive(false);
            }
        }

        // The reward icon is drawn only when an item UI is assigned. It uses a count of 0 and no
        // tooltip.
        if (itemUI != null)
        {
            itemUI.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon64));
            itemUI.Apply(new ItemUnit(itemData.uID, 0));
            itemUI.SetToolTip(null, false);
        }
    }

    void OnClick()
    {
        // ClickAction must already be set, which the detail panel does in its Awake.
        ClickAction(index);
    }
    
    public void Select(bool bSelect)
    {
        sprite_select.gameObject.SetActive(bSelect);
    }
}
