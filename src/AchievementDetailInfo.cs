/*
 * Detail panel for one achievement, showing its five steps, the selected step's text, progress and
 * reward, and a claim button. Apply stores the data and refreshes it. Refresh fills each step item
 * and selects the current step. Selecting a step, either from an item click or from Refresh,
 * rewrites the labels and enables the button only when that step is claimable. OnReward hands the
 * UID and clear level to rewardAction, which must be assigned first.
 */
using UnityEngine;

public class AchievementDetailInfo : MonoBehaviour
{
    //Label
    [SerializeField] private UILabel[] label = new UILabel[2];
    [SerializeField] private UILabel label_detailTitle;
    [SerializeField] private UILabel label_detailDesc;
    [SerializeField] private UILabel label_detailCountCurrent;
    [SerializeField] private UILabel label_detailCountMax;
    [SerializeField] private UILabel label_detailReward;

    //Button
    [SerializeField] private UIButton button_Reward;
    //Container
    [SerializeField] private AchievementDetail_Item[] detailItem = new AchievementDetail_Item[5];

    public System.Action<int, int> rewardAction;
    AchievementData CurrentData;
    void Awake()
    {
        UIUtil.SetLabel(label[0], 952002);
        UIUtil.SetLabel(label[1], 951005);

        // Each step item reports its own index back here, so a click re-targets the labels to that
        // step.
        for (int i = 0; i < detailItem.Length; ++i)
            detailItem[i].ClickAction = OnSelectAction;

        // The panel starts hidden and is shown by Apply.
        this.gameObject.SetActive(false);
    }
    
    public void Apply(AchievementData data, bool bForceShow = true)
    {
        this.gameObject.SetActive(true);
        CurrentData = data;
        Refresh();
    }
    
    public void Refresh()
    {
        if (CurrentData == null)
            return;

        for (int i = 0; i < detailItem.Length; ++i)
        {
            detailItem[i].Apply(CurrentData, i);
        }

        // Clear level 5 means every step is cleared and has no array entry, so it is capped to the
        // last step, index 4.
        OnSelectAction(CurrentData.nClearLevel <= 4 ? CurrentData.nClearLevel : 4);
    }

    /// <summary>
    /// Returns true whenever the button is disabled, which is the state OnSelectAction leaves for
    /// any step that is not claimable.
    /// </summary>
    public bool IsAllComplete()
    {
        if (!button_Reward.isEnabled)
            return true;

        return false;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    void OnSelectAction(int index)
    {
        bool bReward = false;
        ItemTBLData rewardData = Manage.Utility.GetItemData(CurrentData.missionAchieveData.nReward_Item[index]);
        for (int i = 0; i < detailItem.Length; ++i)
        {
            detailItem[i].Select(index == i);
        }

        UIUtil.SetLabel(label_detailTitle, CurrentData.missionAchieveData.szMission_Small_Name);
        UIUtil.SetLabel(label_detailDesc, Manage.Utility.GetStringFormat(CurrentData.missionAchieveData.szMission_Text, CurrentData.missionAchieveData.nMission_Condition[index].ToString()));
        UIUtil.SetLabel(label_detailCountCurrent, CurrentData.nProgress.ToString());
        UIUtil.SetLabel(label_detailCountMax, "/ " + CurrentData.missionAchieveData.nMission_Condition[index].ToString());

        UIUtil.SetLabel(label_detailReward, Manage.Utility.GetItemName(rewardData.uID, CurrentData.missionAchieveData.nReward_Count[index], true));

        // Only the step at the clear level can be claimed. For example, clear level 2, progress 30
        // and a condition of 25 enable the button, while selecting step 3 disables it.
        if (CurrentData.nClearLevel != index)
            bReward = false;
        else
        {
            if (CurrentData.nProgress >= CurrentData.missionAchieveData.nMission_Condition[index])
                bReward = true;
        }

        UIUtil.SetButtonEnable(button_Reward, bReward);
    }
    
    public void OnReward()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Sends the clear level, not the selected index. The button is enabled only when these two
        // match.
        rewardAction(CurrentData.UID, CurrentData.nClearLevel);
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        this.gameObject.SetActive(false);
    }
}
