/*
 * Displays one auction entry for recruiting a player with tickets. It shows a title built from
 * rank or enchant plus the player name, a fixed purchase label, and an event group that is shown
 * only when the event ticket count is below the base count. A click passes the stored player data
 * and a ticket count to the public onClickItem delegate, which the owner must assign; with no
 * delegate set, the click only plays a sound.
 */
using DG.Tweening;
using UnityEngine;

public class AuctionRecruitTicketUI : UIBase
{
    public dgAuctionTicketBoxEvent onClickItem;

    [SerializeField]
    private UILabel label_Title;

    [SerializeField]
    private UILabel label_Count;

    [SerializeField]
    private GameObject eventGroup;

    [SerializeField]
    private UILabel label_OriginCount;

    private int playerID;
    private long price;
    private byte enchant;
    private byte rank;
    private int ticketCount;
    private int ticketEventCount;
    private bool isEvent;

    public override void Init()
    {
        base.Init();
    }

    public void Apply(Auction.RecruitTicketInfo info)
    {
        // A null info leaves every field and the view unchanged.
        if(null != info)
        {
            playerID = info.playerID;

            enchant = info.enchant;

            rank = info.rank;

            ticketCount = info.count;

            ticketEventCount = info.eventCount;

            isEvent = info.isEvent;

            price = info.price;

            // 타이틀
            SetTitle();
            UIUtil.SetLabel(label_Count, 933175);   // 즉시구입

            if (info.isEvent && info.eventCount < info.count)
            {
                SetEventUI(info);
            }
            else
            {
                SetUI(info);
            }
        }
    }

    void SetTitle()
    {
        string stringKey = string.Empty;
        string playerName = Manage.Utility.GetPlayerNameText(playerID);

        // A positive rank is shown instead of enchant; the enchant format is used only when rank
        // is 0.
        if (0 < rank)
        {
            stringKey = Manage.Utility.GetStringFormat(933174, rank, playerName);
        }
        else
        {
            stringKey = Manage.Utility.GetStringFormat(933164, enchant, playerName);
        }

        UIUtil.SetLabel(label_Title, stringKey);

    }

    void SetEventUI(Auction.RecruitTicketInfo info)
    {
        UIUtil.SetActive(eventGroup, true);
    }

    void SetUI(Auction.RecruitTicketInfo info)
    {
        UIUtil.SetActive(eventGroup, false);
    }

    public void OnClickItem()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if(null != onClickItem)
        {
            onClickItem(playerID, isEvent ? ticketEventCount : ticketCount, enchant, rank);
        }
    }
}
