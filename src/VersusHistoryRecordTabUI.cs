/*
 * Labels the three record tabs, highlights the active one and forwards tab clicks to a listener.
 * Apply sets the current tab and recolors titles; clicks on the current tab are dropped.
 */
using UnityEngine;

public class VersusHistoryRecordTabUI : UIBase {
    public enum eTabType {
        History,
        Pitcher,
        Batter,
        Max,
    }

    /// <summary>
    /// Indexed by eTabType: 0 History, 1 Pitcher, 2 Batter; Max only sizes the arrays.
    /// </summary>
    [SerializeField] private UIToggle[] uiToggleTab = new UIToggle[(int)eTabType.Max];
    [SerializeField] private UILabel[] uiToggleTitle = new UILabel[(int)eTabType.Max];

    public dgOnIndexEvent onChangeRecordTab;

    private int currentTab;

    public override void Init() {
        base.Init();
        SetTitleTabText();
    }

    public override void Clear() {
        base.Clear();
    }

    public void Apply(eTabType eTab) {
        currentTab = (int)eTab;
        SetTitleColor(eTab);
    }

    private void SetTitleTabText() {
        SetTitleLabel(uiToggleTitle[0], 911300);
        SetTitleLabel(uiToggleTitle[1], 911301);
        SetTitleLabel(uiToggleTitle[2], 911302);
    }

    private void SetTitleLabel(UILabel ui, int stringID) {
        UIUtil.SetLabel(ui, stringID);
    }

    /// <summary>
    /// The selected index gets Color_20, the rest Color_10; a toggle is switched on when its title
    /// reads Color_20, and none is switched off here.
    /// </summary>
    private void SetTitleColor(eTabType eKind) {
        for (int i = 0; i < uiToggleTitle.Length; i++) {
            UIColor colorText = CustomColor.Color_10;
            if ((int)eKind == i) {
                colorText = CustomColor.Color_20;
            }
            uiToggleTitle[i].color = colorText;
            if ((Color)CustomColor.Color_20 == uiToggleTitle[i].color) {
                uiToggleTab[i].value = true;
            }
        }
    }

    public void OnClickTeamRecordTab() {
        OnChangeTab((int)eTabType.History);
    }

    public void OnClickPitcherTab() {
        OnChangeTab((int)eTabType.Pitcher);
    }

    public void OnClickBatterTab() {
        OnChangeTab((int)eTabType.Batter);
    }

    /// <summary>
    /// The sound plays before the checks, so ignored clicks still sound; currentTab changes only
    /// through Apply.
    /// </summary>
    private void OnChangeTab(int tab) {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (enabled == false || onChangeRecordTab == null || currentTab == tab) {
            return;
        }

        onChangeRecordTab(tab);
    }
}
