public class TeamCreateFinalScene : TeamCreateSubScene
{
    TeamCreateFinalSceneUI ui;

    public TeamCreateFinalScene(TeamCreateScene root) : base(root, Type.Final) { }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(920045), OnBack, -1);
        MainTopUI.SetTopRightGroup(false);

        ui = sceneUI.ActiveUI(Type.Final) as TeamCreateFinalSceneUI;
        ui.oncreate = OnCreate;
        ui.onback = OnBack;

        ui.Apply();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.Final);

        base.Exit();
    }

    public void OnBack()
    {
        // Only CYVERA returns to the nation step; in other editions both the top-bar and UI back
        // buttons do nothing here.
        if (Config.isCYVERA)
            scene.StateChange(Type.TeamNation);
    }

    /// <summary>
    /// Sends whatever TeamCreateManager holds, so earlier steps must have set the name, number and
    /// nation.
    /// </summary>
    public void OnCreate()
    {
        //팀명 생성
        sceneProtocol.OnSend_R_TEAM_CREATE(
            Singleton<TeamCreateManager>.Inst.teamName,
            Singleton<TeamCreateManager>.Inst.teamNo,
            Singleton<TeamCreateManager>.Inst.nation
            );
    }
}
