/*
 * Lays out the whole trophy table as pages of 10 cells in a scroll view, with one indicator circle
 * per page and left and right arrows. Init creates pools for pages and circles. Apply then
 * rebuilds both from those pools and starts on page 1. Arrow clicks go through ApplyPage, which
 * clamps the page number, centres the scroll on that page and refreshes the circles and arrows.
 * Item clicks from the pages are passed on by UID.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrophyRoomUI : UIBase
{
    #region Variables
    [SerializeField] private Unit.StringUIs stringUIs;
    [SerializeField] private UILabel label_Collection;
    [SerializeField] private UIScrollView scroll_Page;
    [SerializeField] private UIGrid grid_Page;
    [SerializeField] private List<TrophyRoomPageUI> lstPageUI;
    [SerializeField] private UICenterOnChild uiCenterOn;

    [SerializeField] private UIGrid grid_Circle;
    [SerializeField] private UISprite[] uiCircleSprite;
    [SerializeField] private GameObject prefab_Circle;

    [SerializeField] private UIButtonEx button_Left;
    [SerializeField] private UIButtonEx button_Right;

    public delegate void dgOnClickTrophyItem(int UID);
    public dgOnClickTrophyItem onClickTrophyItem;

    /// <summary>
    /// This is the 1-based page shown, and Apply resets it to 1.
    /// </summary>
    public int currPage = 0;
    /// <summary>
    /// SetCurrPage sets this, and ApplyPage uses it to skip refreshing when the page did not
    /// change.
    /// </summary>
    private int prevPage = 0;
    #endregion

    #region Variables.Property
    public GameObjectPool goCirclePool { get; private set; }
    public GameObjectPool goPagePool { get; private set; }

    /// <summary>
    /// The list is read fresh from TrophyTBL on every access.
    /// </summary>
    private List<TrophyTBLData> lstTrophyTBLData
    {
        get
        {
            return TrophyTBL.GetDataList();
        }
    }

    /// <summary>
    /// It is recomputed from the table size on each read.
    /// </summary>
    public int maxPage
    {
        get
        {
            return GetMaxPage();
        }
    }
    #endregion

    #region Methods.Init
    public override void Init()
    {
        base.Init();

        // Both pools are created here with 5 and 5 as size arguments. Apply uses them, so Init has
        // to run first.
        goPagePool = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ(new UIResc(Module1.ke<string>(1363042623u))), 5, 5);
        goCirclePool = GameObjectPool.MakeComponent(this.gameObject, prefab_Circle, 5, 5);
        SetStaticUI();
    }
    #endregion

    #region Methods.Base
    /// <summary> Shut UI </summary>
    public override bool Shuts()
    {
        return base.Shuts();
    }

    /// <summary>UI가 Destroy될때 호출 됩니다. </summary>
    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region Methods.StaticUI
    private void SetStaticUI()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, 961046);
    }
    #endregion

    #region Methods.Apply
    public void Apply()
    {
        currPage = 1;

        ApplyCollectionLabel();
        ApplyPageUI();

        ApplyCircleUI();
        ApplyCircleState();

        ApplyButtonState();
    }

    private void ApplyCollectionLabel()
    {
        // The collected count is the number of TrophyRoomManager records, and the total is the
        // number of table rows.
        int totalTrophyCount = Singleton<TrophyRoomManager>.Inst.lstTrophyRoomData.Count;

        UIUtil.SetLabel(label_Collection, Manage.Utility.GetStringFormat(961055, totalTrophyCount, this.lstTrophyTBLData.Count));
    }

    private void ApplyPageUI()
    {
        // Pages already under the grid go back to the pool first, and lstPageUI is cleared to
        // match, so calling Apply again does not pile up pages.
        goPagePool.Remove(grid_Page.gameObject);
        {
            lstPageUI.Clear();
            for (int i = 0; i < maxPage;)
            {
                GameObject obj = goPagePool.AddChild(grid_Page.gameObject);
                // When the pool returns null, that page is skipped and lstPageUI ends up shorter
                // than maxPage.
                if (null != obj)
                {
                    TrophyRoomPageUI uiPage = obj.GetComponent<TrophyRoomPageUI>();

                    uiPage.page = i + 1;
                    // Page i+1 starts at table index (i+1)*10-10. For example, the second page
                    // starts at 10.
                    uiPage.firstIndex = GetPageFirstTBLIndex(i + 1);
                    uiPage.onClickTrophyItem = OnClickTrophyItem;
                    uiPage.Apply();

                    lstPageUI.Add(uiPage);
                }

                i++;
            }
        }

        // The scroll reset and grid reposition come after all pages are added, so they use the new
        // layout.
        scroll_Page.ResetPosition();
        grid_Page.repositionNow = true;
    }

    private void ApplyCircleUI()
    {
        goCirclePool.Remove(grid_Circle.gameObject);
        {
            // The array is replaced with one slot per page. A slot stays null if the pool returns
            // no object.
            uiCircleSprite = new UISprite[maxPage];

            for (int i = 0; i < uiCircleSprite.Length;)
            {
                GameObject obj = goCirclePool.AddChild(grid_Circle.gameObject);
                if (null != obj)
                {
                    UISprite sprite = obj.GetComponent<UISprite>();

                    uiCircleSprite[i] = sprite;
                }

                i++;
            }
        }

        grid_Circle.Reposition();
    }

    private void ApplyCircleState()
    {
        // Every circle gets Color_09, then the one at index currPage-1 is changed to Color_20. For
        // example, page 3 highlights index 2.
        for (int i = 0; i < this.uiCircleSprite.Length; ++i)
        {
            this.uiCircleSprite[i].color = CustomColor.Color_09;
            if (this.currPage - 1 == i)
            {
                this.uiCircleSprite[i].color = CustomColor.Color_20;
            }
        }
    }
    #endregion

    #region Methods.Apply.Page
    private void ApplyPage(int page)
    {
        SetCurrPage(page);

        // SetCurrPage has just stored the old page in prevPage, so a move that is rejected or
        // clamped to the same page changes nothing.
        if (currPage == prevPage) return;

        MovePage();
        ApplyCircleState();
        ApplyButtonState();
    }

    private void SetCurrPage(int page)
    {
        this.prevPage = this.currPage;

        // A page of 0 or less keeps the current page, and a page past maxPage is clamped to
        // maxPage. With 3 pages, 4 becomes 3 and 0 leaves it unchanged.
        if (page > 0)
        {
            if (this.maxPage >= page)
            {
                this.currPage = page;
            }
            else
            {
                this.currPage = this.maxPage;
            }
        }
        else
        {
            this.currPage = this.prevPage;
        }
    }

    private void MovePage()
    {
        // It centres on the first page whose number matches. If none matches, the view does not
        // move.
        foreach (TrophyRoomPageUI uiPage in lstPageUI)
        {
            if (uiPage.page == this.currPage)
            {
                uiCenterOn.CenterOn(uiPage.transform);
                return;
            }
        }
    }
    #endregion
    
    #region Methods.Apply.Arrow
    private void ApplyButtonState()
    {
        // Left shows only above page 1. Right shows while the number of built pages is greater
        // than currPage, so with 3 pages, page 2 shows both arrows.
        button_Left.SetActive(this.currPage - 1 > 0 ? true : false);
        button_Right.SetActive(this.lstPageUI.Count > this.currPage ? true : false);
    }
    #endregion

    #region Methods.OnClick.Item
    public void OnClickTrophyItem(int UID)
    {
        if (null != onClickTrophyItem)
        {
            onClickTrophyItem(UID);
        }
    }
    #endregion

    #region Methods.OnClick.Arrow
    public void OnClickLeftArrow()
    {
        ApplyPage(this.currPage - 1);
    }

    public void OnClickRightArrow()
    {
        ApplyPage(this.currPage + 1);
    }
    #endregion

    #region Methods
    private int GetPageFirstTBLIndex(int page)
    {
        // Each page holds 10 cells, so page 1 gives index 0 and page 2 gives index 10.
        return page * 10 - 10;
    }

    private int GetMaxPage()
    {
        int maxCountInPage = 10;
        int totalTrophyCount = this.lstTrophyTBLData.Count;
        // This is the row count divided by 10, rounded up. 25 rows give 3 pages, 20 give 2 and 0
        // give 0.
        if (totalTrophyCount % maxCountInPage == 0)
        {
            return totalTrophyCount / maxCountInPage;
        }
        else
        {
            return totalTrophyCount / maxCountInPage + 1;
        }
    }
    #endregion
}
