/*
 * Holds the tab bar, the enchant panel and the combine panel in slots indexed by UpgradeUI. It
 * relays each panel's requests to the public callbacks that the scene assigns. Init creates the
 * combine panel first and shows it, marks the combine tab, and creates the enchant panel hidden.
 * OnChangeTab swaps which panel is visible and refreshes the one that is shown.
 */
using TranscendItemInfo = Net.GProtocol.TranscendItemInfo;
using System.Collections.Generic;
using UnityEngine;


public class EquipUpgradeSceneUI : UIManager
{
    public enum UpgradeUI
    {
        TabUI,
        EnchantUI,
        CombineUI,
        Max,
    }

    private EquipUpgradeTabUI uiTab;
    private EquipEnchantUI uiEquipEnchant;
    private EquipCombineUI uiEquipCombine;

    public System.Action<List<int>> onClickCombine;
    public System.Action<int, List<int>> onClickEnchant;
    public System.Action<int, List<TranscendItemInfo>> onEquipTranscend;

    //////////////////////////////////////////////
    // Default
    //
    public override void Init()
    {
        // Allocates three slots, so every UpgradeUI value below Max can be used as a slot index.
        NewBases((int)UpgradeUI.Max);

        // Equip Combine
        uiEquipCombine = Active<EquipCombineUI>((int)UpgradeUI.CombineUI, new UIResc($"UI/EquipManage/{EquipCombineUI.AssetName}"), null, true);
        // The combine panel shows first; the tab switches to the enchant panel.
        if (null != uiEquipCombine)
        {
            uiEquipCombine.Apply();
            uiEquipCombine.onClickCombine = OnClickCombine;
            uiEquipCombine.SetActive(true);
        }
        // Tab
        uiTab = Active<EquipUpgradeTabUI>((int)UpgradeUI.TabUI, new UIResc("UI/EquipManage/EquipUpgradeTabUI"), null, true);
        if (null != uiTab)
        {
            uiTab.onChangeTab = OnChangeTab;
            // CombineUI is 2, so the tab bar turns on its second toggle to match the combine
            // panel, which is visible at start.
            uiTab.Apply(UpgradeUI.CombineUI);
        }
        // Equip Enchant
        uiEquipEnchant = Active<EquipEnchantUI>((int)UpgradeUI.EnchantUI, new UIResc("UI/EquipManage/EquipEnchantUI"), null, true);
        if (null != uiEquipEnchant)
        {
            uiEquipEnchant.onEquipEnchant = OnEquipEnchant;
            uiEquipEnchant.onEquipTransend = OnEquipTranscend;
            // The enchant panel starts hidden and is shown only through a tab change to value 1.
            uiEquipEnchant.SetActive(false);
        }

        // The base initialisation runs only after all three panels are registered.
        base.Init();
    }
    public override void Clear()
    {
        base.Clear();
    }
    public void Apply()
    {
        // Combine
        if (null != uiEquipCombine)
            uiEquipCombine.Apply();
        // Enchant
        if (null != uiEquipEnchant)
            uiEquipEnchant.Apply();
    }
    public void Refresh()
    {
        // Re-applies both panels, including the hidden one, so each is current when its tab is
        // opened.
        Apply();
    }
    public void OnCombinePlay(EquipBase equipData)
    {
        if (null != uiEquipCombine)
            uiEquipCombine.OnCombinePlay(equipData);
    }
    /// <summary>
    /// A tap on a piece of the enchant list, then on a piece its upgrade box takes as material (the
    /// rows come with the lists' prefabs).
    /// </summary>
    public void OnClickEquip(int uniqueID)
    {
        // Looks up the equip by UID and hands it to the first wrap list of the enchant panel, as
        // if that row had been tapped.
        uiEquipEnchant.wrapItems[0].OnClickItem(Singleton<EquipManager>.Inst.FindEquip(uniqueID));
    }
    public void OnClickMaterial(int uniqueID)
    {
        // The upgrade box is fetched from MainUI at call time and given the looked-up equip as its
        // selected material.
        MainUI.GetUI<EquipItemUpgradeBoxUI>(UI.EquipItemUpgradeBox).OnSelectMaterial(Singleton<EquipManager>.Inst.FindEquip(uniqueID));
    }
    private void OnChangeTab(int tab)
    {
        // 1 is EnchantUI and 2 is CombineUI. For example, tab 1 shows the enchant panel, hides the
        // combine panel and refreshes the enchant panel. Any other value hides both panels and
        // refreshes the combine panel.
        uiEquipEnchant.SetActive( 1 == tab );
        uiEquipCombine.SetActive(2 == tab);

        if (null != uiTab)
            uiTab.Apply((UpgradeUI)tab);

        if (1 == tab)
            uiEquipEnchant.Refresh();
        else
            uiEquipCombine.Refresh();
    }
    //중첩을 요청함.
    private void OnClickCombine(List<int> uIDs)
    {
        // If no callback is assigned, the request is dropped.
        if (null != onClickCombine)
            onClickCombine(uIDs);
    }
    private void OnEquipEnchant(int eqUID, List<int> matEquipUIDs)
    {
        if (null != onClickEnchant)
            onClickEnchant(eqUID, matEquipUIDs);
    }
    private void OnEquipTranscend(int eqUID, List<TranscendItemInfo> matItemList)
    {
        if (null != onEquipTranscend)
            onEquipTranscend(eqUID, matItemList);
    }
}
