/*
 * Shows a weekly home-run ranking reward dialog with the player's rank, score and up to four
 * reward item icons, using the weekly reward info read from HomerunManager. OpenDialog activates
 * the box through MainUI and then calls Apply only if a box came back. Apply fetches the reward
 * info and, when it exists, fills the title, the result labels and the item slots in that order.
 * The title and the static labels depend on Init having found the SmallBoxBaseFrameUI on the same
 * object. Clear drops the info and empties the scroll view. Closing through the button or Shuts
 * plays a cancel sound and hides the box.
 */
using UnityEngine;

public class HomerunWeeklyRewardBoxUI : UIBase
{
    #region private fields
    [SerializeField]
    private Unit.StringUIs stringUIs;

    [SerializeField]
    private Unit.ScrollViewUI uiScrollView;

    [SerializeField]
    private Unit.ItemUnitUI[] uiItemSlot = new Unit.ItemUnitUI[4];

    [SerializeField]
    private UILabel label_Rank;

    [SerializeField]
    private UILabel label_Record;

    /// <summary>
    /// Set by Apply from the manager and nulled by Clear; it stays null when the manager has no
    /// data.
    /// </summary>
    private Homerun.WeeklyRewardInfo rewardInfo;

    private SmallBoxBaseFrameUI uiBoxFrame;
    #endregion
    #region private properties
    private HomerunManager homerunMgr
    {
        get { return Singleton<HomerunManager>.Inst; }
    }
    #endregion
    #region public override methods
    public override void Init()
    {
        base.Init();
        // The frame supplies the title label, so the static labels and the title are set only when
        // the frame is present.
        uiBoxFrame = gameObject.GetComponent<SmallBoxBaseFrameUI>();
        if (uiBoxFrame != null)
        {
            SetDefaultUI();
        }
        // The pool is created once here, and Clear empties it with RemoveAll.
        uiScrollView.MakeGameObjectPool(10, 5);

        // All slots start hidden, and SetRewardItemInfo shows only those that receive a reward.
        for (int i1 = 0; i1 < uiItemSlot.Length; i1++)
        {
            uiItemSlot[i1].SetActive(false);
        }
    }
    public override void Clear()
    {
        if (rewardInfo != null)
        {
            rewardInfo = null;
        }
        uiScrollView.RemoveAll();
        base.Clear();
    }
    /// <summary>
    /// Back handling closes the dialog and returns true.
    /// </summary>
    public override bool Shuts()
    {
        OnClick_Close();
        return true;
    }
    #endregion
    #region public methods
    public void Apply()
    {
        if (rewardInfo != null)
        {
            rewardInfo = null;
        }
        // Fetched again on every Apply, so a reopened box shows the manager's current data.
        rewardInfo = homerunMgr.GetWeeklyRewardInfo();
        if (rewardInfo != null)
        {
            SetTitle();
            SetResultInfo();
            SetRewardItemInfo();
        }
        else
        {
            // In this case the labels and slots keep whatever they showed before.
            Debug.LogError("보상정보가 널임. 온라인 로직 체크 필요.");
        }
    }
    #endregion
    #region private methods
    private void SetDefaultUI()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 914034); // 주간 명예의 전당 보상
        Unit.StringUIs.SetLabel(stringUIs, 1, 914035); // 달성 순위
        Unit.StringUIs.SetLabel(stringUIs, 2, 914036); // 점수
        Unit.StringUIs.SetLabel(stringUIs, 3, 914040); // 보상 아이템
        Unit.StringUIs.SetLabel(stringUIs, 4, 900951); // 닫기
    }
    private void SetTitle()
    {
        // xx주차 보상
        if (uiBoxFrame != null)
        {
            // The week index is inserted into format string 914033; for example, weeklyIndex 3
            // fills that string's placeholder with 3.
            UIUtil.SetLabel(uiBoxFrame.Title, Manage.Utility.GetStringFormat(914033, rewardInfo.weeklyIndex));
        }
    }
    private void SetResultInfo()
    {
        int record = 0;
        int rank = rewardInfo.resultRecordInfo.rank;
        if (rank == 0) // 0 순위는 없는 순위이다.
        {
            // A rank of 0 shows fixed text instead of a number.
            UIUtil.SetLabel(label_Rank, Module1.kf<string>(1790575046u), null);
        }
        else
        {
            UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(900414, rank));
        }
        record = rewardInfo.resultRecordInfo.value;
        // A score of 0 likewise shows fixed text instead of a formatted value.
        if (record == 0)
        {
            UIUtil.SetLabel(label_Record, Module1.ki<string>(2730509981u), null);
        }
        else
        {
            // Nonzero scores use money-style number formatting.
            UIUtil.SetLabel(label_Record, Manage.Utility.GetMoneyText(record));
        }
    }
    private void SetRewardItemInfo()
    {
        int itemID = 0;
        long itemCount = 0;
        // Reward i fills slot i and makes it visible; slots beyond the reward count keep the
        // hidden state from Init.
        for (int i1 = 0; i1 < rewardInfo.rewardItemInfo.GetRewardItemCount(); i1++)
        {
            itemID = rewardInfo.rewardItemInfo.lstRewardItem[i1].itemID;
            itemCount = rewardInfo.rewardItemInfo.lstRewardItem[i1].itemCount;
            SetItemIcon(uiItemSlot[i1], itemID, itemCount);
            uiItemSlot[i1].SetActive(true);
        }
        uiScrollView.ResetPosition();
        // Scrolling is enabled only when the grid has more than four children; with four or fewer
        // rewards, scrolling stays off.
        uiScrollView.scrollView.enabled = uiScrollView.grid.transform.childCount > 4;
    }
    private void SetItemIcon(Unit.ItemUnitUI itemIcon, int itemID, long itemCount)
    {
        // Sets the display options and the 128 icon prefab before Apply renders the item with its
        // ID and count.
        itemIcon.SetViewer(new Unit.ItemUnitUI.Viewer(true, true, 0));
        itemIcon.SetItemIconPrefab(new UIResc(AppResc.uiItemIcon128));
        itemIcon.Apply(new ItemUnit(itemID, itemCount));
    }
    #endregion
    //////////////////////////////////////////////////////////////////
    // onClicks
    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        // This only hides the box; the reward info is released in Clear.
        SetActive(false);
    }
    //////////////////////////////////////////////////////////////////
    // static methods
    public static HomerunWeeklyRewardBoxUI OpenDialog()
    {
        // ActiveUI can return null, so Apply runs only when the box opened.
        HomerunWeeklyRewardBoxUI weeklyRewardBoxUI = MainUI.ActiveUI<HomerunWeeklyRewardBoxUI>(UI.HomerunWeeklyRewardBox, new UIResc(Module1.kg<string>(3144120983u)), true);
        if (weeklyRewardBoxUI != null)
        {
            weeklyRewardBoxUI.Apply();
        }
        return weeklyRewardBoxUI;
    }
}
