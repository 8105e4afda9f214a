/// <summary>
/// Runs the trophy room sub-scene. Enter sets the top and bottom bars, activates the room screen,
/// routes trophy clicks to a ranking-list request and asks for trophy info. Exit deactivates the
/// screen and drops the reference.
/// </summary>
public class TrophyRoom : MissionSubScene
{
    public TrophyRoomUI ui;

    public TrophyRoom(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.TrophyRoom, bRootScene, bBackScene)
    { }

    #region // Base Func //
    public override void Enter()
    {
        base.Enter();
        MainBottomUI.Active(MainBottomUI.Type.Default);
        MainTopUI.Active(true, Manage.Utility.GetString(951000), Manage.Utility.GetString(961046));
        ui = sceneUI.ActiveUI(Type.TrophyRoom) as TrophyRoomUI;
        ui.onClickTrophyItem = new TrophyRoomUI.dgOnClickTrophyItem(OnClickTrophyItem);

        Manage.Utility.CheckNoticeMark_Trophy(false);

        sceneProtocol.OnSend_R_TROPHY_INFO();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.TrophyRoom);
        // With ui cleared, an Apply that arrives after Exit does nothing.
        ui = null;
        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }
    #endregion

    public void Apply()
    {
        if (null != ui)
            ui.Apply();
    }

    public void OnClickTrophyItem(int UID)
    {
        sceneProtocol.OnSend_R_TROPHY_RANKING_LIST(UID);
    }
}
