/// <summary>
/// The player equipment tab of the equipment screen: shows its panel while it is the current tab.
/// </summary>
public class PlayerEquipmentScene : TeamManageSubScene
{
    PlayerEquipmentSceneUI uiPlayerEquipment;

    public PlayerEquipmentScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.PlayerEquip, bRootScene, bBackScene)
    {
    }

    public override void Enter()
    {
        base.Enter();

        uiPlayerEquipment = sceneUI.ActivePlayerEquipmentSceneUI();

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
}
