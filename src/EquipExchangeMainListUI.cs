/*
 * Lists the equipment exchange slots from EquipManager.exchangeDatas as EquipExchangeItemUI rows
 * in a scroll view, while the slot of kind 2 is shown on its own in uiEventItem and only while the
 * event zone is active. Refresh turns a set of chosen equipment into a point amount, scales it by
 * the event bonus percent and hands it to the one matching slot. SetSelectList moves the highlight
 * across the event slot and the rows. Each slot's select and exchange clicks pass through this
 * panel's own handlers to onSelect and onExchange.
 */
using UnityEngine;
using System;

public class EquipExchangeMainListUI : UIBase
{
    public System.Action<int, int> onExchange = null;
    public System.Action<int, int> onSelect = null;
    
    EquipManager equipMgr
    {
        get { return Singleton<EquipManager>.Inst; }
    }

    [SerializeField]
    Unit.StringUIs uiStrings;
    [SerializeField]
    Unit.ScrollViewUI uiScrollView;
    [SerializeField]
    GameObject go_EventRoot;
    [SerializeField]
    EquipExchangeItemUI uiEventItem;
    [SerializeField]
    UILabel label_EventTitle;
    [SerializeField]
    UILabel label_EventEmptyDesc;
    [SerializeField]
    GameObject go_EventGroup;
    [SerializeField]
    UILabel label_BonusPercent;

    public override void Init()
    {
        base.Init();

		if( uiScrollView != null )
        {
        	// The pool is set up once here, before Apply fills the scroll view with rows.
        	uiScrollView.MakeGameObjectPool(3, 1);
		}

        Unit.StringUIs.SetLabel(uiStrings, 0, 929319);      // 업그레이드 교환처
        Unit.StringUIs.SetLabel(uiStrings, 1, 929320);      // 클럽교환 이벤트
        Unit.StringUIs.SetLabel(uiStrings, 2, 929321);      // 이벤트 개수
        Unit.StringUIs.SetLabel(uiStrings, 3, 929318);      // 게임캐치 이벤트가 없습니다.
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        // Previous rows are removed, so calling Apply again rebuilds the list rather than
        // appending to it.
        uiScrollView.RemoveAll();

        foreach(var rowData in equipMgr.exchangeDatas)
        {
            // Kind 2 is the event slot, filled by SetEventData; Refresh and SetSelectList also
            // route kind 2 to uiEventItem.
            if (rowData.exchangeKind == 2)
            {
                continue;
            }
            ApplyItem(rowData, 0);
        }

        RefreshScrollViewUI();
        SetEventData();
    }

    //  행 보상별 진행도 갱신
    public void Refresh(int slotKind, int selIndex, EquipUpgrade.SetInfo setInfo)
    {
        //  기본 적인 보상에 대한 합계 플러스 더 퍼센트 보너스 이벤트 중에 받는걸 적용하자.
        int addPoint = Equip.Utility.GetEquipExchangePointByList(setInfo);

        // 해당 이벤트의 갯수 이펙트 표현 (이벤트 갯수가 없다면 100%)
        if (equipMgr.equipEventInfo.isEvent == false)
        {
            // Without an event, the shared eventAmount is overwritten with 100, so the multiplier
            // below is 1.0 and the label reads 100%.
            equipMgr.equipEventInfo.eventAmount = 100;
        }

        UIUtil.SetActive(go_EventGroup, (equipMgr.equipEventInfo.isEvent) ? true : false);
        // 흰색 100%  붉은색 2배 150%  황금색 3배 200%
        UIUtil.SetLabel(label_BonusPercent, string.Format("Point {0}%", equipMgr.equipEventInfo.eventAmount));

        // Percent becomes a multiplier, e.g. 150 gives 1.5; the int cast below truncates, so 33
        // points become 49, not 49.5.
        float eventValue = (float)equipMgr.equipEventInfo.eventAmount / 100f;

        // 적용된 이벤트 값 변수 넣어줌..
        addPoint = (int)((float)addPoint * eventValue);

        // 이벤트슬롯 쪽에 보상
        if (slotKind == 2)        // 이벤트 진행도 수정
        {
            if (uiEventItem != null)
            {
                uiEventItem.RefreshAddPoint(addPoint);
            }
        }
        else    // 일반슬롯쪽 보상
        {
            // Linear scan for the row whose kind and index both match; it stops at the first hit,
            // and no row changes if none matches.
            for (int n = 0; n < uiScrollView.grid.transform.childCount; ++n)
            {
                EquipExchangeItemUI exchangeItem = uiScrollView.grid.GetChild(n).GetComponent<EquipExchangeItemUI>();
                if (exchangeItem != null)
                {
                    if (exchangeItem.KIND == slotKind && exchangeItem.INDEX == selIndex)
                    {
                        exchangeItem.RefreshAddPoint(addPoint);
                        break;
                    }
                }
            }
        }
    }

    public void SetSelectList(int slotKind, int selIndex)
    {
        // 이벤트 슬롯 선택여부 
        if (uiEventItem != null)
        {
            // The event slot is highlighted exactly when kind 2 is selected.
            uiEventItem.SetSelect(slotKind == 2 ? true : false);
        }

        // Every row is visited, so the old highlight is cleared in the same pass that sets the new
        // one.
        for (int n = 0; n < uiScrollView.grid.transform.childCount; ++n)
        {
            EquipExchangeItemUI exchangeItem = uiScrollView.grid.GetChild(n).GetComponent<EquipExchangeItemUI>();
            if (exchangeItem != null)
            {
                bool isActive = false;
                if (exchangeItem.INDEX == selIndex && exchangeItem.KIND == slotKind)
                {
                    isActive = true;
                }

                exchangeItem.SetSelect(isActive);
            }
        }
    }

    void ApplyItem(EquipExchangeData data, int addPoint)
    {
        var comp = uiScrollView.AddItem<EquipExchangeItemUI>();
        if (comp != null)
        {
            comp.Init();
            // Init runs first so the row's labels are set; rows always start with zero pending
            // points.
            comp.Apply(data, 0);

            // Each new row's callbacks are bound to this panel's forwarders.
            comp.onSelect = OnSelect_Equip;
            comp.onExchange = OnClick_Exchange;
        }
    }

    void RefreshScrollViewUI()
    {
        uiScrollView.ResetPosition();
        uiScrollView.Reposition();

        // Scrolling is enabled only with more than three rows, so a list of three stays fixed.
        uiScrollView.scrollView.enabled = (uiScrollView.grid.transform.childCount > 3) ? true : false;
    }

    void SetEventData()
    {
        EquipExchangeData eventData = equipMgr.GetEventData();

        // uiEventItem is filled and wired only while the event zone is active; otherwise its root
        // is hidden and the empty description is shown.
        if (equipMgr.equipEventZoneInfo.isEvent == true)
        {
            uiEventItem.Apply(eventData, 0);

            uiEventItem.onSelect = OnSelect_Equip;
            uiEventItem.onExchange = OnClick_Exchange;
        }

        UIUtil.SetActive(go_EventRoot, (equipMgr.equipEventZoneInfo.isEvent) ? true : false);
        UIUtil.SetActive(label_EventEmptyDesc, (equipMgr.equipEventZoneInfo.isEvent) ? false : true);
        UIUtil.SetLabel(label_EventTitle, equipMgr.equipEventZoneInfo.isEvent ? Manage.Utility.GetStringFormat(929305, 1, 2, 3) : Manage.Utility.GetString(929304));

        // The bonus group follows equipEventInfo, a separate flag from the zone flag above.
        UIUtil.SetActive(go_EventGroup, (equipMgr.equipEventInfo.isEvent) ? true : false);
        // 흰색 100%  붉은색 2배 150%  황금색 3배 200%
        UIUtil.SetLabel(label_BonusPercent, string.Format("Point {0}%", equipMgr.equipEventInfo.eventAmount));

    }

    /// <summary>
    /// Forwards a slot's selection upward; nothing happens while onSelect is null.
    /// </summary>
    void OnSelect_Equip(int kind, int index)
    {
        if (onSelect != null)
        {
            this.onSelect(kind, index);
        }
    }

    /// <summary>
    /// Forwards a slot's exchange request upward; nothing happens while onExchange is null.
    /// </summary>
    void OnClick_Exchange(int kind, int index)
    {
        if (onExchange != null)
        {
            this.onExchange(kind, index);
        }
    }
}
