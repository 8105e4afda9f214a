using UnityEngine;
using System;
using Net;

// [ 쇼 1.0R ] 2017.01.11 EquipDraft UI가 각각 노출되지 않도록 수정

/// <summary>
/// 메가 카드 오픈하는 팝업
/// </summary>
public class MegaCardDraft : UIBase
{
    // 초기화 UI
    [SerializeField]
    MegaCardDraft_Init init;

    // 결과 UI
    [SerializeField]
    MegaCardDraft_Result result;

    [SerializeField]
    Animation anim_Eff;

    [SerializeField]
    GameObject goEffect;

    // 데이터
    DraftAgentInfo  info;
    GoodsData       goods;

    bool    bInit;
    bool    bLoading = true;

    // ----------------------------------------------

    // 외부에서 호출
    public void Apply(DraftAgentInfo i, GoodsData g, bool b)
    {
        // 초기화
        init.Clear();
        result.Clear();

        // 정보 복사
        bInit = b;
        info = i;
        goods = g;
        // Changes the passed goods object directly, marking it in progress and setting its end
        // time from the draft timer.
        goods.goodsState = GoodsState.Ing;
        goods.nEndSaleTime = (int)info.timer.totalSeconds;

        // 짝 테이블 정보 가져오기
        var table = RuleFutureTBL.GetData(goods.itemUID);
        // Without a matching table entry the popup closes before any effect plays.
        if (null == table)
        {
            Close();
            return;
        }

        info.tableData = table;

        // 연출용 이펙트 시작
        bLoading = true;
        AppSound.PlayUISound(UIEffectSound.Card_Draft_Start1);
        UIUtil.SetActive(goEffect, bLoading);
    }

    // ----------------------------------------------

    void Update()
    {
        // Polls every frame until the opening animation ends; if anim_Eff is not set, the loading
        // state never ends here.
        if (null != anim_Eff && bLoading && !anim_Eff.isPlaying)
        {
            OnInit();
        }
    }

    // 최초 초기화
    void OnInit()
    {
        bLoading = false;
        UIUtil.SetActive(goEffect, bLoading);

        // 카드 등록
        if (bInit)
        {
            init.Apply(info);
        }
        // 바로 결과창 오픈
        else
        {
            OnInitEnd();
        }
    }

    // 카드 오픈 끝
    void OnInitEnd()
    {
        init.Clear();
        result.Apply(info, goods);
    }

    // 메뉴 끝
    void Close()
    {
        // Checks the event goods before goods is cleared below, since the call reads
        // goods.goodsID.
        ShopPopUp.Check_EventGoods(goods.goodsID);
        init.Clear();
        result.Clear();
        UIUtil.SetActive(this, false);

        info = null;
        goods = null;
    }

    // 뒤로 가기 허용?
    bool OnBack()
    {
        // 로딩 중이면 불가능
        if (bLoading)
        {
            return false;
        }

        // 초기화 등록 중이면 불가능
        if (init.isActive)
        {
            return false;
        }

        return true;
    }

    // 다시 뽑기
    void OnReOpen()
    {
        // Checks against the table's protect limit before any cost check, so going over the limit
        // only shows the message.
        if(info.tableData.btProtectMaxCount < info.protectCards.Count)
        {
            MessageUI.Active(Manage.Utility.GetStringFormat(936568, new object[]
            {
                info.tableData.btProtectMaxCount
            }));
            return;
        }

        if (!info.IsEnableReOpen())
        {
            MessageUI.Active(936569);
            return;
        }

        // 머니 부족하면 상점으로 안내
        if (!Manage.App.Utility.OpenMoveShopMessageBox((E_GAME_MONEY)info.tableData.btProtectMoneyType, info.totalReOpenAmount()))
        {
            Close();
            return;
        }

        Singleton<DataGlobalProtocol>.Inst.OnSend_R_AGENT_UPDATE(
            goods.goodsID,
            info.protectCards
            );
    }

    // 보호
    void OnProtect(int slotIndex)
    {
        info.UpdateProtect(slotIndex);
        result.ApplyReOpen(info);
    }

    // 재화 구매
    void OnBuy()
    {
        PurchaseManager.Purchase(goods);
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        init.Init();
        init.onPlayEnd = OnInitEnd;

        result.Init();
        result.onClose = Close;
        result.onReOpen = OnReOpen;
        result.onProtect = OnProtect;
        result.onBuy = OnBuy;
    }

    /// <summary>
    /// Handles back input: closes the popup and reports it handled only when OnBack allows it.
    /// </summary>
    public override bool Shuts()
    {
        // 뒤로 가기 허용이면
        if (OnBack())
        {
            Close();
            return true;
        }

        return false;
    }

    // ----------------------------------------------

    /// <summary>
    /// 팝업 열기
    /// 최초 초기화시 오픈 연출 없이 바로 결과 오픈
    /// </summary>
    public static MegaCardDraft Open(DraftAgentInfo info, GoodsData goods, bool bInit = false)
    {
        MegaCardDraft ui = MainUI.ActiveUI<MegaCardDraft>(UI.MegaCardDraft, new UIResc("EffectUI/MegaCardDraft"));

        if (null != ui)
        {
            ui.Apply(info, goods, bInit);
        }

        return ui;
    }
}
