/*
 * Shows the season award box, where a set of toggles selects one of five award views. Four of
 * those views reuse one player award page with a different award type, and the fifth switches to
 * the golden glove panel. Open activates the UI and then calls Apply, which reads the toggles to
 * restore the selected view. Click handlers play a select sound and call Set directly.
 */
using DG.Tweening;
using Season;
using Unit;
using UnityEngine;
using Manage;
public class SeasonAwardBoxUI : UIBase
{
    /// <summary>
    /// The values double as toggle indices: Apply casts the position of the first checked toggle to
    /// this enum, so the toggle order must follow 0 MVP through 4 Golden.
    /// </summary>
    enum Type { MVP = 0, Best_Pitcher = 1, Best_Batter = 2, Best_CP = 3, Golden = 4 }
    [SerializeField] Unit.StringUIs stringUIs;
    [SerializeField] SeasonResultPlayerAwardPageUI AwardPage;
    [SerializeField] SeasonGoldenGloveUI GoldenGlove;
    [SerializeField] UIToggle[] toggle;
    public static SeasonAwardBoxUI Open()
    {
        // ActiveUI can return null, in which case nothing is applied and null is passed back to
        // the caller.
        var _ui = MainUI.ActiveUI<SeasonAwardBoxUI>(UI.SeasonAwardBoxUI, new UIResc(AppResc.uiSeasonAwardBoxUI), true, false);
        if (_ui != null)
        {
            _ui.Apply();
        }
        return _ui;
    }
    private void Awake()
    {
        // Fills label slots 0 to 4 from the string table by ID, once when the component awakes.
        StringUIs.SetLabel(stringUIs, 0, Manage.Utility.GetString(911111));
        StringUIs.SetLabel(stringUIs, 1, Manage.Utility.GetString(911133));
        StringUIs.SetLabel(stringUIs, 2, Manage.Utility.GetString(911134));
        StringUIs.SetLabel(stringUIs, 3, Manage.Utility.GetString(911213));
        StringUIs.SetLabel(stringUIs, 4, Manage.Utility.GetString(911109));
    }
    public override void Init()
    {
        base.Init();
        if (AwardPage != null)
            AwardPage.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }
    public override bool Shuts()
    {
        // Handles the close request itself through OnClose and reports it as handled by returning
        // true.
        AppSound.PlayUISound(UIEffectSound.Cancel);
        OnClose();
        return true;
    }
    private void Set(Type type)
    {
        // Both panels are hidden first so that only the chosen one is visible after the switch; a
        // value outside the enum leaves both hidden.
        GoldenGlove.gameObject.SetActive(false);
        AwardPage.gameObject.SetActive(false);
        switch (type)
        {
            case Type.MVP:
                AwardPage.gameObject.SetActive(true);
                AwardPage.ApplyResult(PlayerAwardType.Season_MVP);
                break;
            case Type.Best_Pitcher:
                AwardPage.gameObject.SetActive(true);
                AwardPage.ApplyResult(PlayerAwardType.Best_Pitcher);
                break;
            case Type.Best_Batter:
                AwardPage.gameObject.SetActive(true);
                AwardPage.ApplyResult(PlayerAwardType.Best_Batter);
                break;
            case Type.Best_CP:
                AwardPage.gameObject.SetActive(true);
                AwardPage.ApplyResult(PlayerAwardType.Best_CP);
                break;
            case Type.Golden:
                GoldenGlove.gameObject.SetActive(true);
                GoldenGlove.Apply();
                break;
            default:
                break;
        }
    }
    public void Apply()
    {
        // Only the first checked toggle counts; if none is checked, the panels are left as they
        // were.
        for (int i = 0; i < toggle.Length; i++)
            if (toggle[i].value)
            {
                Set((Type)i);
                return;
            }
    }
    public void OnClickMVP()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        Set(Type.MVP);
    }
    public void OnClickBestPitcher()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        Set(Type.Best_Pitcher);
    }
    public void OnClickBestBatter()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        Set(Type.Best_Batter);
    }
    public void OnClickBestCP()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        Set(Type.Best_CP);
    }
    public void OnGolden()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        Set(Type.Golden);
    }
    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        SetActive(false);
    }
}
