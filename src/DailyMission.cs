using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The daily missions screen: the day's missions, taking a mission's reward and the reward for
/// finishing them all.
/// </summary>
public class DailyMission : MissionSubScene
{
    private DailyMissionUI ui;

    public DailyMission(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Mission, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();
        AppScene.Change((int)sceneType);
        MainBottomUI.Active(MainBottomUI.Type.Default);
        MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(951000));
        ui = sceneUI.ActiveUI(Type.Mission) as DailyMissionUI;
        if (ui != null)
            ui.Apply(SendReward, SendEventReward);

        sceneProtocol.OnSend_R_DAILY_MISSION_INFO();
    }

    public override void Exit()
    {
        sceneUI.InActiveUI(Type.Mission);
        ui = null;
        base.Exit();
    }

    /// <summary>
    /// The mission data is new: the screen shows it again.
    /// </summary>
    public void RecvInfo()
    {
        if (ui != null)
            ui.Refresh();
    }

    void SendReward(List<int> missionUIDs)
    {
        // Nothing is sent when no mission is chosen.
        if (missionUIDs.Count > 0)
            sceneProtocol.OnSend_R_DAILY_MISSION_REWARD(missionUIDs);
    }

    void SendEventReward()
    {
        sceneProtocol.OnSend_R_DAILY_MISSION_EVENT_REWARD();
    }
}
