/*
 * Provides a two-toggle tab bar for enchant and combine. A click plays a sound and then, only if
 * the component is enabled and the tab differs from currentTab, reports the tab through
 * onChangeTab and records it. Apply sets currentTab and switches on the matching toggle.
 */
using UnityEngine;

public class EquipUpgradeTabUI : UIBase
{
    public dgOnIndexEvent onChangeTab;

    [SerializeField]
    private UIToggleEx[] uiToggleTab = new UIToggleEx[2];
    [SerializeField]
    private UILabel[] uiToggleTitle = new UILabel[2];

    /// <summary>
    /// Starts at EnchantUI (1) until Apply sets the real tab.
    /// </summary>
    private int currentTab = (int)EquipUpgradeSceneUI.UpgradeUI.EnchantUI;

    public override void Init()
    {
        base.Init();

        SetTitleTabText();
    }
    public override void Clear()
    {
        base.Clear();
    }
    public void Apply(EquipUpgradeSceneUI.UpgradeUI eKind)
    {
        currentTab = (int)eKind;

        // The toggle index is the kind minus one: EnchantUI 1 maps to toggle 0 and CombineUI 2
        // maps to toggle 1. A toggle that is already on is left alone.
        if (null != uiToggleTab && false == uiToggleTab[(int)eKind - 1].value)
            uiToggleTab[(int)eKind - 1].value = true;
    }

    /// <summary>
    /// 특성(강화탭) / 특성(중첩탭) 텍스트를 설정합니다.
    /// </summary>
    private void SetTitleTabText()
    {
        SetTitleLabel(uiToggleTitle[0], 929147);
        SetTitleLabel(uiToggleTitle[1], 929148);
    }

    /// <summary>
    /// 텍스트 라벨을 설정합니다.
    /// </summary>
    /// <param name="ui">설정할 라벨</param>
    /// <param name="stringID">스트링 id</param>
    private void SetTitleLabel(UILabel ui, int stringID)
    {
        UIUtil.SetLabel(ui, stringID);
    }

    // CallBack UI Event
    //
    public void OnClickEnchantTab()
    {
        OnChangeTab((int)EquipUpgradeSceneUI.UpgradeUI.EnchantUI);
    }
    public void OnClickCombineTab()
    {
        OnChangeTab((int)EquipUpgradeSceneUI.UpgradeUI.CombineUI);
    }
    private void OnChangeTab(int tab)
    {
        // The sound plays even when the click is ignored below.
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0.0f, 0.0f);

        if (false == enabled)
            return;

        if(currentTab == tab)
            return;

        if (null != onChangeTab)
            onChangeTab(tab);

        // The tab is recorded after the callback. The scene UI's handler calls Apply with the same
        // tab, which sets the same value.
        currentTab = tab;
    }
}
