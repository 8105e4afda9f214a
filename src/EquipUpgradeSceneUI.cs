using TranscendItemInfo = Net.GProtocol.TranscendItemInfo;
using System.Collections.Generic;
using UnityEngine;


public class EquipUpgradeSceneUI : UIManager
{
    /// <summary>
    /// These values double as panel slot indices and tab indices: TabUI 0, EnchantUI 1, CombineUI
    /// 2. Max (3) sizes the slot array.
    /// </summary>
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
        // The slots must exist before Active can fill slot 2.
        NewBases((int)UpgradeUI.Max);

        // Equip Combine
        uiEquipCombine = Active<EquipCombineUI>((int)UpgradeUI.CombineUI, new UIResc($"UI/EquipManage/{EquipCombineUI.AssetName}"), null, true);
        // Only the combine panel is created here, and it is shown straight away.
        if (null != uiEquipCombine)
        {
            uiEquipCombine.Apply();
            uiEquipCombine.onClickCombine = OnClickCombine;
            uiEquipCombine.SetActive(true);
        }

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
    }
    public void Refresh()
    {
        Apply();
    }
    public void OnCombinePlay(EquipBase equipData)
    {
        if (null != uiEquipCombine)
            uiEquipCombine.OnCombinePlay(equipData);
    }
    private void OnChangeTab(int tab)
    {
        // The literals 1 and 2 match EnchantUI and CombineUI.
        uiEquipEnchant.SetActive( 1 == tab );
        uiEquipCombine.SetActive(2 == tab);

        if (null != uiTab)
            uiTab.Apply((UpgradeUI)tab);

        // Any tab other than 1 refreshes the combine panel.
        if (1 == tab)
            uiEquipEnchant.Refresh();
        else
            uiEquipCombine.Refresh();
    }
    //중첩을 요청함.
    private void OnClickCombine(List<int> uIDs)
    {
        // With no listener, the combine request is dropped.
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
