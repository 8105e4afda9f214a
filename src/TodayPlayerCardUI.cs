/*
 * Shop card for today's players that shows their cards one at a time and fades between them. Apply
 * stores the goods, layers the panels, shows the player at the current order from the GoodsManager
 * list, and fills the title, mileage, price and event tag. Update watches the alpha of
 * tween_Alpha: each fall to 0.1 or below moves the card to the next player, and the alpha must
 * climb back to 0.1 before the next switch. Refresh returns to the first player of a new list, and
 * a click opens the box with the manager's list and the stored goods.
 */
using Manage;
using System.Collections.Generic;
using UnityEngine;

public class TodayPlayerCardUI : UIBase
{
    //=====================================================
    //Inspector
    //=====================================================
    [SerializeField] UILabel label_Title;
    [SerializeField] GoodsPriceUI priceUI;
    [SerializeField] UILabel label_Mileage;
    [SerializeField] GameObject go_MileageGroup;
    [SerializeField] GameObject go_EventGroup;

    [SerializeField] TweenAlpha     tween_Alpha;
    [SerializeField] UIPanel        panel;
    [SerializeField] UIPanel        panel_Frame;
    [SerializeField] UIPanel        panel_Button;
    [SerializeField] UIPanel        panel_Card;
    [SerializeField] FrontCardItem  cardUI;

    //=====================================================
    //Field
    //=====================================================

    List<TodayPlayerInfo>   lstInfo;            //선수 정보
    GoodsData               goods;
    /// <summary>
    /// Index into lstInfo of the player on the card. SetNextScroll wraps it to 0, and RefreshCard
    /// resets it, but Apply keeps its current value.
    /// </summary>
    int currScrollOrder;
    /// <summary>
    /// Latch so that one fade-out gives one switch. It is set when the switch happens and cleared
    /// once the alpha is back at 0.1 or above.
    /// </summary>
    bool                    isChange;
    bool                    isRefresh;

    //=====================================================
    //Method
    //=====================================================
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();

        // With the list gone, SetNextScroll returns early until a list is applied again.
        lstInfo = null;
    }

    public void Update()
    {
        if(isRefresh)
        {
            return;
        }
        // With alpha falling from 1 to 0.05 and the latch clear, the latch is set and the next
        // player is shown. No further switch happens until alpha reaches 0.1 again and clears the
        // latch.
        if(isChange)
        {
            if (tween_Alpha.value >= 0.1f) isChange = false;
        }
        else
        {
            if(tween_Alpha.value <= 0.1f)
            {
                isChange = true;

                SetNextScroll();
            }
        }
    }

    //상품 UI 적용 (슬롯 적용, 세일 적용, 가격적용)
    public void Apply(GoodsData goods, int depth)
    {
        this.goods = goods;

        SetDepth(depth);

        ApplyItemUI(Singleton<GoodsManager>.Inst.todayPlayerList);                                //아이콘 UI 셋팅

        ApplyLabel(goods);                                      //라벨 셋팅

        ApplyPrice(goods);                                      //가격 셋팅

        ApplyEvent();                                           //이벤트 적용
    }

    void SetDepth(int depth)
    {
        // Panel depths stack upward from the given depth. A depth of 10 gives panel 11, card 12,
        // frame 13 and button 14, so the buttons draw over the frame and the frame over the card.
        panel.depth         = depth + 1;
        panel_Card.depth    = panel.depth + 1;
        panel_Frame.depth   = panel.depth + 2;
        panel_Button.depth  = panel.depth + 3;
    }

    //선수 UI 셋팅
    void ApplyItemUI(List<TodayPlayerInfo> lstInfo)
    {
        // A null list keeps the previous list and card. An empty list is stored, but the card is
        // left as it was.
        if(lstInfo != null)
        {
            this.lstInfo = lstInfo;

            if(lstInfo.Count > 0)
            {
                cardUI.Apply(lstInfo[currScrollOrder].playerBase);

                cardUI.ResetSpriteAlpha();
            }
        }
    }

    //라벨 셋팅 (제목, 마일리지 증정)
    void ApplyLabel(GoodsData goods)
    {
        if (goods == null) return;

        UIUtil.SetLabel(label_Title, Utility.GetString(936533));

        // The title is set even when slot data is missing, and in that case the mileage group
        // keeps its previous state.
        if (goods.slotData == null) return;
        if (goods.slotData.Count <= 0) return;

        // Only the first slot's bonus mileage decides whether the group shows.
        if(goods.slotData[0].bonusMileage > 0)
        {
            UIUtil.SetActive(go_MileageGroup, true);
            UIUtil.SetLabel(label_Mileage, string.Format(Utility.GetString(936523), Utility.GetMoneyText(goods.slotData[0].bonusMileage)));

        }
        else
        {
            UIUtil.SetActive(go_MileageGroup, false);
        }

    }

    //가격 셋팅
    void ApplyPrice(GoodsData goods)
    {
        if (goods == null) return;
        if (goods.slotData == null) return;
        if (goods.slotData.Count <= 0) return;

        priceUI.Apply(goods, goods.slotData[0]);

    }

    void ApplyEvent()
    {
        bool isEvent = GetIsEvent(Singleton<GoodsManager>.Inst.todayPlayerList);

        UIUtil.SetActive(go_EventGroup, isEvent);
    }

    /// <summary>
    /// An event counts when the player event is not fixed and its percent is above zero; otherwise
    /// only when a player of the list has a discount, so an empty list gives false.
    /// </summary>
    bool GetIsEvent(List<TodayPlayerInfo> lstInfo)
    {
        // An unfixed player event with a positive percent marks the goods as an event without
        // looking at the list.
        if (!Singleton<GoodsManager>.Inst.isFixedPlayerEvt && 0 < Singleton<GoodsManager>.Inst.todayPlayerEvtPer) return true;

        TodayPlayerInfo info = new TodayPlayerInfo();

        bool isEvt = false;

        // The loop stops at the first discounted player, so isEvt is true only if one exists.
        foreach(TodayPlayerInfo tInfo in lstInfo)
        {
            info = tInfo;

            isEvt = info.isDiscountEvt;

            if (info.isDiscountEvt) break;
        }

        return isEvt;
    }

    /// <summary>
    /// Does nothing while lstInfo is unset or empty.
    /// </summary>
    void SetNextScroll()
    {
        if (lstInfo == null || lstInfo.Count == 0) return;

        currScrollOrder++;

        // With 3 players and order 2, the increment gives 3, which wraps to 0.
        if (currScrollOrder == lstInfo.Count)
            currScrollOrder = 0;

        cardUI.Apply(lstInfo[currScrollOrder].playerBase);

        cardUI.ResetSpriteAlpha();
    }

    public void Refresh(List<TodayPlayerInfo> lstInfo)
    {
        isRefresh = true;

        ApplyEvent();

        RefreshCard(lstInfo);
    }

    /// <summary>
    /// The order is reset before ApplyItemUI so the new list starts at its first player.
    /// </summary>
    void RefreshCard(List<TodayPlayerInfo> lstInfo)
    {
        currScrollOrder = 0;

        ApplyItemUI(lstInfo);

        isRefresh = false;
    }

    /// <summary>
    /// Updates only the event tag; the card and labels stay as they are.
    /// </summary>
    public void AdjustFixedEventTag() => ApplyEvent();

    public void OnClickGoods()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Opens the box with the whole manager list and the goods stored by the last Apply.
        TodayPlayerBoxUI.Open(Singleton<GoodsManager>.Inst.todayPlayerList, goods);
    }
}
