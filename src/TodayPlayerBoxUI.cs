/*
 * Drives a pop-up for a daily offer of up to three player cards, which can be bought as a bundle
 * or partly swapped for a cost. Static entry points (Open, Refresh, RefreshPurchase,
 * SuccessPlayerListCheck, Close) find the active instance and forward server results to it. The
 * box has three states: Default (buy), Refresh (pick cards to swap) and Complete (show the bought
 * card). Card toggles call back into OnAddInfo/OnSubInfo, which keep running cost totals. Both the
 * buy and swap buttons first send a list check; the success callback then acts on the current
 * state, either sending the swap request or starting the purchase.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Unit;
using Manage;
using Utility = Manage.Utility;

public class TodayPlayerBoxUI : UIBase
{
    #region EditUI
    [SerializeField] StringUIs stringUIs = null;
    [SerializeField] UIGrid uiGrid = null;
    [SerializeField] EffectAniCheck aniCheck = null;

    [SerializeField] GameObject go_DefaultUI = null;
    [SerializeField] GameObject go_RefreshUI = null;
    [SerializeField] GameObject go_CompleteUI = null;

    [SerializeField] GameObject go_PurchaseBtn = null;
    [SerializeField] GameObject go_RefreshBtn = null;
    [SerializeField] GameObject go_RefreshEvent = null;

    [SerializeField] Animation ani_Complete = null;

    [SerializeField] UILabel label_Timer = null;
    [SerializeField] UILabel label_Desc = null;
    [SerializeField] UILabel label_Event = null;

    /// <summary>
    /// Starts as three null entries; the real item views are assigned in the inspector, and only
    /// the first lstInfo.Count of them are filled.
    /// </summary>
    [SerializeField] List<TodayPlayerItemUI> lstItemUI = new List<TodayPlayerItemUI>(new TodayPlayerItemUI[3]);
    [SerializeField] TodayPlayerItemUI completeItemUI = null;
    #endregion

    /// <summary>
    /// Counts down the remaining time of the goods, set from goods.expireTimer in Apply.
    /// </summary>
    ExpireTimer timer = new ExpireTimer();

    TriggerBtnUI trigger_Purchase;
    TriggerBtnUI trigger_Refresh;

    List<TodayPlayerInfo> lstPlayerInfo = null;
    bool isEvent;

    /// <summary>
    /// Running sum of costValue for the cards selected in Refresh state; also gates the swap
    /// button, which refuses a total of zero or less.
    /// </summary>
    int refreshTotalCost;
    /// <summary>
    /// Running total for event pricing, used instead of refreshTotalCost whenever isEvent is true.
    /// </summary>
    int refreshEvtTotalCost;

    GoodsData goods;

    TodayPlayer.State state;

    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(stringUIs, 0, 936528);
        Unit.StringUIs.SetLabel(stringUIs, 1, 936529);
        Unit.StringUIs.SetLabel(stringUIs, 2, 970097);
        Unit.StringUIs.SetLabel(stringUIs, 3, 936530);
        Unit.StringUIs.SetLabel(stringUIs, 4, 900081);
        Unit.StringUIs.SetLabel(stringUIs, 5, 936531);
        Unit.StringUIs.SetLabel(stringUIs, 6, 936528);
        Unit.StringUIs.SetLabel(stringUIs, 7, 936533);

        trigger_Purchase = new TriggerBtnUI(go_PurchaseBtn);
        trigger_Refresh = new TriggerBtnUI(go_RefreshBtn);

        // The handler is registered by method name, so renaming EndAnimation silently breaks the
        // hook.
        if (null != aniCheck)
        {
            aniCheck.AddEvent(this, "EndAnimation");
        }
    }

    public override bool Shuts()
    {
        // Returning true after closing reports the close as handled.
        OnClose();
        return true;
    }

    public override void Clear()
    {
        base.Clear();

        if (null != aniCheck)
        {
            // Drops every handler on the animation checker, including the EndAnimation hook added
            // in Init.
            aniCheck.RemoveEventAll();
        }
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        Clear();
        // Rewinds the complete animation and asks the server for a fresh card list before the box
        // is hidden.
        PurchaseComplete();
        SetActive(false);
    }

    #region Function
    // Update is called once per frame
    public void Update()
    {
        // While goods is set, Update only checks for expiry and returns before the label code; on
        // expiry it shows a message, re-requests the list when in the main menu, and reloads the
        // main menu scene.
        if (null != goods)
        {
            if (timer.isExpire)
            {
                MessageUI.Active(936538, -1f, true, false, null, true);

                if (SceneType.MainMenuScene == AppScene.sceneType)
                {
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_DAILY_CARD_LIST();
                }

                AppScene.Load(SceneType.MainMenuScene, true);
            }

            return;
        }

        string strTimer;

        // With 90 minutes left the label shows hours and minutes; with 30 minutes left it shows
        // "00" and the minutes; with 45 seconds left both fields are "00".
        if (60 >= timer.totalMinutes)
        {
            if (60 < timer.totalSeconds)
            {
                strTimer = string.Format(Utility.GetString(936532), "00", timer.minutes.ToString("00"));
            }
            else
            {
                strTimer = string.Format(Utility.GetString(936532), "00", "00");
            }
        }
        else
        {
            strTimer = string.Format(Utility.GetString(936532), timer.hours.ToString("00"), timer.minutes.ToString("00"));
        }

        UIUtil.SetLabel(label_Timer, strTimer);
    }

    /// <summary>
    /// UI에 데이터를 적용합니다.
    /// List<TodayPlayerInfo>가 null일 경우 굿즈 리스트가 없는 상태입니다.
    /// </summary>
    /// <param name="lstInfo">재능인 리스트</param>
    /// <param name="goods">굿즈</param>
    public void Apply(List<TodayPlayerInfo> lstInfo, GoodsData goods)
    {
        // Without goods the box only switches to Default and keeps its earlier goods and list.
        if (null == goods)
        {
            SetState(TodayPlayer.State.Default);
            return;
        }

        this.goods = goods;
        lstPlayerInfo = lstInfo;

        // Apply does not call SetState itself, so the visible state stays whatever it was before.
        ApplyItemUI(lstInfo);

        timer.Active(goods.expireTimer.remainTime.TotalSeconds);

        isEvent = GetIsEvent();
    }

    private void ApplyItemUI(List<TodayPlayerInfo> lstInfo)
    {
        UIUtil.SetActive(uiGrid, true);

        // Fills slots up to the smaller of the slot count and the info count; extra slots keep
        // their previous content. Callbacks are assigned, not added, so re-applying does not stack
        // handlers.
        for(int i = 0; i < lstItemUI.Count; i++)
        {
            if (lstInfo.Count <= i)
            {
                break;
            }

            lstItemUI[i].Init();
            lstItemUI[i].Apply(lstInfo[i]);

            lstItemUI[i].onAddInfo = OnAddInfo;
            lstItemUI[i].onSubInfo = OnSubInfo;
            lstItemUI[i].SetActiveAni(false);
        }

        uiGrid.Reposition();
    }

    private bool GetIsEvent()
    {
        // A global event percentage or any single discounted card is enough to turn on event
        // pricing.
        if (0 < Singleton<GoodsManager>.Inst.todayPlayerEvtPer)
        {
            return true;
        }

        foreach (TodayPlayerInfo item in lstPlayerInfo)
        {
            if (item.isDiscountEvt)
            {
                return true;
            }
        }

        return false;
    }

    private void RefreshUI(List<TodayPlayerInfo> lstInfo)
    {
        lstPlayerInfo = lstInfo;

        for (int i = 0; i < lstItemUI.Count; i++)
        {
            if (lstInfo.Count <= i)
            {
                break;
            }

            // Only cards the user selected for swapping play the animation and take new data;
            // their isSelect flag is cleared so the next round starts unselected.
            lstItemUI[i].SetActiveAni(lstInfo[i].isSelect);

            if (lstInfo[i].isSelect)
            {
                lstItemUI[i].Refresh(lstInfo[i]);
                lstInfo[i].isSelect = false;
            }

            lstItemUI[i].ResetFrontCard();
        }

        SetState(TodayPlayer.State.Default);
    }

    private void RefreshPurchaseUI(int playerID, byte playStyle)
    {
        // Looks the bought card up by playerID in GoodsManager rather than in this box's list,
        // then stores the play style sent with the result.
        TodayPlayerInfo info = Singleton<GoodsManager>.Inst.GetTodayPlayerInfoByPlayerID(playerID);

        if (null == info)
        {
            Debug.LogError("[Error] Info List Is Null, UI Update Error.");
            return;
        }

        info.playerBase.playStyle = (PlayStyle)playStyle;

        for (int i = 0; i < lstItemUI.Count; i++)
        {
            lstItemUI[i].ResetFrontCard();
        }

        ani_Complete.Play();

        completeItemUI.Apply(info);

        SetState(TodayPlayer.State.Complete);
    }

    public void PurchaseComplete()
    {
        ani_Complete.Play();

        // Playing, setting time to 0, sampling and stopping leaves the animated objects posed at
        // the clip's first frame.
        AnimationState ani = ani_Complete[ani_Complete.clip.name];
        ani.time = 0f;

        ani_Complete.Sample();

        ani_Complete.Stop();

        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_DAILY_CARD_LIST();
    }

    private void EndAnimation()
    {
        UIUtil.SetActive(uiGrid, false);
    }

    private void SetState(TodayPlayer.State state)
    {
        this.state = state;

        // Shows exactly one of the three root objects before the state-specific setup runs.
        SetUIActive(state);

        switch (state)
        {
            case TodayPlayer.State.Default:
                {
                    SetDefault();
                    SetToggleActive(false);
                    SetDescLabel(936534);
                    break;
                }
                
            case TodayPlayer.State.Refresh:
                {
                    SetRefresh();
                    SetToggleActive(true);
                    SetDescLabel(936536);
                    break;
                }

            case TodayPlayer.State.Complete:
                {
                    SetToggleActive(false);
                    SetDescLabel(936535);
                    break;
                }
        }
    }

    private void SetDefault()
    {
        // Clears every selection so that entering Default never carries picks over from a
        // cancelled swap.
        ResetList();

        UIUtil.SetActive(uiGrid.gameObject, true);

        if (0 < Singleton<GoodsManager>.Inst.todayPlayerEvtPer)
        {
            UIUtil.SetLabel(label_Event, Utility.GetStringFormat(936527, Singleton<GoodsManager>.Inst.todayPlayerEvtPer));
        }
        else
        {
            UIUtil.SetLabel(label_Event, Utility.GetString(936539));
        }

        UIUtil.SetActive(go_RefreshEvent, isEvent);
        // Binds the buy button to the first slot of the goods; this needs goods to be set.
        trigger_Purchase.ApplyCharge(goods, goods.slotData[0], isEvent);
    }

    private void SetRefresh()
    {
        // Each entry into Refresh resets the base total; the event total is shown as it stands,
        // then reset to zero.
        refreshTotalCost = 0;

        if (isEvent)
        {
            // The money type of every card is taken from the first card's costKind.
            trigger_Refresh.ApplyWithEvtAndCash((TriggerBtnUI.MoneyType)lstPlayerInfo[0].costKind, Utility.GetString(936530), true, refreshTotalCost, refreshEvtTotalCost);
            refreshEvtTotalCost = 0;
        }
        else
        {
            trigger_Refresh.ApplyOnlyCoin((TriggerBtnUI.MoneyType)lstPlayerInfo[0].costKind, Utility.GetString(936530), refreshTotalCost);
        }
    }

    private void SetToggleActive(bool bActive)
    {
        foreach(TodayPlayerItemUI item in lstItemUI)
        {
            if (null == item)
            {
                continue;
            }

            if (bActive)
            {
                // Items are re-initialized before their toggles are shown, so earlier toggle state
                // does not remain visible.
                item.Init();
            }

            item.SetToggleActive(bActive);
        }
    }

    private void SetUIActive(TodayPlayer.State state)
    {
        UIUtil.SetActive(go_DefaultUI, (TodayPlayer.State.Default == state));
        UIUtil.SetActive(go_RefreshUI, (TodayPlayer.State.Refresh == state));
        UIUtil.SetActive(go_CompleteUI, (TodayPlayer.State.Complete == state));
    }

    private void SetDescLabel(int stringID)
    {
        UIUtil.SetLabel(label_Desc, Utility.GetString(stringID));
    }

    public void OnSubInfo(TodayPlayerInfo info)
    {
        SetSelectInfoList(TodayPlayer.CalcType.Sub, info);

        refreshTotalCost -= info.costValue;

        if (0 < Singleton<GoodsManager>.Inst.todayPlayerEvtPer)
        {
            // Event price is the cost minus the percentage: costValue 100 at 20 percent gives 80;
            // costValue 15 at 30 percent gives 10.5, truncated to 10.
            int evtCost = (int)(info.costValue - (info.costValue * (Singleton<GoodsManager>.Inst.todayPlayerEvtPer / 100f)));
            refreshEvtTotalCost -= evtCost;
        }

        if (isEvent)
        {
            // In event mode each card's refreshCost is added as well, on top of any percentage
            // price above.
            refreshEvtTotalCost -= (int)info.refreshCost;
        }

        SetRefreshCost();
    }

    public void OnAddInfo(TodayPlayerInfo info)
    {
        SetSelectInfoList(TodayPlayer.CalcType.Add, info);

        // Mirrors OnSubInfo exactly, so a toggle on followed by a toggle off returns both totals
        // to their earlier values.
        refreshTotalCost += info.costValue;

        if (0 < Singleton<GoodsManager>.Inst.todayPlayerEvtPer)
        {
            int evtCost = (int)(info.costValue - (info.costValue * (Singleton<GoodsManager>.Inst.todayPlayerEvtPer / 100f)));
            refreshEvtTotalCost += evtCost;
        }

        if (isEvent)
        {
            refreshEvtTotalCost += (int)info.refreshCost;
        }

        SetRefreshCost();
    }

    private void SetSelectInfoList(TodayPlayer.CalcType type, TodayPlayerInfo info)
    {
        // Stops at the first null entry; entries after it are never checked.
        for (int i = 0; i < lstPlayerInfo.Count; i++)
        {
            if (null == lstPlayerInfo[i])
            {
                return;
            }

            if (info != lstPlayerInfo[i])
            {
                continue;
            }

            if (type == TodayPlayer.CalcType.Sub)
            {
                lstPlayerInfo[i].isSelect = false;
                return;
            }
            else if (type == TodayPlayer.CalcType.Add)
            {
                lstPlayerInfo[i].isSelect = true;
                return;
            }
        }
    }

    private void SetRefreshCost()
    {
        // Pushes both totals to the swap button so its price updates on every toggle.
        trigger_Refresh.SetCostMoney(refreshTotalCost, refreshEvtTotalCost);
    }

    private void ResetList()
    {
        // Like SetSelectInfoList, stops clearing at the first null entry.
        for(int i = 0; i < lstPlayerInfo.Count; i++)
        {
            if (null == lstPlayerInfo[i])
            {
                return;
            }
            else
            {
                lstPlayerInfo[i].isSelect = false;
            }
        }
    }

    private void OnSuccessPlayerListCheck()
    {
        // Runs after the server accepts the list check; the current state decides what the
        // confirmed action was.
        if (state == TodayPlayer.State.Refresh)
        {
            bool bEvt = isEvent;

            // Sends the selected list with the first card's money type and the total that matches
            // event mode.
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_DAILY_CARD_UPDATE_BUY(lstPlayerInfo, lstPlayerInfo[0].costKind, (true != bEvt) ? refreshTotalCost : refreshEvtTotalCost);
        }
        else if (state == TodayPlayer.State.Default)
        {
            PurchaseManager.Purchase(goods);
        }
    }
    #endregion

    #region Event
    /// <summary>
    /// 교체 버튼 클릭
    /// </summary>
    public void OnClickChangeRefreshUI()
    {
        SetState(TodayPlayer.State.Refresh);
    }

    /// <summary>
    /// 교체 취소 버튼 클릭
    /// </summary>
    public void OnClickCancel()
    {
        SetState(TodayPlayer.State.Default);
    }

    /// <summary>
    /// 교체 버튼 클릭
    /// </summary>
    public void OnClickRefresh()
    {
        if (null == lstPlayerInfo[0])
        {
            return;
        }

        // Refuses with a message when nothing is selected, because an empty selection leaves the
        // total at zero.
        if (0 >= refreshTotalCost)
        {
            MessageUI.Active(936537, -1f, true, false, null, true);
            return;
        }

        int cost = (true != isEvent) ? refreshTotalCost : refreshEvtTotalCost;
        E_GAME_MONEY moneyType = (E_GAME_MONEY)lstPlayerInfo[0].costKind;

        // When the player has too little of that currency, an OK/Cancel box is shown whose OK
        // leads to OnMoveDiaShop instead of sending the check.
        if (cost > Singleton<UserBase>.Inst.GetMoney(moneyType))
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnMoveDiaShop, NotiType.Alert ,Utility.GetString(800158), Utility.GetString(900305));
            return;
        }

        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_DAILY_CARD_CHECK(lstPlayerInfo);
    }

    /// <summary>
    /// 구매 버튼 클릭
    /// </summary>
    public void OnClickPurchase()
    {
        MessageBoxUI.Open(MsgType.OkCancel, OnPurchaseMsg, NotiType.Notification, 936329, 936526);
    }

    /// <summary>
    /// 구매 확인 메세지 콜백
    /// </summary>
    void OnPurchaseMsg(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // The state stays Default here, so a successful check ends in
            // PurchaseManager.Purchase.
            Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_DAILY_CARD_CHECK(lstPlayerInfo);
        }
        else
        {
            SetState(TodayPlayer.State.Default);
        }
    }

    /// <summary>
    /// 다이아 상점 이동
    /// </summary>
    void OnMoveDiaShop(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // Closes this box before AppMove navigates away.
            OnClose();
            AppMove.Action(800, 600);
        }
    }
    #endregion

    #region static UI Functions
    public static void Open(List<TodayPlayerInfo> lstInfo, GoodsData goods)
    {
        // Creates or activates the box from its resource path, then runs Init and Apply each time
        // it opens.
        TodayPlayerBoxUI ui = MainUI.ActiveUI<TodayPlayerBoxUI>(UI.TodayPlayerBoxUI, new UIResc("UI/MainUI/TodayPlayerBoxUI"), true, false);

        if (null != ui)
        {
            ui.Init();
            ui.Apply(lstInfo, goods);
        }
    }

    public static void Close()
    {
        // The forwarders below fetch the instance without a resource path and do nothing when no
        // box is active.
        TodayPlayerBoxUI ui = MainUI.ActiveUI<TodayPlayerBoxUI>(UI.TodayPlayerBoxUI);

        if (null != ui)
        {
            ui.OnClose();
        }
    }

    public static void Refresh(List<TodayPlayerInfo> lstInfo)
    {
        TodayPlayerBoxUI ui = MainUI.ActiveUI<TodayPlayerBoxUI>(UI.TodayPlayerBoxUI);

        if (null != ui)
        {
            ui.RefreshUI(lstInfo);
        }
    }

    public static void RefreshPurchase(int playerID, byte playStyle)
    {
        TodayPlayerBoxUI ui = MainUI.ActiveUI<TodayPlayerBoxUI>(UI.TodayPlayerBoxUI);

        if (null != ui)
        {
            ui.RefreshPurchaseUI(playerID, playStyle);
        }
    }

    public static void SuccessPlayerListCheck()
    {
        TodayPlayerBoxUI ui = MainUI.ActiveUI<TodayPlayerBoxUI>(UI.TodayPlayerBoxUI);

        if (null != ui)
        {
            ui.OnSuccessPlayerListCheck();
        }
    }
    #endregion
}
