/*
 * One row in the rank history list, showing either a rank sprite or a reward item. Each Apply call
 * clears the other half. ApplyRank hides the row for "LeadCount" or an empty name; otherwise it
 * shows the sprite and resets the item slot with an empty ItemUnit. ApplyReward shows the row only
 * for a valid item and clears the sprite block by passing null.
 */
using UnityEngine;

public class HistoryRankInfoItemUI : UIBase
{
    [SerializeField] private RankInfoUI             uiRankInfo      = new RankInfoUI();
    [SerializeField] private Unit.ItemUnitUX        uxRewardItem    = new Unit.ItemUnitUX();

    public void Init(UIResc item_prefab)
    {
        if(uxRewardItem.goItemRoot != null)
        {
            uxRewardItem.Init(item_prefab, Singleton<ItemToolTip>.Inst);
        }
    }

    public void ApplyRank(string spriteName)
    {
        if (spriteName == "LeadCount")
        {
            SetActive(false);
        }
        else
        {
            UIUtil.SetActive(this, !string.IsNullOrEmpty(spriteName));

            if(!isActive) { return; }    

            uiRankInfo.Apply(spriteName);
            uxRewardItem.Apply(new ItemUnit(), true);
        }
    }

    public void ApplyReward(int itemUID, int count, bool isNameMark)
    {
        ApplyReward(new ItemUnit(itemUID, count), isNameMark);
    }

    public void ApplyReward(ItemUnit item, bool isNameMark)
    {
        UIUtil.SetActive(this, item.isValid);

        if(isActive)
        {
            // isNameMark is inverted into the Viewer's first flag, so true turns that flag off.
            if(uxRewardItem.gcItemUnit != null)
                uxRewardItem.gcItemUnit.SetViewer(new Unit.ItemUnitUI.Viewer(!isNameMark, true, 0.0f));

            uxRewardItem.Apply(item, true);
            uiRankInfo.Apply(null);
        }
    }

    [System.Serializable]
    public struct RankInfoUI
    {
        public GameObject			goItemRoot;		// Root Object
        public UISprite				sprite_Item;
        public UILabel				label_Item;		// Text

        public void Apply(string spriteName)
        {
            // A null or empty name hides the root and returns before the sprite and label are
            // touched.
            UIUtil.SetActive(goItemRoot, !string.IsNullOrEmpty(spriteName));

            if(goItemRoot != null)
            {
                if(!goItemRoot.activeSelf)
                {
                    return;
                }

                UIUtil.SetActive(sprite_Item, true);
                UIUtil.SetSprite(sprite_Item, spriteName);
                UIUtil.SetLabel(label_Item, 900151);
            }
        }
    }
}
