using UnityEngine;

/// <summary>
/// The mission lobby: the counts of daily missions, achievements and collections waiting, and the
/// way to each screen.
/// </summary>
public class MissionLobby : MissionSubScene
{
    private MissionLobbyUI ui;

    public MissionLobby(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Lobby, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();
        AppScene.Change((int)sceneType);
        MainBottomUI.Active(MainBottomUI.Type.Default);
        MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(951000));
        ui = sceneUI.ActiveUI(Type.Lobby) as MissionLobbyUI;
        if (ui != null)
            ui.onMove = scene.StateChange;

        sceneProtocol.OnSend_A_MISSION_LOBBY_INFO();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.Lobby);
        ui = null;
        base.Exit();
    }

    public void Refresh(int daily, int achievement, int collection)
    {
        if (ui != null)
            ui.Refresh(daily, achievement, collection);
    }
}
