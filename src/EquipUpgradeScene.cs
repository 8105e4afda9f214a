/*
 * Runs the equipment upgrade step of team management. On Enter it activates the upgrade UI,
 * applies it and routes the UI's combine, enchant and transcend callbacks into methods that send
 * requests through sceneProtocol. Exit drops the UI reference and deactivates the UI before the
 * base exit runs. Refresh and OnCombinePlay only forward to the UI, so they have an effect only
 * between Enter and Exit.
 */
using TranscendItemInfo = Net.GProtocol.TranscendItemInfo;
using System.Collections.Generic;


public class EquipUpgradeScene : TeamManageSubScene, EquipManageScene.IRefresh
{
    public EquipUpgradeScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, TeamManageSubScene.Type.EquipUpgrade, bRootScene, bBackScene)
    {
    }
    //////////////////////////////////////////////
    // Properties
    //
    public EquipUpgradeSceneUI uiUpgradeScene { get; private set; }
    //////////////////////////////////////////////
    // Default
    //
    public override void Enter()
    {
        base.Enter();

        // UI
        uiUpgradeScene = sceneUI.ActiveEquipUpgradeSceneUI();

        if (null != uiUpgradeScene)
        {
            uiUpgradeScene.Apply();
            uiUpgradeScene.onClickEnchant = OnEquipEnchant;
            uiUpgradeScene.onClickCombine = OnClickCombine;
            uiUpgradeScene.onEquipTranscend = OnEquipTranscend;
        }

        // The scene change is requested only after the UI is set up and its callbacks are bound.
        AppScene.Change((int)sceneType);
    }
    public override void Exit()
    {
        if (null != uiUpgradeScene)
        {
            // Clearing the reference turns Refresh into a no-op after exit, and the null check
            // stops a repeated Exit from deactivating the UI twice.
            uiUpgradeScene = null;
            sceneUI.InactiveEquipUpgradeSceneUI();
        }

        base.Exit();
    }
    public override void Adjust()
    {

    }
    public void Refresh()
    {
        if (null != uiUpgradeScene)
            uiUpgradeScene.Refresh();
    }
    private void OnClickCombine(List<int> _uIDs)
    {
        // Copies the IDs into an array in the same order, so [7, 12] becomes {7, 12}; an empty
        // list sends an empty array.
        int[] uIDs = new int[_uIDs.Count];
        for (int i = 0; i < _uIDs.Count; ++i)
            uIDs[i] = _uIDs[i];
        //중첩.
        sceneProtocol.OnSend_R_EQUIP_ITEM_MIX(uIDs);
    }
    //중첩 실행.
    public void OnCombinePlay(EquipBase equipData)
    {
        // The UI is dereferenced with no check, so this overload needs the scene to be entered.
        uiUpgradeScene.OnCombinePlay(equipData);
    }
    //중첩 실행.
    public void OnCombinePlay(int equipUID)
    {
        // An unknown UID is ignored and nothing plays.
        EquipBase equipBase = equipMgr.FindEquip(equipUID);
        if (null != equipBase)
            uiUpgradeScene.OnCombinePlay(equipBase);
    }
    private void OnEquipEnchant(int eqUID, List<int> matEquipUIDs)
    {
        // The enchant callback goes out as the EXPUP request.
        sceneProtocol.OnSend_R_EQUIP_EXPUP(eqUID, matEquipUIDs);
    }
    private void OnEquipTranscend(int eqUID, List<TranscendItemInfo> srcItems)
    {
        // The transcend callback goes out as the ENCHANT request.
        sceneProtocol.OnSend_R_EQUIP_ENCHANT(eqUID, srcItems);
    }
}
