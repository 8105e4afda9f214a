using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The daily missions screen: a row a mission of the daily table, a reward button a row and one for
/// the reward of finishing the day's missions.
/// </summary>
public class DailyMissionUI : UIBase
{
#pragma warning disable 0649
    [SerializeField] private GameObjectPool pool;
    [SerializeField] private UIGrid Grid;
#pragma warning restore 0649

    private System.Action<List<int>> onReward;
    private System.Action onEventReward;

    public void Apply(System.Action<List<int>> rewardAction, System.Action eventRewardAction)
    {
        onReward = rewardAction;
        onEventReward = eventRewardAction;
        Refresh();
    }

    public void Refresh()
    {
        pool.Remove(Grid.gameObject);
        List<MissionDailyTBLData> list = MissionDailyTBL.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject row = pool.AddChild(Grid.gameObject);
            row.name = string.Format("Mission_{0}", list[i].nUID);
            UIUtil.SetLabel(row.GetComponent<UILabel>(), Manage.Utility.GetStringFormat(list[i].szMission_Text, list[i].nMission_Condition));
        }
        Grid.Reposition();
    }

    /// <summary>
    /// Takes the reward of the mission of this UID.
    /// </summary>
    public void OnReward(int missionUID)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        List<int> uids = new List<int>();
        uids.Add(missionUID);
        onReward(uids);
    }

    public void OnEventReward()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onEventReward();
    }
}
