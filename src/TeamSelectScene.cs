/*
 * The team-selection step of team creation. Enter hides the main top bar, activates the selection
 * UI, hooks its selection callback and initialises the tutorial manager, and Exit deactivates that
 * UI. A selection stores the team number on the TeamCreateManager singleton and moves the scene on
 * to the team-name step.
 */
using UnityEngine;
using System;

public class TeamSelectScene : TeamCreateSubScene
{
    private TeamSelectUI ui;
    public TeamSelectScene(TeamCreateScene root) : base(root, TeamCreateSubScene.Type.TeamSelect) { }

    public override void Enter()
    {
        base.Enter();

        MainTopUI.Active(false);
        ui = sceneUI.ActiveUI(TeamCreateSubScene.Type.TeamSelect) as TeamSelectUI;
        ui.TeamSelectAction = OnTeamSelectAction;
        Singleton<TutorialManager>.Inst.init();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(TeamCreateSubScene.Type.TeamSelect);
        base.Exit();
    }

    void OnTeamSelectAction(int teamNumber)
    {
        Singleton<TeamCreateManager>.Inst.teamNo = teamNumber;
        // Passes false here, so the tutorial branch below is skipped on this path.
        OnTeamCreateAction(teamNumber, false);
    }

    void OnTeamCreateAction(int teamNumber, bool bTutorial)
    {
        if (bTutorial)
        {
            // The tutorial branch reads the team number from the manager, which OnTeamSelectAction
            // sets first, rather than from teamNumber.
            TeamGroupData group = TeamGroupTBL.GetData(Singleton<TeamCreateManager>.Inst.teamNo);
            TutorialLoader.Start(Singleton<TutorialManager>.Inst.matchDataMgr, Singleton<TeamCreateManager>.Inst.teamNo, group.teamIsWithDH);

            Singleton<TutorialManager>.Inst.Start(TutorialInfoTBL.TYPE.InGame);
        }

        // Reached in both branches and switches to the team-name sub-scene.
        scene.StateChange(TeamCreateSubScene.Type.TeamName);
    }
}
