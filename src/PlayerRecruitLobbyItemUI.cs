/*
 * Drives one lobby entry card that shows either the auction, scout or player-piece summary, as
 * chosen by Apply. Apply stores the button type, then fills the title, up to four description
 * label pairs, and the event and lock groups from the matching manager's lobby data. For the scout
 * card, Update recomputes each scouter's remaining time every frame. When one reaches zero, the
 * card asks the scout manager to drop it and rebuilds itself. The button handlers play a sound and
 * pass their own type to onClickScene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerRecruitLobbyItemUI : UIBase
{
    [SerializeField] private UILabel label_Title;
    [SerializeField] private UISprite sprite_Background;
    [SerializeField] private UILabel[] label_DescTitle;
    [SerializeField] private UILabel[] label_Desc;
    [SerializeField] private UILabel label_ScoutDesc;
    [SerializeField] private GameObject go_LockGroup;
    [SerializeField] private GameObject go_EventGroup;
    [SerializeField] private NoticeMarkUI ui_NoticeMark;

    public PlayerRecruitLobbySceneUI.dgOnClickScene onClickScene { get; set; }

    /// <summary>
    /// Starts at Max so Update shows no countdown until Apply sets the scout type.
    /// </summary>
    private PlayerRecruitLobbySceneUI.ButtonType btnType = PlayerRecruitLobbySceneUI.ButtonType.Max;

    private AuctionManager auctionMgr
    {
        get { return Singleton<AuctionManager>.Inst; }
    }

    private ScoutManager scoutMgr
    {
        get { return Singleton<ScoutManager>.Inst; }
    }

    private PlayerPieceManager PlayerPieceMgr
    {
        get { return Singleton<PlayerPieceManager>.Inst; }
    }

    /// <summary>
    /// Hides every description pair and the lock group; only SetPlayerPiece turns the lock back on.
    /// </summary>
    public override void Init()
    {
        ResetDescInfo();
        SetLock(false);
    }

    public void Update()
    {
        UpdateScouterTime();
    }

    /// <summary>
    /// Types other than the three handled ones are stored but change nothing on screen.
    /// </summary>
    public void Apply(PlayerRecruitLobbySceneUI.ButtonType type)
    {
        btnType = type;

        if (type == PlayerRecruitLobbySceneUI.ButtonType.Auction)
        {
            SetAuction();
        }
        else if (type == PlayerRecruitLobbySceneUI.ButtonType.Scout)
        {
            SetScout();
        }
        else if (type == PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece)
        {
            SetPlayerPiece();
        }
    }

    private void SetAuction()
    {
        SetTitle(901024); // 경매
        Auction.LobbyInfo info = auctionMgr.lobbyInfo;
        // Slot 0 shows the current count against the maximum, e.g. btSell 3 and btSellMax 5 give
        // "3 / 5".
        SetDescInfo(0, 901027, string.Format("{0} / {1}", info.btSell, info.btSellMax));
        SetDescInfo(1, 901028, info.usSold.ToString());

        // The event group shows if any of the three event fields is above zero.
        SetEvnetInfo((info.btEventPer > 0 || info.btEventSell > 0 || info.btEventTicketPer > 0) ? true : false);
    }

    private void SetScout()
    {
        SetTitle(901025); // 스카웃
        // Clears all slots first, so scouters removed since the last build leave no stale rows.
        ResetDescInfo();

        int index = 0;

        // Sorting here fixes the order that UpdateScouterTime relies on to match each scouter with
        // its slot index.
        scoutMgr.lstLobbyScouter.Sort(scoutMgr.CompareByScoutKind);

        foreach (var iter in scoutMgr.lstLobbyScouter)
        {
            if (iter == null)
                continue;

            int stringID = 0;

            switch (iter.btScoutKind)
            {
                case 1: stringID = 901033; break;
                case 2: stringID = 901032; break;
                case 3: stringID = 901031; break;
                case 4: stringID = 901030; break;
            }

            // Kind 1 reads entry 0 of the enter-time array. Remaining time is the expiry seconds
            // less the seconds elapsed since that time, e.g. 600 minus 130 gives 470.
            var prevTimeSpan = DateTime.Now - scoutMgr.m_EnterLobbySceneTime[iter.btScoutKind - 1];
            int remainSecond = iter.nExpireSecond - (int)prevTimeSpan.TotalSeconds;

            // The description text is left empty because SetScouterTimeInfo writes the countdown
            // into the same label right after.
            SetDescInfo(index, stringID, string.Empty);

            SetScouterTimeInfo(index, remainSecond);
            index++;
        }

        // With no scouters, the separate scout message label is shown instead of any rows.
        if (scoutMgr.lstLobbyScouter.Count == 0)
        {
            UIUtil.SetActive(label_ScoutDesc);
            UIUtil.SetLabel(label_ScoutDesc, 901037, null);
        }

        // Any one of the three scout event checks is enough to show the event group.
        bool isActive = false;

        if (scoutMgr.IsActiveScoutOptionEvent())
        {
            isActive = true;
        }
        else if (scoutMgr.IsActiveScoutDispatchSaleByAllKind())
        {
            isActive = true;
        }
        else if (scoutMgr.IsActiveFreeEventByAllKind())
        {
            isActive = true;
        }

        SetEvnetInfo(isActive);
    }

    private void SetPlayerPiece()
    {
        SetTitle(901026); // 플레이어피스뽑기
        SetDescInfo(0, 901034, PlayerPieceMgr.pieceLobbyInfo.exchangeCount.ToString());
        SetEvnetInfo((PlayerPieceMgr.pieceLobbyInfo.isEvent != 0) ? true : false);
        SetLock(true);
    }

    private void SetTitle(int stringID)
    {
        UIUtil.SetLabel(label_Title, stringID);
    }

    private void SetDescInfo(int index, int descTitleID, string desc)
    {
        UIUtil.SetActive(label_DescTitle[index]);
        UIUtil.SetLabel(label_DescTitle[index], descTitleID);
        UIUtil.SetActive(label_Desc[index]);
        UIUtil.SetLabel(label_Desc[index], desc);
    }

    private void ResetDescInfo()
    {
        for (int i = 0; i < 4; ++i)
        {
            UIUtil.SetActive(label_DescTitle[i], false);
            UIUtil.SetActive(label_Desc[i], false);
        }

        UIUtil.SetActive(label_ScoutDesc, false);
    }

    private void SetEvnetInfo(bool isActive)
    {
        UIUtil.SetActive(go_EventGroup, isActive);
    }

    private void SetLock(bool isActive)
    {
        UIUtil.SetActive(go_LockGroup, isActive);
    }

    private void UpdateScouterTime()
    {
        // Only the scout card has a countdown, so every other type returns here each frame.
        if (btnType != PlayerRecruitLobbySceneUI.ButtonType.Scout)
            return;

        int index = 0;

        // Walks the list in the order SetScout sorted it and skips nulls the same way, so index
        // points at the same row SetScout filled.
        foreach (var iter in scoutMgr.lstLobbyScouter)
        {
            if (iter == null)
                continue;

            var prevTimeSpan = DateTime.Now - scoutMgr.m_EnterLobbySceneTime[iter.btScoutKind - 1];
            int remainSecond = iter.nExpireSecond - (int)prevTimeSpan.TotalSeconds;

            SetScouterTimeInfo(index, remainSecond);

            index++;
        }

        // 만료된 스카우터는 정보에서 제거
        RefreshScouterList();
    }

    private void SetScouterTimeInfo(int index, int timer)
    {
        // Negative remaining time is clamped, so an expired scouter shows zero rather than a
        // negative countdown.
        if (timer <= 0)
            timer = 0;

        // Minutes and seconds are passed as two-digit strings, e.g. 470 gives "07" and "50", and 5
        // gives "00" and "05".
        UIUtil.SetLabel(label_Desc[index], Manage.Utility.GetStringFormat(901036, (timer / 60).ToString("00"), (timer % 60).ToString("00")));
    }

    private void RefreshScouterList()
    {
        // Expired kinds are gathered first and removed after the loop, so nothing is removed while
        // the list is being enumerated.
        List<byte> prevExpireList = new List<byte>();

        foreach (var iter in scoutMgr.lstLobbyScouter)
        {
            if (iter == null)
                continue;

            var prevTimeSpan = DateTime.Now - scoutMgr.m_EnterLobbySceneTime[iter.btScoutKind - 1];

            int remainSecond = iter.nExpireSecond - (int)prevTimeSpan.TotalSeconds;

            if (remainSecond <= 0)
                prevExpireList.Add(iter.btScoutKind);
        }

        for (int i = 0; i < prevExpireList.Count; i++)
        {
            scoutMgr.RemoveLobbyScouterInfo(prevExpireList[i]);
        }

        // Rebuilds the card only when something was removed; the rebuild re-sorts the list and
        // refills the slots.
        if (prevExpireList.Count > 0)
            SetScout();
    }

    /// <summary>
    /// Each click handler plays the same sound before forwarding, and nothing is forwarded when no
    /// callback is set.
    /// </summary>
    public void OnAuction()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickScene != null)
            onClickScene(PlayerRecruitLobbySceneUI.ButtonType.Auction);
    }

    public void OnScout()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickScene != null)
            onClickScene(PlayerRecruitLobbySceneUI.ButtonType.Scout);
    }

    public void OnPlayerPiece()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onClickScene != null)
            onClickScene(PlayerRecruitLobbySceneUI.ButtonType.PlayerPiece);
    }
}
