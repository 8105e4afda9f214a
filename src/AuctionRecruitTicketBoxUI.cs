/*
 * Shows a confirmation popup for spending recruit tickets on an auction player entry and, when
 * enough tickets are held, passes the purchase to a callback supplied by the caller. Open
 * activates the popup, resets its button captions through Init, then runs Apply. Apply copies the
 * ticket info into fields, reads the current ticket stack from the item manager, picks the event
 * or normal layout and fills the description. OnClickPurchase later reads those same fields, so
 * Apply must run before the buttons are usable.
 */
using System.Text;
using UnityEngine;

public class AuctionRecruitTicketBoxUI : UIBase
{
    private dgAuctionTicketBoxEvent onClickUse;

    [SerializeField]
    private Unit.StringUIs stringUIs;

    [SerializeField]
    private UILabel label_Desc;

    [SerializeField]
    private UILabel label_ItemCount;

    [SerializeField]
    private UILabel label_NeedCount;

    [SerializeField]
    private GameObject eventGroup;

    [SerializeField]
    private UILabel label_OriginCount;

    private int needItemCount;
    private int ticketEventCount;
    private int itemCount;

    private int playerID;
    private long playerPrice;
    private byte enchant;
    private byte rank;

    private int itemUID;
    private bool isEvent;

    public static void Open(Auction.RecruitTicketInfo info, dgAuctionTicketBoxEvent onClickUse)
    {
        AuctionRecruitTicketBoxUI ui = MainUI.ActiveUI<AuctionRecruitTicketBoxUI>(UI.AuctionRecruitTicketBoxUI, new UIResc("AuctionRecruitTicketBoxUI"), true, false);
        if (null != ui)
        {
            ui.Init();

            ui.Apply(info, onClickUse);
        }
    }

    public static void Close()
    {
        MainUI.InactiveUI<AuctionRecruitTicketBoxUI>(UI.AuctionRecruitTicketBoxUI);
    }

    public override void Init()
    {
        base.Init();

        Unit.StringUIs.SetLabel(stringUIs, 0, 933168); // 뽑기
        Unit.StringUIs.SetLabel(stringUIs, 1, 900082); // 닫기
        Unit.StringUIs.SetLabel(stringUIs, 2, 900081); // 갯수사용
    }

    public override bool Shuts()
    {
        OnClose();

        return true;
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }

    void Apply(Auction.RecruitTicketInfo info, dgAuctionTicketBoxEvent onClickUse)
    {
        if (null != info)
        {
            // A zero playerID returns before any field is set, so the fields and the callback keep
            // whatever an earlier Apply stored.
            if (0 == info.playerID)
            {
                return;
            }

            this.onClickUse = onClickUse;

            playerID = info.playerID;
            playerPrice = info.price;

            enchant = info.enchant;
            rank = info.rank;

            needItemCount = info.count;
            ticketEventCount = info.eventCount;

            isEvent = info.isEvent;

            // If the table has no recruit-ticket item, itemUID and itemCount keep their previous
            // values; if the item exists but the player owns none, both are reset to zero.
            ItemTBLData dataByCategory = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.RecruitTicket);
            if (null != dataByCategory)
            {
                ItemData itemByItemID = Singleton<ItemManager>.Inst.GetItemByItemID(dataByCategory.uID);
                if (null != itemByItemID)
                {
                    itemUID = itemByItemID.nUniqueID;
                    itemCount = itemByItemID.nStackCount;
                }
                else
                {
                    itemUID = 0;
                    itemCount = 0;
                }
            }

            // The event layout is used only when the event count is strictly lower. For example,
            // count 10 with eventCount 7 shows both numbers, with 7 as the needed one, while
            // eventCount 10 or more uses the normal layout.
            if (info.isEvent && info.eventCount < info.count)
            {
                SetEventUI(info);
            }
            else
            {
                SetUI(info);
            }

            SetLabel(enchant, itemCount);
        }
    }

    void SetLabel(byte enchant, int itemCount)
    {
        StringBuilder stringBuilder = new StringBuilder();
        string stringKey = string.Empty;
        // A positive rank takes precedence over enchant, so the enchant value appears in the
        // description only when rank is 0.
        if (0 < rank)
        {
            stringKey = Manage.Utility.GetStringFormat(933173, rank);
        }
        else
        {
            stringKey = Manage.Utility.GetStringFormat(933172, enchant);
        }

        stringBuilder.Append(Manage.Utility.GetPlayerYearNameText(playerID));
        stringBuilder.Append(stringKey);

        UIUtil.SetLabel(label_Desc, Manage.Utility.GetStringFormat(933166, stringBuilder.ToString()));

        UIUtil.SetLabel(label_ItemCount, Manage.Utility.GetStringFormat(933167, itemCount)); // 뽑기권 갯수
    }

    void SetEventUI(Auction.RecruitTicketInfo info)
    {
        UIUtil.SetActive(eventGroup, true);

        UIUtil.SetLabel(label_OriginCount, info.count.ToString()); // 사용하려는 뽑기권 갯수

        // In the event layout the needed-count label shows the event count, and the base count
        // moves to the separate origin label.
        UIUtil.SetLabel(label_NeedCount, info.eventCount, ContentsColorTBL.GetData(106).color); // 필요한 뽑기권 갯수
    }

    void SetUI(Auction.RecruitTicketInfo info)
    {
        UIUtil.SetActive(eventGroup, false);

        UIUtil.SetLabel(label_NeedCount, info.count, ContentsColorTBL.GetData(1002).color); // 필요한 뽑기권 갯수
    }

    public void OnClickPurchase()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // When isEvent is set the event count is charged only if it is below the base count,
        // matching when the event group is shown.
        int needCount = (isEvent && ticketEventCount < needItemCount) ? ticketEventCount : needItemCount;
        // Example: needing 5 while holding 2 gives 3, which is shown in the shortage message; when
        // enough tickets are held the value is zero or negative and goes unused.
        int count = needCount - itemCount; // 추가로 필요한 갯수

        // 뽑기권이 충분하지 않다면
        if (itemCount < needCount)
        {
            string stringKey = Manage.Utility.GetStringFormat(933169, count); // 뽑기권이 {0}개 부족해.

            // The popup stays open behind the message box, and OnMoveShop navigates only when the
            // player confirms with Ok.
            MessageBoxUI.Open(MsgType.OkCancel, stringKey, OnMoveShop);
        }
        else
        // 뽑기권이 충분하다면
        {
            // 해당 진영 뽑기 실행.

            if (null != onClickUse)
            {
                // The callback receives the same count the player saw as needed, so the caller
                // charges that number.
                onClickUse(playerID, needCount, enchant, rank);
            }

            OnClose();
        }
    }

    void OnMoveShop(MsgID msgID)
    {
        if (msgID == MsgID.Ok)
        {
            // 경매
            AppMove.Action(800, 300);
        }
    }
}
