/*
 * Runs the collection screen as a mission sub-scene. Enter switches the app scene and the top and
 * bottom bars, activates the collection UI, and routes its reward request to the scene protocol.
 * Exit reverses these steps. Refresh redraws only while the UI is active.
 */
using UnityEngine;

/// <summary>
/// The collection screen: the card series and the reward of a completed one.
/// </summary>
public class Collection : MissionSubScene
{
    private CollectionUI ui;

    public Collection(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Collection, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();
        AppScene.Change((int)sceneType);
        MainBottomUI.Active(MainBottomUI.Type.Default);
        MainTopUI.Active(true, Manage.Utility.GetString(951000), Manage.Utility.GetString(953000));
        ui = sceneUI.ActiveUI(Type.Collection) as CollectionUI;
        // Reward taps send the collection reward request directly.
        if (ui != null)
            ui.onReward = sceneProtocol.OnSend_R_COLLECTION_REWARD;
        Refresh();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.Collection);
        // Clearing the field before base.Exit makes any later Refresh a no-op.
        ui = null;
        base.Exit();
    }

    public void Refresh()
    {
        if (ui != null)
            ui.Refresh();
    }
}
