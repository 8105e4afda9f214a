/*
 * Fills the all-star game panel of the season state view. Init sets the fixed title and a default
 * button caption. Apply, reached through SeasonStateInfoUI.IAction, then updates the caption from
 * the manager's match-waiting flag, shows or hides the event emblem, and fills the reward frame
 * for the current season level. Refresh is empty.
 */
using UnityEngine;
using Season;

public class SeasonAllStarGameStateUI : UIBase, SeasonStateInfoUI.IAction
{
    [SerializeField] UILabel label_SeasonTitle;
    [SerializeField] UILabel label_ButtonName;
    [SerializeField] UISprite sprite_Emblem;
    [SerializeField] MatchRewardViewFrameUI frame_Reward;

    SeasonManager seasonMgr						{ get { return SeasonManager.Inst; } }
    // ========================================================
    //
    // Initialize
    //
    // ========================================================
    public override void Init() 
    {
        base.Init();

        UIUtil.SetLabel(label_SeasonTitle, 911801);
        UIUtil.SetLabel(label_ButtonName, 911802);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        SetPlayButton();
        SetEventEmblem();
        SetRewardInfo();
    }

    public void Refresh()
    {
    }

    void SetPlayButton()
    {
        // While a match is waiting, the caption keeps the string Init already set; otherwise it
        // switches to a different string.
        if (seasonMgr.seasonInfo.isMatchWaiting)
            UIUtil.SetLabel(label_ButtonName, 911802);
		else	UIUtil.SetLabel(label_ButtonName, 911026);
    }

    void SetEventEmblem()
    {
        // Hides the emblem sprite whenever the atlas call returns false.
        if (!AppAtlas.Utility.SetEventEmblemAtlas(sprite_Emblem, "Emblem"))
            UIUtil.SetActive(sprite_Emblem, false);
    }

    void SetRewardInfo()
    {
        ItemUnit rewardUnit = new ItemUnit();

        rewardUnit = SeasonAllStarBonusRewardTBL.GetData(seasonMgr.seasonLevel);
        // The frame is filled only for a valid reward with an assigned frame; otherwise it keeps
        // its previous contents.
        if (rewardUnit.isValid && frame_Reward != null) {
            frame_Reward.SetTitle(911803);
            frame_Reward.SetItemIcon(rewardUnit, new UIResc(AppResc.uiItemIcon64));
            frame_Reward.SetItemValue(rewardUnit.itemID, rewardUnit.itemCount);
            frame_Reward.SetActiveBtnInfo(false, null);
        }
    }
}
