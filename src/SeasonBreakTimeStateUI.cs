/*
 * Fills the break-time panel of the season state view. Init sets the button caption once. Apply,
 * reached through SeasonStateInfoUI.IAction, writes the current series name and round text and
 * sets up the event emblem. Refresh is empty, so the labels change only on the next Apply.
 */
using UnityEngine;
using Season;

public class SeasonBreakTimeStateUI : UIBase, SeasonStateInfoUI.IAction
{
    [SerializeField] UILabel label_SeasonTitle;
    [SerializeField] UILabel label_RoundNumber;
    [SerializeField] UILabel label_ButtonName;
    [SerializeField] UISprite sprite_Emblem;

    SeasonManager seasonMgr						{ get { return SeasonManager.Inst; } }
    // ========================================================
    //
    // Initialize
    //
    // ========================================================
    public override void Init() 
    {
        base.Init();

        UIUtil.SetLabel(label_ButtonName, 911179);
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        SetSeriesName(seasonMgr.seriesType);
        SetEventEmblem();
    }

    public void Refresh()
    {
    }

    void SetSeriesName(SeasonSeries series)
    {
        UIUtil.SetLabel(label_SeasonTitle, Season.App.Utility.GetSeasonSeriesName(series));
        // The round label is a localized pattern formatted with one localized string as its only
        // argument.
        UIUtil.SetLabel(label_RoundNumber, string.Format(GameUtility.JLocalize(3291556345), Manage.Utility.GetString(911064)));
    }

    void SetEventEmblem()
    {
        // 이벤트 엠블럼
        if (!AppAtlas.Utility.SetEventEmblemAtlas(sprite_Emblem, "Emblem"))
            UIUtil.SetActive(sprite_Emblem, false);
    }
}
