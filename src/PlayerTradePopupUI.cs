/*
 * Drives a trade-options popup. Open shows the popup and calls Apply, which resets every choice
 * and cost, stores the offer count and overall-point total, and derives an overall range from the
 * trade tables. Each toggle or button handler updates one selection, recomputes that selection's
 * cost field and calls Refresh. Refresh rewrites every label and, unless Config.isCYVERA is set,
 * reapplies the division lock from leagueCost. The four cost fields add up to a gold total (base
 * plus add) and a star total (league plus division). OK sends the chosen options as bytes through
 * onClickTrade and hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using TeamManage;
using LeagueOption = TeamManage.PlayerTrade.LeagueOption;
using DivisionOption = TeamManage.PlayerTrade.DivisionOption;

public class PlayerTradePopupUI : UIBase
{
    [SerializeField] private UILabel label_BaseGroupTitle;
    [SerializeField] private UILabel label_BaseOfferTitle;
    [SerializeField] private UILabel label_BaseOfferCnt;
    [SerializeField] private UILabel label_BaseOverallTitle;
    [SerializeField] private UILabel label_BaseOverallCnt;
    [SerializeField] private UILabel label_BaseCost;

    [SerializeField] private UILabel label_AddGroupTitle;
    [SerializeField] private UILabel label_AddOfferUpTitle;
    [SerializeField] private UILabel label_AddOfferUpCnt;
    [SerializeField] private UILabel label_AddOverallUpTitle;
    [SerializeField] private UILabel label_AddOverallUpCnt;
    [SerializeField] private UILabel label_AddCost;

    [SerializeField] private UILabel label_LeagueGroupTitle;
    [SerializeField] private UILabel label_LeagueAllTitle;
    [SerializeField] private UILabel label_LeagueALTitle;
    [SerializeField] private UILabel label_LeagueNLTitle;
    [SerializeField] private UILabel label_LeagueCost;

    [SerializeField] private UILabel label_DivisionGroupTitle;
    [SerializeField] private UILabel label_DivisionAllTitle;
    [SerializeField] private UILabel label_DivisionEastTitle;
    [SerializeField] private UILabel label_DivisionWestTitle;
    [SerializeField] private UILabel label_DivisionCentralTitle;
    [SerializeField] private UILabel label_DivisionCost;

    [SerializeField] private UILabel label_CostGroupGuide;
    [SerializeField] private UILabel label_GoldCost;
    [SerializeField] private UILabel label_StarCost;

    [SerializeField] private UIToggle toggle_offerUp;
    [SerializeField] private UIToggle toggle_overallUp;
    [SerializeField] private UIToggle toggle_leagueAll;
    [SerializeField] private UIToggle toggle_divisionAll;
    [SerializeField] private GameObject LockGroup;

    [SerializeField] private UILabel lable_OK;
    [SerializeField] private UILabel lable_Cancle;

    /// <summary>
    /// Lowest and highest overall across the player kinds matched in CalcOverall; both stay 0 when
    /// no kind matches.
    /// </summary>
    public int minOverall { get; private set; }
    public int maxOverall { get; private set; }
    /// <summary>
    /// Derived on each read from the cost fields, so the totals always follow the current values
    /// without separate storage.
    /// </summary>
    public int goldCost { get{ return baseCost + addCost; } }
    public int starCost { get { return leagueCost + divisionCost; } }
    /// <summary>
    /// The callback gets each up flag as 0 or 1 and each option as its enum value cast to byte; the
    /// inventory list is optional and defaults to null.
    /// </summary>
    public delegate void OnClickTrade( byte offerUp, byte overallUp, byte leagueOption, byte divisionOption, List<int> lstSelectInven = null);
    public OnClickTrade onClickTrade;

    /// <summary>
    /// Per-open state, put back to defaults by Reset at the start of every Apply.
    /// </summary>
    int offerCnt = 0;
    int totalOverallPoint = 0;
    bool offerUp = false;
    bool overallUp = false;
    LeagueOption leagueOption = LeagueOption.All;
    DivisionOption divisionOption = DivisionOption.All;

    /// <summary>
    /// Each cost part has its own label and also feeds goldCost or starCost.
    /// </summary>
    int baseCost = 0;
    int addCost = 0;
    int leagueCost = 0;
    int divisionCost = 0;

    public override void Init()
    {
        base.Init();

        Init_StaticText();
    }

    private void Init_StaticText()
    {
        UIUtil.SetLabel(label_BaseGroupTitle, Value.LOCALIZING_925709);
        UIUtil.SetLabel(label_BaseOfferTitle, Value.LOCALIZING_925705);
        UIUtil.SetLabel(label_BaseOverallTitle, Value.LOCALIZING_925706);

        UIUtil.SetLabel(label_AddGroupTitle, Value.LOCALIZING_925710);
        UIUtil.SetLabel(label_AddOfferUpTitle, Value.LOCALIZING_925713);
        UIUtil.SetLabel(label_AddOfferUpCnt, "x1");
        UIUtil.SetLabel(label_AddOverallUpTitle, Value.LOCALIZING_925714);

        UIUtil.SetLabel(label_LeagueGroupTitle, Value.LOCALIZING_925711);
        UIUtil.SetLabel(label_LeagueAllTitle, Value.LOCALIZING_900401);
        // Group 1 is the league group and group 2 the division group, the same group numbers
        // Apply_LeagueCost and Apply_DivisionCost use for their costs.
        SetOptionLabel(label_LeagueALTitle, 1, 1);
        SetOptionLabel(label_LeagueNLTitle, 1, 2);

        UIUtil.SetLabel(label_DivisionGroupTitle, Value.LOCALIZING_925712);
        UIUtil.SetLabel(label_DivisionAllTitle, Value.LOCALIZING_900401);
        SetOptionLabel(label_DivisionEastTitle, 2, 1);
        SetOptionLabel(label_DivisionWestTitle, 2, 3);
        SetOptionLabel(label_DivisionCentralTitle, 2, 2);

        UIUtil.SetLabel(label_CostGroupGuide, Value.LOCALIZING_925715);
        UIUtil.SetLabel(lable_OK, Value.LOCALIZING_900081);
        UIUtil.SetLabel(lable_Cancle, Value.LOCALIZING_900082);
    }

    private void SetOptionLabel(UILabel label, int group, int optionValue)
    {
        // When no row matches, the label keeps whatever text it already had.
        TradeOptionData data = ManageTradeOptionTBL.GetData(group, optionValue);
        if (data != null)
        {
            UIUtil.SetLabel(label, data.optionName);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        
        UIUtil.SetActive(this, false);
        return true;
    }

    /// <summary>
    /// Clears selections and costs and sets the toggles back to their defaults, so a reopened popup
    /// does not show the previous choice.
    /// </summary>
    void Reset()
    {
        offerCnt = 0;
        totalOverallPoint = 0;
        offerUp = false;
        toggle_offerUp.value = false;
        overallUp = false;
        toggle_overallUp.value = false;
        leagueOption = LeagueOption.All;
        if (toggle_leagueAll != null)
            toggle_leagueAll.value = true;
        divisionOption = DivisionOption.All;
        if (toggle_divisionAll != null)
            toggle_divisionAll.value = true;

        baseCost = 0;
        addCost = 0;
        leagueCost = 0;
        divisionCost = 0;
    }

    public void Apply(int offerCnt, int totalOverallPoint, int averageOverall)
    {
        // Reset must come first, or the new counts would mix with the previous open's toggles and
        // costs.
        Reset();

        this.offerCnt = offerCnt;
        this.totalOverallPoint = totalOverallPoint;

        // The range must be set before Refresh, which prints it as "min - max".
        CalcOverall(averageOverall);
        Refresh();
    }

    private void CalcOverall(int averageOverall)
    {
        // A value of 0 means 'not yet set', so the first matched kind supplies both bounds.
        minOverall = 0;
        maxOverall = 0;

        List<ManageTradeOfferPlayerKindTBLData> lstSelectData = new List<ManageTradeOfferPlayerKindTBLData>();
        // Player kinds are picked by the overall-point total, and each kind gives its own overall
        // range for the given average.
        ManageTradeOfferPlayerKindTBL.GetDataList(totalOverallPoint, ref lstSelectData);
        foreach (var data in lstSelectData)
        {
            int tradeOverallMin = 0;
            int tradeOverallMax = 0;
            ManageTradeOfferOverallTBL.GetOverallRange(data.PlayerKind, averageOverall, ref tradeOverallMin, ref tradeOverallMax);

            // Keeps a running min and max: ranges 60-75 then 55-80 give 55 and 80. A row that
            // reports 0 counts as unset, so the next row's value replaces it.
            minOverall = (minOverall != 0) ? ((tradeOverallMin > minOverall) ? minOverall : tradeOverallMin) : tradeOverallMin;
            maxOverall = (maxOverall != 0) ? ((tradeOverallMax > maxOverall) ? tradeOverallMax : maxOverall) : tradeOverallMax;
        }
    }

    void Apply_AddCost(bool offerState, bool overallState)
    {
        // Rebuilt from zero on each call, so turning a toggle off removes its share. With both on,
        // the cost is the table offer cost for offerCnt plus the common overall-up point.
        addCost = 0;
        if (offerState)
            addCost += ManageTradeCountTBL.GetOfferCost(offerCnt);
        if (overallState)
            addCost += GetTradeOverallUpPoint();

        Refresh();
    }

    void Apply_LeagueCost(LeagueOption option)
    {
        // When no row is found, the previous leagueCost stays in place.
        TradeOptionData data = ManageTradeOptionTBL.GetData(1, (int)option);
        if (data != null)
            leagueCost = data.optionCostCash;

        //option이 All 이면 leagueCost는 0, divisionCost는 0
        if(option == LeagueOption.All)
        {
            leagueCost = 0;
            divisionCost = 0;
        }
        // Refresh then reapplies the division lock, which resets the division choice whenever
        // leagueCost is 0.
        Refresh();
    }

    void Apply_DivisionCost(DivisionOption option)
    {
        // All costs nothing whatever the table says. For the three named divisions, a missing row
        // keeps the previous divisionCost.
        TradeOptionData data = ManageTradeOptionTBL.GetData(2, (int)option);
        switch(option)
        {
            case DivisionOption.All:
                divisionCost = 0;
                break;

            case DivisionOption.East:
            case DivisionOption.Central:
            case DivisionOption.West:
                if(data != null)
                    divisionCost = data.optionCostCash;
                break;

        }

        Refresh();
    }

    int GetTradeOverallUpPoint()
    {
        // The overall-up surcharge is a single common-table value and does not depend on offer
        // count.
        return GameCommonTBL.GetData(GameCommonData.TradeOverallUpPoint);
    }

    public void Refresh()
    {
        // Every label is rewritten on each call, so the handlers only need to update fields.
        Refresh_OfferCnt();
        Refresh_Overall();
        Refresh_OfferUp();
        Refresh_OverallUp();
        Refresh_BaseCost();
        Refresh_AddCost();
        Refresh_LeagueCost();
        Refresh_DivisionCost();
        Refresh_GoldCost();
        Refresh_StarCost();
        // Outside the CYVERA config, this runs on every Refresh, so any cost change re-applies the
        // division lock.
        if(Config.isCYVERA == false)
        {
            //league 선택상태에 따라, division버튼 잠금 해제
            Refresh_DivisionGroup_Lock();
        }
    }

    private void Refresh_OfferCnt()
    {
        UIUtil.SetLabel(label_BaseOfferCnt, offerCnt);
    }

    private void Refresh_Overall()
    {
        UIUtil.SetLabel(label_BaseOverallCnt, string.Format("{0} - {1}", minOverall, maxOverall));
    }

    private void Refresh_OfferUp()
    {
    }

    private void Refresh_OverallUp()
    {
    }

    private void Refresh_BaseCost()
    {
        UIUtil.SetLabel( label_BaseCost, baseCost );
    }

    private void Refresh_AddCost()
    {
        UIUtil.SetLabel( label_AddCost, addCost );
    }

    private void Refresh_LeagueCost()
    {
        UIUtil.SetLabel( label_LeagueCost, leagueCost );
    }

    private void Refresh_DivisionCost()
    {
        UIUtil.SetLabel( label_DivisionCost, divisionCost );
    }

    private void Refresh_GoldCost()
    {
        UIUtil.SetLabel( label_GoldCost, goldCost );
    }

    private void Refresh_StarCost()
    {
        UIUtil.SetLabel( label_StarCost, starCost );
    }

    private void Refresh_DivisionGroup_Lock()
    {
        // A paid league choice (leagueCost above 0) unlocks divisions: the All toggle is cleared
        // and LockGroup is hidden. With a free league, the lock shows, All is reselected, and any
        // division choice and cost are dropped.
        toggle_divisionAll.value = (leagueCost > 0) ? false : true;
        UIUtil.SetActive(LockGroup, (leagueCost > 0) ? false : true);

        if (leagueCost <= 0)
        {
            divisionOption = DivisionOption.All;
            divisionCost = 0;
        }

        // Redrawn here because divisionCost may have just been zeroed after Refresh already
        // printed it.
        Refresh_DivisionCost();
    }

    // 팝업!
    public static PlayerTradePopupUI Open(int offerCnt, int totalOverallPoint, int averageOverall, OnClickTrade dg = null)
    {
        // Activates or creates the popup from the trade option prefab; when that fails, nothing is
        // applied and null is returned.
        PlayerTradePopupUI ui = MainUI.ActiveUI<PlayerTradePopupUI>(UI.PlayerTradePopupUI, new UIResc(AppResc.prefab_TradeOption), true);
        if (ui == null)
            return null;

        // Apply runs before the callback is set. Passing a null dg also clears any callback left
        // from an earlier open.
        ui.Apply(offerCnt, totalOverallPoint, averageOverall);
        ui.onClickTrade = dg;
        return ui;
    }

    public void OnClick_OfferUp()
    {
        // Reads the toggle's value instead of flipping the flag, so the field and the control stay
        // in step.
        offerUp = toggle_offerUp.value;
        Apply_AddCost(offerUp, overallUp);
    }

    public void OnClick_OverallUp()
    {
        overallUp = toggle_overallUp.value;
        Apply_AddCost(offerUp, overallUp);
    }

    public void OnClick_LeagueAll()
    {
        // League handlers only set the option; the cost and the division lock follow from
        // Apply_LeagueCost and Refresh.
        leagueOption = LeagueOption.All;
        Apply_LeagueCost(leagueOption);
    }

    public void OnClick_LeagueAL()
    {
        leagueOption = LeagueOption.AL;
        Apply_LeagueCost(leagueOption);
    }

    public void OnClick_LeagueNL()
    {
        leagueOption = LeagueOption.NL;
        Apply_LeagueCost(leagueOption);
    }

    public void OnClick_DivisionAll()
    {
        // Division handlers work the same way through Apply_DivisionCost, which ignores the table
        // for All.
        divisionOption = DivisionOption.All;
        Apply_DivisionCost(divisionOption);
    }

    public void OnClick_DivisionEast()
    {
        divisionOption = DivisionOption.East;
        Apply_DivisionCost(divisionOption);
    }

    public void OnClick_DivisionWest()
    {
        divisionOption = DivisionOption.West;
        Apply_DivisionCost(divisionOption);
    }

    public void OnClick_DivisionCentral()
    {
        divisionOption = DivisionOption.Central;
        Apply_DivisionCost(divisionOption);
    }

    public void OnClick_Cancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        // Hides the popup without calling onClickTrade, so no trade request is sent.
        SetActive(false);
    }

    public void OnClick_OK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Options go out as their enum values narrowed to byte.
        int leagueData = (int)leagueOption;
        int divisionData = (int)divisionOption;

        if(onClickTrade != null)
        {
            // The inventory list argument stays at its null default.
            onClickTrade( (byte)((!offerUp) ? 0 : 1), (byte)((!overallUp) ? 0 : 1), (byte)leagueData, (byte)divisionData );
        }

        // Hidden only after the callback returns, so the callback still sees the popup active.
        SetActive(false);
    }
}
