/*
 * Runs the achievement screen as a mission sub-scene. Enter switches the app scene, shows the
 * achievement UI and the top and bottom bars, gives the UI the single-claim and claim-all
 * callbacks, and requests achievement info. Exit hides the UI and clears the reference, so Refresh
 * does nothing until the next Enter. Reward claims are sent as two parallel lists of UIDs and
 * clear levels, with one entry per step.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achievement : MissionSubScene
{
    private AchievementUI ui;

    public Achievement(MissionScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Achievement, bRootScene, bBackScene)
    {
        
    }

    public override void Enter()
    {
        base.Enter();
        AppScene.Change                 ((int)this.sceneType);
        // The cast yields null if the active UI is not an AchievementUI, and Apply below would
        // then throw.
        ui = this.sceneUI.ActiveUI      (Type.Achievement) as AchievementUI;

        MainBottomUI.Active             (MainBottomUI.Type.Default, null, -1);
        MainTopUI.Active                (true, Manage.Utility.GetString(951000), Manage.Utility.GetString(952000), null, -1);
        ui.Apply                        (SendReward, AllReward);
        sceneProtocol.OnSend_R_ACHIEVEMENT_INFO();
    }

    public override void Exit()
    {
        this.sceneUI.InActiveUI         (Type.Achievement);
        ui = null;

        base.Exit();
    }

    public void Refresh()
    {
        if(ui != null)
        {
            ui.Refresh();
        }
    }

    public void SendReward(int uid, int clearlevel)
    {
        List<int> uids = new List<int>();
        List<int> levels = new List<int>();
        uids.Add(uid);
        levels.Add(clearlevel);

        sceneProtocol.OnSend_R_ACHIEVEMENT_REWARD(uids, levels);
    }

    void AllReward()
    {
        List<int> uids = new List<int>();
        List<int> levels = new List<int>();

        foreach(var data in Singleton<AchievementManager>.Inst.m_achieveList)
        {
            if (data.Value.nClearLevel >= 5)
                continue;

            // Walks upward from the current clear level and queues each step whose condition the
            // progress already meets, stopping at the first unmet step. For example, clear level
            // 2, progress 30 and conditions 10,20,25,40,80 queue level 2 only.
            for(int i = data.Value.nClearLevel; i < 5; ++i)
            {
                if (data.Value.missionAchieveData.nMission_Condition[i] > data.Value.nProgress)
                    break;

                uids.Add(data.Value.UID);
                levels.Add(i);
            }
        }

        if(uids.Count > 0)
            sceneProtocol.OnSend_R_ACHIEVEMENT_REWARD(uids, levels);
    }

}
