using Manage;

/// <summary>
/// 클럽 하우스 (내 클럽 메인). Opens after the club server has been joined; the club, member and
/// community replies each count one load, and the screen is drawn once all of them are in.
/// </summary>
public class ClubMainScene : ClubSubScene
{
    /// <summary>
    /// Club info, member list and community info.
    /// </summary>
    private const int kLoadDataMax = 3;

    public ClubMainSceneUI subSceneUI { get; private set; }

    public int loadDataCount { get; set; }

    public ClubMainScene(ClubScene root) : base(root, Type.Main, true, true) { }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default);
        MainTopUI.Active(true, Utility.GetString(970001), Utility.GetString(970001));

        loadDataCount = 0;
        subSceneUI = sceneUI.ActiveClubSceneUI<ClubMainSceneUI>(ClubSceneUI.UIType.Main);

        // Entering connects to the club server; its join reply asks for the club, members and
        // community (ClubInterface.OnConnectComplete), which refresh this scene as they arrive.
        ClubInterface.OnConnectCServer();
    }

    public override void Exit()
    {
        subSceneUI = null;

        if (sceneUI != null)
            sceneUI.InactiveClubSceneUI<ClubMainSceneUI>(ClubSceneUI.UIType.Main);

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    /// <summary>
    /// Draws the club house once every first load is in; later calls redraw it.
    /// </summary>
    public void Refresh()
    {
        if (subSceneUI == null)
            return;

        if (loadDataCount < kLoadDataMax)
            return;

        subSceneUI.Refresh();
    }
}
