/// <summary>
/// Team creation, nation step: the user's nation (TeamCreateManager.nation), then the final step.
/// </summary>
public class TeamNationSelectScene : TeamCreateSubScene
{
	TeamNationSelectSceneUI ui;

	public TeamNationSelectScene(TeamCreateScene root) : base(root, Type.TeamNation) { }

	public override void Enter()
	{
		base.Enter();

		MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(920044), OnBack, -1);
		MainTopUI.SetTopRightGroup(false);

		// Wires the panel's buttons to this step: back returns to the team name step, next goes to
		// the final step.
		ui = sceneUI.ActiveUI(Type.TeamNation) as TeamNationSelectSceneUI;
		ui.onback = OnBack;
		ui.onnext = OnNext;
	}

	public override void Exit()
	{
		// The panel is hidden before base Exit runs.
		sceneUI.InActiveUI(Type.TeamNation);
		base.Exit();
	}

	public void OnBack()
	{
		scene.StateChange(Type.TeamName);
	}

	public void OnNext()
	{
		scene.StateChange(Type.Final);
	}
}
