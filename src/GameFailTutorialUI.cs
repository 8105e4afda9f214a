/*
 * Shows a paged pitching guide after a failed pitch release in a local manual game. Init builds
 * one page-indicator sprite per guide page from a pool and reads the season's display limit.
 * OnEnter at ThrowWait arms isShow when the persisted failure count is below that limit and the
 * release was a Fail. At PitchAndSteal, visibility is decided first and then the count is
 * incremented. SetPage redraws only when curPage differs from prePage, so setting prePage to 0
 * forces the next redraw.
 */
using Manage;
using Unit;
using UnityEngine;
using Match;

public class GameFailTutorialUI : UIBase, IGameStateUI
{
    [SerializeField]
    private UIScrollView uiScrollView;
    [SerializeField]
    private UIGrid uiGrid;

    [SerializeField]
    private UIButtonEx button_Ok;
    [SerializeField]
    private UIButton button_Left;
    [SerializeField]
    private UIButton button_Right;

    [SerializeField]
    private UILabel label_CurPage;
    [SerializeField]
    private UILabel label_MaxPage;
    [SerializeField]
    private UILabel label_Text;
    [SerializeField]
    private UILabel Label_NextActiveDesc;
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_Notice;

    [SerializeField]
    private UISprite[] sprite_Page;
    [SerializeField]
    private UISprite sprite_Disable;
    [SerializeField]
    private UISprite[] sprite_Pitch;
    [SerializeField]
    private GameObject[] eff_Pitching;

    private GameObjectPool goPool = null;

    private bool isShow { get; set; }
    private bool isInit { get; set; }

    private int curPage { get; set; }
    private int prePage { get; set; }
    private int maxPage { get; set; }

    /// <summary>
    /// Stored in PlayerPrefs with a default of 1, so the guide is enabled until the player turns it
    /// off; the value persists across sessions.
    /// </summary>
    private int pitchingGuideNo { get { return PlayerPrefs.GetInt(TutorialData.KEY_PITCHINGGUIDE, 1); } set { PlayerPrefs.SetInt(TutorialData.KEY_PITCHINGGUIDE, value); } }
    /// <summary>
    /// Any stored value above zero counts as enabled, and the setter writes back only 1 or 0.
    /// </summary>
    public bool isPitchingGuide { get { return pitchingGuideNo > 0; } private set { pitchingGuideNo = value ? 1 : 0; } }

    private bool isDisplay = false;
    private int displayCount = 0;

    #region private

    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private DataManager dataMgr { get { return Match.Instance.dataMgr; } }

    #endregion private

    public override void Init()
    {
        // Guards against building the page sprites and pool twice.
        if (isInit)
            return;

        base.Init();

        SetStaticUI();

        curPage = 1;
        prePage = 0;

        maxPage = TutorialPitchingGuideTBL.GetMaxCount();
        // Replaces any serialized array so it has exactly one slot per guide page, which InitPool
        // and SetPage index by page number minus one.
        sprite_Page = new UISprite[maxPage];
        if (goPool == null)
            goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(UIBase.RESOURCES_COMMON_PATH + "UIObject/PageCircle")), maxPage, 1);
        InitPool();

        SeasonModeInfo seasonInfo = dataMgr.GetGameModeInfo<SeasonModeInfo>();
        // Outside season mode isDisplay stays false, so OnEnter never arms the guide.
        if (seasonInfo != null)
        {
            SeasonPitchingGuideData seasonData = SeasonPitchingGuideTBL.GetData(seasonInfo.seasonLevel);
            isDisplay = seasonData.isDisplay;
            displayCount = seasonData.displayCount;
        }

        isInit = true;
    }

    /// <summary>
    /// Setting prePage to 0 makes the next SetPage call redraw page 1, even if it was already
    /// showing.
    /// </summary>
    public void Refresh()
    {
        curPage = 1;
        prePage = 0;
    }

    /// <summary>
    ///  静的なUIの文言の設定
    /// </summary>
    private void SetStaticUI()
    {
        UIUtil.SetLabel(label_Title,
            910346,
            null);
        UIUtil.SetLabel(label_Notice,
            910347,
            null);
        UIUtil.SetLabel(Label_NextActiveDesc,
            910365,
            null);
        if (button_Ok != null)
            UIUtil.SetLabel(button_Ok, LocalizeTextTBL.TutorialPageButton_Ok, 911154, null);
    }
    #region PageSprite

    /// <summary>
    /// PageSpriteの初期化
    /// </summary>
    private void InitPool()
    {
        // Removes previously added indicators before adding new ones, so repeated calls do not
        // stack duplicates in the grid.
        ClearPool();
        if (goPool != null)
        {
            for (int i = 0; i < maxPage; i++)
            {
                GameObject go = goPool.AddChild(uiGrid.gameObject);
                UISprite sprite = null;
                if (go != null)
                    sprite = go.GetComponent<UISprite>();
                if (sprite != null)
                    sprite_Page[i] = sprite;
            }
            uiGrid.Reposition();
        }
    }

    /// <summary>
    /// PageSpriteを削除
    /// </summary>
    private void ClearPool()
    {
        if (goPool.Remove(uiGrid.gameObject))
            uiGrid.repositionNow = true;

        for (int i = 0; i < maxPage; i++)
            sprite_Page[i] = null;
    }

    #endregion PageSprite

    public void Apply()
    {
        // The first call only initialises, and later calls redraw the current page.
        if (!isInit)
            Init();
        else
            SetPage();

        // Keeps the toggle sprite's colour in step with the persisted enabled flag.
        UIUtil.SetColor(sprite_Disable, isPitchingGuide ? CustomColor.Color_09 : CustomColor.Color_20);
    }

    #region UIMethod

    public void OnClickLeft()
    {
        // Stops at page 1, and SetPage then does nothing because the page is unchanged.
        if (1 < curPage)
            curPage--;
        else
            ;

        SetPage();
    }

    public void OnClickRight()
    {
        // Stops at maxPage. For example, with 3 pages on page 3, curPage stays 3 and no redraw
        // happens.
        if (maxPage > curPage)
            curPage++;
        else
            ;

        SetPage();
    }

    public void OnClickOk()
    {
        Refresh();
        if (isActive)
            SetActive(false);
        else
            ;
    }

    public void OnClickDisable()
    {
        // Flips the persisted flag immediately, which affects the next PitchAndSteal visibility
        // check.
        isPitchingGuide = !isPitchingGuide;

        UIUtil.SetColor(sprite_Disable, isPitchingGuide ? CustomColor.Color_09 : CustomColor.Color_20);
    }

    #endregion UIMethod

    /// <summary>
    /// ページの表示を変更する
    /// </summary>
    private void SetPage()
    {
        if (curPage != prePage)
        {
            TutorialPitchingGuideData data = TutorialPitchingGuideTBL.GetData(curPage);

            if (data != null)
            {
                UIUtil.SetLabel(label_Text, data.stringID);
                BoxCollider col = label_Text.GetComponent<BoxCollider>();
                // The collider is resized after the text is set, so the touch area matches the new
                // label size.
                col.size = label_Text.localSize;
                UIUtil.SetLabel(label_CurPage, curPage.ToString());
                UIUtil.SetLabel(label_MaxPage, maxPage.ToString());

                for (int i = 0; i < maxPage; i++)
                {
                    if (sprite_Page[i] != null)
                        sprite_Page[i].alpha = (curPage - 1 == i) ? 1f : 0.5f;
                    else
                        ;
                }

                ActivePitchSprite(data.tutorialType);

                ActiveEffect(data.tutorialType);
                // prePage is updated only when the page data exists, so a missing page is retried
                // on the next call.
                prePage = curPage;
            }
            else
                ;
            // Runs whenever the page changes, even without data, so the scroll view starts at the
            // top of the new text.
            uiScrollView.ResetPosition();
        }
        else
            ;
    }

    /// <summary>
    /// 投球エフェクトの表示を切替
    /// </summary>
    /// <param name="type">チュートリアルの種類</param>
    private void ActiveEffect(TutorialType type)
    {
        int i = 0;
        bool showInfo = false;
        // Enables only the element whose index equals the enum value of type, so the array order
        // must follow TutorialType.
        for (; i < eff_Pitching.Length; i++)
        {
            showInfo = false;
            if (i == (int)type)
                showInfo = true;
            else
                ;

            UIUtil.SetActive(eff_Pitching[i], showInfo);
        }
    }

    /// <summary>
    /// 投球スプライトの表示を切替
    /// </summary>
    /// <param name="type">チュートリアルの種類</param>
    private void ActivePitchSprite(TutorialType type)
    {
        int i = 0;
        bool showInfo = false;
        for (; i < sprite_Pitch.Length; i++)
        {
            showInfo = false;
            if (i == (int)type)
                showInfo = true;
            else
                ;

            UIUtil.SetActive(sprite_Pitch[i], showInfo);
        }
    }

    #region IGameStateUI

    public void OnEnter(StateType state)
    {
        SetActive(state);

        switch (state)
        {
            // SetActive has already run with isShow still set, so the guide shows before the
            // counter is bumped and isShow is cleared.
            case StateType.PitchAndSteal:
                if (isShow)
                {
                    GameSetting.UpdateSetting(SettingType.FailTutorialCount, GameSetting.failTutorialCount + 1);
                    this.isShow = false;
                }
                break;

            case StateType.ThrowWait:
                this.isShow = false;
                // The guide is armed only while fewer failures have been counted than the season
                // allows, in a local manual game.
                if ((displayCount > GameSetting.failTutorialCount)
                    && isDisplay
                    && gameMgr.isLocalGame
                    && gameMgr.isManualGame)
                {
                    this.isShow = gameMgr.gameInfo.pitchRelease == PitchRelease.Fail;
                    if (isShow)
                        this.Apply();
                }
                break;
        }
    }

    public void OnUpdate(StateType state)
    {}

    public void OnExit(StateType state)
    {}

    public void SetActive(StateType state)
    {
        bool value = false;

        switch (state)
        {
            case StateType.PitchAndSteal:
                // When the player has disabled the guide, it stays hidden even if isShow is armed.
                if (isPitchingGuide)
                    value = isShow;
                else
                    value = false;
                break;
        }

        this.SetActive(value);

        if (value)
            this.Apply();
        else
            prePage = 0;
    }

    #endregion IGameStateUI
}
