using PlayerEquipManage;

/// <summary>
/// The player equipment tab of the equipment screen: a player is picked, then pieces nobody wears
/// are put on that player (in place of what the player wore in that slot) or taken off.
/// </summary>
public class PlayerEquipmentScene : TeamManageSubScene, EquipManageScene.IRefresh
{
    PlayerEquipmentSceneUI uiPlayerEquipment;

    SetInfo setInfo = new SetInfo();

    // The piece the player wore in the slot being filled; it comes off when the server agrees.
    EquipBase replacedEquip;

    public PlayerEquipmentScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.PlayerEquip, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        uiPlayerEquipment = sceneUI.ActivePlayerEquipmentSceneUI();
        if (uiPlayerEquipment != null)
        {
            uiPlayerEquipment.uiPlayerSelectStep.onSelectPlayer = OnSelectPlayer;
            uiPlayerEquipment.uiPlayerSelectStep.onChangeStep = OnChangeStep;

            EquipmentEquipSelectStepUI equipStep = uiPlayerEquipment.uiEquipSelectStep;
            equipStep.onChangeStep = OnChangeStep;
            equipStep.onSelectEquip = OnSelectEquip;
            equipStep.onSelectPlayerEquip = OnSelectPlayerEquip;
            equipStep.onOnEquip = OnEquip;
            equipStep.onUnEquip = UnEquip;

            OnChangeStep(StepType.PlayerSelect);
        }

        AppScene.Change((int)sceneType);
    }

    public override void Exit()
    {
        if (uiPlayerEquipment != null)
        {
            uiPlayerEquipment = null;
            sceneUI.InactivePlayerEquipmentSceneUI();
        }

        base.Exit();
    }

    public void Refresh()
    {
        if (uiPlayerEquipment == null)
            return;

        if (StepType.EquipSelect == setInfo.stepType)
            uiPlayerEquipment.uiEquipSelectStep.Apply(setInfo, equipMgr.GetNoneEquips());
        else
            uiPlayerEquipment.uiPlayerSelectStep.Apply(setInfo);
    }

    /// <summary>
    /// The equipment step needs a selected player.
    /// </summary>
    void OnChangeStep(StepType type)
    {
        if (StepType.EquipSelect == type && setInfo.isSelPlayer == false)
            return;

        setInfo.SetStepType(type);
        uiPlayerEquipment.stepMgr.ChangeState(type);
        Refresh();
    }

    void OnSelectPlayer(PlayerBase player)
    {
        setInfo.SetPlayer(player);
        Refresh();
    }

    void OnSelectEquip(EquipBase equip)
    {
        setInfo.SetSelectEquip(equip);
        uiPlayerEquipment.uiEquipSelectStep.SetSelected(setInfo);
    }

    void OnSelectPlayerEquip(int itemID)
    {
        setInfo.SetEquipModeItemID(itemID);
        uiPlayerEquipment.uiEquipSelectStep.SetSelected(setInfo);
    }

    // 장비 장착
    void OnEquip()
    {
        if (setInfo.isSelPlayer == false || setInfo.isEQData == false)
            return;

        replacedEquip = null;
        foreach (EquipUnit unit in setInfo.selPlayer.GetEquipList())
        {
            if (unit.equipData.equipType == setInfo.equipBase.equipType)
                replacedEquip = equipMgr.FindPlayerEquipByItemID(unit.itemID, setInfo.selPlayerUID);
        }

        sceneProtocol.OnSend_R_TEAMCARD_EQUIP_ITEM(setInfo.selPlayerUID, setInfo.eqUniqueID);
    }

    // 장비 장착 해제
    void UnEquip()
    {
        if (setInfo.isEquipModeItem == false)
            return;

        sceneProtocol.OnSend_R_TEAMCARD_UNEQUIP_ITEM(setInfo.selPlayerUID, new int[] { setInfo.equipModeEQUID });
    }

    /// <summary>
    /// The server's answer to an equip or unequip; the picks are cleared either way.
    /// </summary>
    public void OnRecvEquip(bool isOK)
    {
        if (isOK && replacedEquip != null)
            equipMgr.UnEquip(replacedEquip);
        replacedEquip = null;

        setInfo.ResetEquipListEquipID();
        setInfo.ResetEquipModeEquip();
        Refresh();
    }
}
