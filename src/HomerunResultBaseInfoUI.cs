/*
 * Sets up the header of the Homerun result screen. Init builds the top-title UI under goRoot_title
 * and sets the fixed reward and button labels. ApplyBaseInfo later fills the main title and a
 * subtitle built from the current year and the week index.
 */
using static Homerun;
using System;
using UnityEngine;

public class HomerunResultBaseInfoUI : UIBase
{
    [SerializeField] private UILabel label_RewardTitle;     // 보상
    [SerializeField] private UILabel label_RewardDesc;      // 유저 랭킹 월드 랭킹을 유지하면 보상 !
    [SerializeField] private UILabel label_ButtonOK;        // 확인

    [SerializeField] private GameObject goPrefab_title;
    [SerializeField] private GameObject goRoot_title;
    public MatchTopTitleUI uiTitle { get; set; }

    public override void Init()
    {
        base.Init();

        // Init must run before ApplyBaseInfo. Until then uiTitle is null and ApplyBaseInfo does
        // nothing.
        uiTitle = MakeUI<MatchTopTitleUI>(goRoot_title, new UIResc(UnitySource.prefabMatchTopTitleUI, goPrefab_title != null), true);

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }
    
    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_RewardTitle, 914023);
        UIUtil.SetLabel(label_RewardDesc, 914032);
        UIUtil.SetLabel(label_ButtonOK, 900081);
    }

    public void ApplyBaseInfo()
    {
        if (uiTitle == null)
            return;

        SetMainTitle();
        SetSubTitle();
    }

    private void SetMainTitle()
    {
        uiTitle.ApplyMainTitle(Manage.Utility.GetString(914021), CustomColor.Color_08);
    }

    /// <summary>
    /// The year comes from the local clock and the week index from the manager's base info. For
    /// example, weeklyIndex 12 is passed as the second format argument. When the base info is null,
    /// the subtitle keeps its previous text.
    /// </summary>
    private void SetSubTitle()
    {
        DateTime date = DateTime.Now;
        BaseInfo	info	= Singleton<HomerunManager>.Inst.GetBaseInfo();

        if (info == null)
            return;

        uiTitle.ApplySubTitle(string.Format(Manage.Utility.GetString(912002), date.Year, info.weeklyIndex)
                        , Manage.Utility.GetString(914022));
    }
}
