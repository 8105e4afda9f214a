/*
 * Drives the equipment exchange screen, where a main list of exchange slots and a material list of
 * unequipped equipment share one SetInfo. Picking a slot stores selKind and selIndex, recolors the
 * list edge and rebuilds both lists, which clears any equipment picked so far. A material pick
 * must pass the event, limit and point checks before it is added to SetInfo, and the exchange and
 * delete buttons follow the slot and item selection. Confirm dialogs gate the exchange and reward
 * requests, and the reward slot is kept in fields until its dialog answers.
 */
using UnityEngine;
using System.Collections.Generic;
using Equip;
using TeamManage.Equip;
using Net;

public class EquipExchangeUI : UIBase
{
    [SerializeField] Unit.StringUIs uiStrings = null;

    [SerializeField] UIButtonEx buttonEx_OnShopMove     = null;
    [SerializeField] UIButtonEx buttonEx_OnExchange     = null;
    [SerializeField] UIButtonEx buttonEx_OnDelete       = null;
    [SerializeField] UIButtonEx buttonEx_OnReset        = null;

    [SerializeField] UISprite   sprite_MatLstEdge       = null;
    [SerializeField] UISprite   sprite_EventSelect      = null;

    public EquipExchangeMainListUI uiExchangeMainList           = null;
    public EquipExchangeMaterialListUI uiExchangeMaterialList   = null;

    public EquipUpgrade.SetInfo setInfo                         = null;

    int selKind = 0;
    int selIndex = 0;

    int exchangeSlotKind    = 0;
    int exchangeSlotIndex   = 0;

    /// <summary>
    /// True only when both the slot kind and the slot number are positive, that is, when a slot is
    /// chosen; InitSelectInfo makes it false.
    /// </summary>
    bool isEnableExchange {
        get {
            return (0 < selKind && 0 < selIndex) ? true : false;
        }
    }

    EquipManager equipMgr
    {
        get {
            return Singleton<EquipManager>.Inst;
        }
    }
    public override void Init()
    {
        // The same SetInfo instance is handed to the material list, so filter, sort and selection
        // state are shared between the two.
        if (null == setInfo)
            setInfo = new EquipUpgrade.SetInfo();

        if(null != uiExchangeMainList)
        {
            uiExchangeMainList.Init();
            uiExchangeMainList.onExchange = OnClick_ExchangeReward;
            uiExchangeMainList.onSelect = OnSelect_EquipList;
        }

        if(null != uiExchangeMaterialList)
        {
            uiExchangeMaterialList.Init();
            uiExchangeMaterialList.onSelectEquip = OnSelectEquip;
            uiExchangeMaterialList.onClickFilterBox = OnOpenEquipFilterBox;
            uiExchangeMaterialList.onClickSortBox = OnOpenEquipSortBox;
            uiExchangeMaterialList.onFilterType = OnClickEquipFilter;
            uiExchangeMaterialList.onSortType = OnClickEquipSort;
        }

        SetStaticUI();
        InitSelectInfo();
    }
    public override void Clear()
    {
        // Clears the selection before the base clear so the filter and sort boxes are closed too.
        InitSelectInfo();
        base.Clear();
    }
    

    // ========================================
    // UI Control
    // ========================================

    // [ 쇼 1.0R ] 2017.01.23 장비 관련 UI 리스트 스태틱 UI 개선
    void SetStaticUI() {
        Unit.StringUIs.SetLabel(uiStrings, 0, 929301);
        Unit.StringUIs.SetLabel(uiStrings, 1, 929302);
        Unit.StringUIs.SetLabel(uiStrings, 2, 929303);
        Unit.StringUIs.SetLabel(uiStrings, 3, 925257);
    }

    void InitSelectInfo()
    {
        selKind             = 0;
        selIndex            = 0;

        exchangeSlotKind    = 0;
        exchangeSlotIndex   = 0;

        if(null != uiExchangeMaterialList)
        {
            uiExchangeMaterialList.OnCloseBox();
        }
    }
    public void Refresh()
    {
        SetEquipExchangeUI();
    }

    public void Apply()
    {
        // Resetting selKind and selIndex to 0 first keeps OnSelect_EquipList from ignoring the
        // first slot as already selected.
        InitSelectInfo();

        // Selects the first non-null table entry and stops; when every entry is null, no slot is
        // selected.
        foreach (var _item in Singleton<EquipExchangeListTBL>.Inst.lstData) {
            if (null == _item) continue;
            OnSelect_EquipList(_item.slotKind, _item.slotNo);
            break;
        }
    }

    void SetEquipExchangeUI()
    {
        // Clears the picked equipment before the lists are reapplied, so each slot change or reset
        // starts with nothing selected.
        setInfo.ResetSelectEquip();

        uiExchangeMainList      .Apply();
        uiExchangeMaterialList  .Apply(setInfo, equipMgr.GetNoneEquips());

        UIUtil.SetActive(buttonEx_OnShopMove, true);

        SetButtonState();
    }

    // 정보 갱신처리
    void SetSelected(EquipUpgrade.SetInfo setInfo)
    {
        // 장비 교환 UI
        uiExchangeMainList.Refresh(selKind, selIndex, setInfo);
        // 재료 리스트 UI
        uiExchangeMaterialList.SetSelected( setInfo );

        SetButtonState();
    }


    void SetButtonState()
    {
        bool b = true;
        // b is always true, so both checks test that items are selected; exchange also needs a
        // chosen slot and delete needs none, so at most one of the two buttons is enabled.
        UIUtil.SetButtonEnable( buttonEx_OnExchange, ((isEnableExchange == true) && (b == setInfo.isSelItems) ) );
        UIUtil.SetButtonEnable( buttonEx_OnDelete,   ((isEnableExchange == false) && (b == setInfo.isSelItems) ) );
    }

    void SetSelectBGState()
    {
        // The event marker shows only for kind 2, while the edge color comes from casting selKind
        // to EquipExchangeType; kinds that match neither case keep Color_101.
        var bEvent = (selKind == 2) ? true : false;

        UIColor _color = CustomColor.Color_101;
        switch ((EquipExchangeType)selKind)
        {
            case EquipExchangeType.Exchange_Normal:
                _color = new UIColor(2, 14, 238);
                break;
            case EquipExchangeType.Exchange_Event:
                _color = new UIColor(201, 15, 25);
                break;
        }

        UIUtil.SetColor(sprite_MatLstEdge, _color);
        UIUtil.SetActive(sprite_EventSelect, bEvent);
    }

    // 필터 & 정렬 정보 설정 
    // 필터 상자 열기
    void OnOpenEquipFilterBox()
    {
        uiExchangeMaterialList.OpenFilterBox(setInfo);
    }

    // 정렬 상자 열기
    void OnOpenEquipSortBox()
    {
        uiExchangeMaterialList.OpenSortBox(setInfo);
    }

    // 필터 상자에서 필터 누를 경우 처리할 부분
    void OnClickEquipFilter(EquipFilterType type)
    {
        // Choosing the current filter again does nothing, which avoids a list rebuild.
        if(setInfo.equipFilterType == type) { return; }

        setInfo.SetEquipFilterType(type);
        uiExchangeMaterialList.RefreshFilter(setInfo);
    }

    // 정렬 상자에서 정렬 상자를 누를 경우 처리할 부분
    void OnClickEquipSort(EquipSortType type)
    {
        if(setInfo.equipSortType == type) { return; }

        setInfo.SetEquipSortType(type);
        // A sort change also goes through RefreshFilter, which re-filters before sorting.
        uiExchangeMaterialList.RefreshFilter(setInfo);
    }

    // ========================================
    // Local Function
    // ========================================
    void OnSelectEquip(EquipBase _eqBase)
    {
        if(null == setInfo)
        {
            return;
        }

        // 이벤트 교환소 처리
        if(2 == selKind && false == equipMgr.equipEventZoneInfo.isEvent )
        {
            // An event slot picked while the event is not running shows a message, and Apply falls
            // back to the first slot, dropping the selection.
            MessageUI.Active(Manage.Utility.GetString(990004),
                -1.0f);
            Apply();
            return;
        }

        // When the selection is full, only equipment for which IsEqurls reports true gets through;
        // any other pick shows a message and stops.
        if (true == setInfo.isSelExchangeMax && false == setInfo.IsEqurls(_eqBase))
        {
            MessageUI.Active(929325, 
                -1.0f);
            return;
        }

        // The same rule applies to the exchange point limit of the current slot.
        if (true == Utility.IsExchangePointMax(selKind, selIndex, setInfo) && false == setInfo.IsEqurls(_eqBase))
        {
            MessageUI.Active(929326,
                -1.0f);
            return;
        }


        // A null pick passes the checks but changes nothing.
        if (null != _eqBase)
        {
            setInfo.SetSelectEquip(_eqBase);
            SetSelected(setInfo);
        }
    }

    // ========================================
    // Button Event
    // ========================================
    public void OnClick_Delete()
    {
        List<int> lstIDs = new List<int>();

        // Sends the unique IDs of the first selItemCount selected items; the button is enabled
        // only when no slot is chosen.
        for(int i = 0; i < setInfo.selItemCount ; ++i)
        {
            lstIDs.Add(setInfo.selItemDatas[i].uniqueID);
        }

        GProtocol.OnSend_R_EQUIP_DELETE(lstIDs.ToArray());
    }

    /// <summary>
    /// Resets only the picked equipment and rebuilds the lists; the chosen slot stays.
    /// </summary>
    public void OnClick_Reset()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        // [ 쇼 1.0R ] 2017.01.08 UI 정비 .
        // 리셋 버튼을 누르게 되면 초기 UI 상태로 되돌아간다.
        SetEquipExchangeUI();
    }

    public void OnClick_ClickBuy()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // [ 쇼 1.0R ] 장비 뽑기 - (UI 정비) 
        ShopPopUp.Open(3, 1);
    }

    public void OnClick_ExchangePoint()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Needs at least one picked item; the event check below matches the one in OnSelectEquip.
        if (0 >= setInfo.selItemCount)
        {
            MessageUI.Active(929323, -1.0f);
            return;
        }

        // 이벤트 교환소 처리
        if (2 == selKind && false == equipMgr.equipEventZoneInfo.isEvent)
        {
            MessageUI.Active(Manage.Utility.GetString(990004),
                -1.0f);
            Apply();
            return;
        }

        int nMsg = 0;

        EquipBase bestEquip = Utility.GetBestEquipBaseBySetInfo(setInfo);

        // The dialog shows the best picked equipment; when none is found, no dialog opens and
        // nothing is sent.
        if (null != bestEquip)
        {
            string msgData = string.Empty;
            if (1 < setInfo.selItemCount)
            {
                 // With several items the message gets the count of the others, so 3 picked items
                 // pass 2; kind 2 slots use their own message IDs.
                 nMsg = (2 == selKind) ? 929333 : 929332;
                msgData = Manage.Utility.GetStringFormat(nMsg, new object[] {setInfo.selItemCount - 1});
            }
            else
            {
                nMsg = (2 == selKind) ? 929330 : 929322;
                msgData = Manage.Utility.GetStringFormat(nMsg, new object[]{});
            }
            MessageItemBoxExUI.OpenDialog(bestEquip.itemID, 1,
                MsgType.OkCancel, OnMsgExchangePoint, NotiType.Question,
                Manage.Utility.GetString(929308), msgData, null, null);
        }
    }

    void OnMsgExchangePoint(MsgID id)
    {
        if (MsgID.Ok == id)
        {
            List<EquipBase> lstEquips = new List<EquipBase>();
            for (int i = 0; i < setInfo.selItemCount; ++i)
            {
                lstEquips.Add(setInfo.selItemDatas[i]);

            }
            
            // Sends the current slot and the picked items only after the player confirms with Ok.
            GProtocol.OnSend_R_EQUIP_EXCHANGE_UPDATE(selKind, selIndex, lstEquips);
        }
    }


    void OnSelect_EquipList(int slotKind, int slotNo)
    {
        // Reselecting the current slot is ignored, so the lists are not rebuilt and the picks are
        // kept.
        if((slotKind == selKind) && (slotNo == selIndex))
        {
            return;
        }

        selKind     = slotKind;
        selIndex    = slotNo;

        SetSelectBGState();

        // Rebuilding here clears any equipment picked for the previous slot.
        SetEquipExchangeUI();

        if(null != uiExchangeMainList)
        {
            uiExchangeMainList.SetSelectList(selKind, selIndex);
        }
    }

    void OnClick_ExchangeReward(int slotKind, int slotNo)
    {
        // Stored in fields because OnMsgExchangeReward receives only the dialog result.
        exchangeSlotKind    = slotKind;
        exchangeSlotIndex   = slotNo;

        if(0 == exchangeSlotKind || 0 == exchangeSlotIndex)
        {
            MessageUI.Active(929324,
                -1.0f);
            return;
        }

        // Because && binds before ||, this runs when the kind is 2 or the slot number is 4; kind 1
        // with slot 4, for example, also needs the event to be active.
        if( (0 < exchangeSlotKind) && (2 == exchangeSlotKind) || (4 == exchangeSlotIndex))
        {
            if(false == equipMgr.equipEventZoneInfo.isEvent)
            {
                MessageUI.Active(Manage.Utility.GetString(990004),
                    -1.0f);
                Apply();
                return;
            }
        }

        MessageBoxUI.Open(MsgType.OkCancel, OnMsgExchangeReward, NotiType.Question,
            929308, 929307 
        );
    }

    void OnMsgExchangeReward(MsgID id)
    {
        if(MsgID.Ok == id)
        {
            // Uses the slot saved in OnClick_ExchangeReward; Cancel sends nothing.
            GProtocol.OnSend_R_EQUIP_EXCHANGE_REWARD(exchangeSlotKind, exchangeSlotIndex);
        }
    }
}
