/*
 * Runs the team-name step of team creation. Enter shows the name UI and wires its callbacks,
 * OnNameCheck sends a server check for names that pass the local pattern, and the protocol calls
 * ReciveNameCheck with the result. Exit hides the UI.
 */
using System.Text.RegularExpressions;
using Manage;
using Log;
public class TeamNameSelectScene : TeamCreateSubScene
{
	private TeamNameSelectSceneUI ui;
	public TeamNameSelectScene(TeamCreateScene root)
		: base(root, Type.TeamName)
	{
	}
	public override void Enter()
	{
		base.Enter();
		MainTopUI.Active(true, string.Empty, Utility.GetString(920043), OnBack);
		MainTopUI.SetTopRightGroup(false);
		ui = (sceneUI.ActiveUI(Type.TeamName) as TeamNameSelectSceneUI);
		ui.onNext = OnNext;
		ui.onback = OnBack;
		ui.onTeamNameCheck = OnNameCheck;
		// Builds the UI for the team chosen in the earlier step.
		ui.Apply(Singleton<TeamCreateManager>.Inst.teamNo);
	}
	public override void Exit()
	{
		// Hides the UI before base exit runs.
		sceneUI.InActiveUI(Type.TeamName);
		base.Exit();
	}
	public void OnBack()
	{
		scene.StateChange(Type.TeamSelect);
	}
	public void OnNext()
	{
		scene.StateChange(Type.TeamNation);
	}
	public void OnNameCheck(string szName)
	{
		// The name is sent only if it passes the local check, and it is stored as the chosen name
		// before the server replies.
		if (IsValidByTeamName(szName))
		{
			sceneProtocol.OnSend_R_TEAMNAME_CHECK(szName);
			Singleton<TeamCreateManager>.Inst.teamName = szName;
			return;
		}
		MessageUI.Active(933062, 1.5f, true);
	}
	/// <summary>
	/// Relies on ui having been set by Enter.
	/// </summary>
	public void ReciveNameCheck(int szResult, bool bSuccess)
	{
		ui.ReceiveNameCheck(szResult, bSuccess);
	}
	private bool IsValidByTeamName(string teamName)
	{
		// A name is rejected if the pattern matches it, ignoring case.
		return !Regex.IsMatch(teamName, "ERULE_TEAMNAME", RegexOptions.IgnoreCase);
	}
}
