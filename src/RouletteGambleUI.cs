/*
 * Runs a roulette screen that keeps a crank, a control panel, a result view and a result list in
 * step, and lets only one spin or select effect run at a time. Apply stores the play callback and
 * the roulette data that rouletteType reads, so it must run before any spin. A click leads to
 * OnRequest, which may need a ticket item and then calls the callback. Action then turns the crank
 * to a slot, and OnFinished records the result and either requests the next spin after a pause or
 * ends the run through Break.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RouletteGambleUI : UIManager
{
    [SerializeField] RouletteCrankUI uiCrank;
    [SerializeField] RouletteControlUI uiControl;
    [SerializeField] RouletteResultViewUI uiResultView;
    [SerializeField] RouletteResultListUI uiResultList;

    [SerializeField] GameObject effect_Select;

    //! 룰렛 돌리기 콜백.
    public delegate bool dgOnPlayRoulette(Roulette.eType type, int uItemID);
    dgOnPlayRoulette roulettePlay;

    Roulette.RouletteData rouletteData;

    Roulette.eType rouletteType
    { get{ return rouletteData.type; } }

    RouletteManager rouletteMgr
    { get{ return Singleton<RouletteManager>.Inst; } }

    ItemUnitEx resultItem { get; set; }

    public bool bEffectPlay { get; private set; }

    //! 오버라이드 함수.
    public override void Init()
    {
        // Four child slots, one for each eChildUI entry registered below.
        NewBases(4);
        Add<RouletteCrankUI>(	(int)eChildUI.UI_ROULETTE_CRANK,	uiCrank			.gameObject,	null,	true);
        Add<RouletteControlUI>(	(int)eChildUI.UI_ROULETTE_CONTROL,	uiControl		.gameObject,	null,	true);
        Add<RouletteResultViewUI>((int)eChildUI.UI_ROULETTE_RESULT,	uiResultView	.gameObject,	null,	false);
        Add<RouletteResultListUI>((int)eChildUI.UI_ROULETTE_LIST,	uiResultList	.gameObject,	null,	true);

        // Objects without an EffectAniCheck component are skipped, so no animation event is wired
        // for them.
        var effAnimSelect = effect_Select.GetComponent<EffectAniCheck>();
        if( null != effAnimSelect )
        effAnimSelect.AddEvent(this, "SelectAniEnd");

        // The end of the crank animation drives OnFinished, which decides whether play continues.
        uiCrank.onFinished = OnFinished;
        base.Init();

        bEffectPlay = false;
    }
    //! 오버라이드 함수.
    public override void Clear()
    {
        base.Clear();

        // Clears the event list that Init added this UI to.
        var effAnimSelect = effect_Select.GetComponent<EffectAniCheck>();
        if( null != effAnimSelect )
        effAnimSelect.onEvent.Clear();
    }
    //! 오버라이드 함수.
    public override bool Shuts()
    {
        // While a run plays, shutting stops the run and returns true instead of calling
        // base.Shuts; it also returns true while the select effect plays.
        if( uiControl.isPlaying ) {
            OnClickBreak();
            return true;
        }
        else if( bEffectPlay )
            return true;

        return base.Shuts();
    }

    //! 룰렛 UI 활성화 직전 호출.
    public void Apply(Roulette.eType type, dgOnPlayRoulette roulettePlay)
    {
        App.Utility.Assert(null != roulettePlay);
        this.roulettePlay = roulettePlay;
        rouletteData = rouletteMgr.GetRouletteData(type);
        // When no data is found, nothing below runs and the panels keep their earlier state.
        if( null != rouletteData ) {
            uiCrank.Apply(rouletteType);
            uiControl.Apply(rouletteType);
            uiResultView.SetActive(false);
            uiResultList.ClearResult();

            bEffectPlay = false;
            UIUtil.SetActive(effect_Select, false);
        }
    }

    //! 룰렛을 끝냄.
    public void OnClickBreak()
    {
        // Does nothing unless a result is showing.
        if( !uiResultView.isActive )
            return;

        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        uiResultView.OnClose();

        // Message 936119 is shown only when the run was continuous.
        if( uiControl.isContinue )
            MessageUI.Active(936119, -1.0f, true);
        Break();
    }

    //! 룰렛 1회 시작.
    public void OnClickCenter()
    {
        // Plays the select effect instead of requesting at once; bEffectPlay blocks other spin
        // clicks and shutting until EndEffectClickCenter clears it.
        if( !uiCrank.isPlaying && !bEffectPlay ) {
            UIUtil.SetActive(effect_Select, true);
            AppSound.PlayUISound(UIEffectSound.MenuSelect);
            bEffectPlay = true;

            var anim = effect_Select.GetComponent<Animation>();
            if( !anim.isPlaying )
                anim.Play();
        }
    }

    /// <summary>
    /// Requests one spin after the select effect; bEffectPlay is reset whether or not the request
    /// succeeded.
    /// </summary>
    void EndEffectClickCenter()
    {
        if (OnRequest())
        {
            uiControl.Active(false);
            uiResultList.ClearResult();
            uiResultView.SetActive(false);
        }
        bEffectPlay = false;
    }

    //! 단일 회당 시작.
    public void OnClickOnce()
    {
        if( !uiCrank.isPlaying && !bEffectPlay ) {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);

             if( OnRequest() ) {
                uiControl.Active(false);
                uiResultList.ClearResult();
                uiResultView.SetActive(false);
             }
        }
    }
    
    //! 다회 시작.
    public void OnClickMulti()
    {
        if( !uiCrank.isPlaying && !bEffectPlay ) {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);

            if( OnRequest() ) {
                // Differs from OnClickOnce only in passing true to uiControl.Active.
                uiControl.Active(true);
                uiResultList.ClearResult();
                uiResultView.SetActive(false);
            }
        }
    }

    //! 요청.
    bool OnRequest()
    {
        System.Int32 uItemID = 0;
        // A GOLD roulette with a non-zero freeRouletteCount needs no ticket, and uItemID stays 0.
        // Otherwise the ticket category is 16 for GOLD, 17 for CASH and 0 for other types.
        if( rouletteType != Roulette.eType.GOLD || rouletteMgr.freeRouletteCount == 0 ) {
            Roulette.eType eMyRouType = rouletteType;
            System.Int32 uItemCategory = 0; // 0 이면 블록 단계별.
            switch( eMyRouType ) {
                case Roulette.eType.GOLD: {
                    uItemCategory	= 16;
                    break;
                }
                case Roulette.eType.CASH: {
                    uItemCategory = 17;
                    break;
                }
                default: {
                    break;
                }
            }
            List<ItemData> aItemUnit		= null;
            // Only the first gathered item is checked; if nothing matches or its stack is 0, a
            // shop prompt opens and nothing is sent.
            if( Singleton<ItemManager>.Inst.GatherItemByEffCategory(uItemCategory, out aItemUnit)
                && 1 <= aItemUnit[0].nStackCount ) {
                uItemID = aItemUnit[0].nUniqueID;
            }
            else {
                MessageBoxUI.Open( MsgType.OkCancel, OpenShop,
                    NotiType.Question, null, Manage.Utility.GetString( 936120 )
                    );
                return false;
            }
        }
        if( null == roulettePlay )
            return false;
        // The callback's result tells the callers whether to reset the panels.
        return roulettePlay(rouletteType, uItemID);
    }

    //! 서버의 움직임을 출력하는 부분.
    public void Action(int slotIndex)
    {
        resultItem = rouletteMgr.GetRouletteItemBySlotIndex(rouletteType, (byte)slotIndex);
        // An unknown slot ends the run through uiControl.Break, and the crank does not turn.
        if( null == resultItem ) {
            App.Utility.Assert(false);
            uiControl.Break();
            return;
        }

        uiCrank.Action(slotIndex);
        uiControl.Action();
        uiResultView.SetActive(false);
    }

    void OnFinished()
    {
        uiResultView.ApplyResult(rouletteType, resultItem);
        // The list slot is chosen by uiControl.getPlayIndex.
        uiResultList.ApplyResult(uiControl.getPlayIndex, resultItem);
        // Stops if play has ended, continuous mode is off or curPlayCount has reached
        // maxPlayCount; with maxPlayCount 10, the tenth result stops the run.
        if( !uiControl.isPlaying || !uiControl.isContinue || uiControl.curPlayCount >= uiControl.maxPlayCount ) {
            StartCoroutine(OnStopAction());
            return;
        }
        StartCoroutine(OnNextAction());
    }

    IEnumerator OnNextAction()
    {
        // Leaves the result on screen for one second before the next spin.
        yield return new WaitForSeconds(1.0f);

        uiResultView.SetActive(false);
        MainTopUI.RefreshMyMoney();

        if( uiControl.isPlaying && uiControl.isContinue )
        {
            // A successful request ends the coroutine without Break; a failed one, such as one
            // with no ticket, falls through to Break.
            if( OnRequest() )
                yield break;
        }
        Break();
    }

    IEnumerator OnStopAction()
    {
        // Waits one frame before resetting.
        yield return null;
        Break();
    }

    public void Break()
    {
        uiCrank.Refresh();
        uiControl.Break();
    }

    public void OnClickAddTicket()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Ignored while a result shows or the crank turns.
        if( uiResultView.isActive )
            return;

        if (uiCrank.isPlaying)
            return;

        MessageBoxUI.Open(MsgType.OkCancel, OpenShop,
            NotiType.Notification, null, Manage.Utility.GetString(936120));
    }

    void OpenShop(MsgID msg)
    {
        if (msg == MsgID.Ok)
        {
            // Makes uiControl.Refresh run when the BlockMarket shop closes.
            RefreshUI.Register("BlockMarket", RefreshType.Shop_Close,
                uiControl.Refresh, true);
            ShopPopUp.Open(3);
        }
    }
}
