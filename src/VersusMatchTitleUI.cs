/*
 * Fills the title bar of the match result screens. Init builds a MatchTopTitleUI from a prefab.
 * Apply reads the current versus info and its balance from GetBalance(false), then calls
 * SetResultTitle for the ResultView, RewardView and RewardPick pages. Other pages leave the title
 * untouched. SetResultTitle chooses the main title text and color from the balance type. It builds
 * the subtitle from the current year, the season number and a mode string.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Manage;

public class VersusMatchTitleUI : UIBase
{
    [SerializeField]
    private GameObject goRoot_title      = null;
    [SerializeField]
    private GameObject goPrefab_title    = null;
    

    public MatchTopTitleUI uiTitle { get; set; }

    public override void Init()
    {
        base.Init();

        uiTitle = UIBase.MakeUI<MatchTopTitleUI>(goRoot_title, new UIResc("BattleUI_Title", goPrefab_title));
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply(VersusManager versusMgr, VersusMatchResultSceneUI.UIs page)
    {
        // Without a title widget, Apply does nothing.
        if(uiTitle != null)
        {
            VersusInfo vsCurrent = versusMgr.vsCurrent;
            Versus.eBalanceType balanceType = vsCurrent.GetBalance(false);
            
            if(page == VersusMatchResultSceneUI.UIs.ResultView)
            {
                SetResultTitle(versusMgr, vsCurrent, balanceType);
            }
            else if(page == VersusMatchResultSceneUI.UIs.RewardView || page == VersusMatchResultSceneUI.UIs.RewardPick)
            {
                SetResultTitle(versusMgr, vsCurrent, balanceType);
            }
        }
    }

    private void SetResultTitle(VersusManager versusMgr, VersusInfo info, Versus.eBalanceType type)
    {
        string desc;
        string title;

        // Only Promote, Demotion and Challenger set a main title. Any other balance leaves the
        // main title as it was.
        if(type == Versus.eBalanceType.Promote)
        {
            uiTitle.ApplyMainTitle(Utility.GetString(912035), CustomColor.Color_20);
        }
        else if(type == Versus.eBalanceType.Demotion)
        {
            uiTitle.ApplyMainTitle(Utility.GetString(912034), CustomColor.Color_15);
        }
        else if(type == Versus.eBalanceType.Challenger)
        {
            uiTitle.ApplyMainTitle(Utility.GetString(912033), CustomColor.Color_17);
        }

        // DateTime.Now.Year comes from the device's local clock, not from season data.
        desc = Utility.GetStringFormat(912002, DateTime.Now.Year, versusMgr.vsDescInfo.seasonNo);
        // A non-default modeType selects string 912012. The default enum value selects 912013.
        title = Utility.GetString((info.modeType != default(Versus.eModeType)) ? 912012 : 912013);
        uiTitle.ApplySubTitle(desc, title);
    }
}
