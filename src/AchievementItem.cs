/*
 * Draws one row of the achievement list. A Small row stands for a single achievement, and any
 * other type shows a Large or Normal title. Apply stores the type, data and click callback, then
 * refreshes the row. Small rows read their reward and clear state from the data itself. Other rows
 * ask AchievementManager for the reward and all-complete states of that type. Select highlights
 * the row whose data matches the given one, and OnClick forwards the type and data to the
 * callback.
 */
using UnityEngine;

public class AchievementItem : UIDragScrollView
{
    [SerializeField] private UILabel label_title;
    [SerializeField] private UILabel label_completecount;

    [SerializeField] private GameObject Complete;
    [SerializeField] private GameObject sprite_select;

    [SerializeField] private GameObject sprite_rewardable;
    /// <summary>
    /// May be null. OnClick checks it before calling.
    /// </summary>
    System.Action<ELEMENT_ACHIEVEMENT_TYPE, AchievementData> action;
    AchievementData data;
    ELEMENT_ACHIEVEMENT_TYPE type;

    public void Awake()
    {
    }
    public void Apply(ELEMENT_ACHIEVEMENT_TYPE _type, AchievementData _data, System.Action<ELEMENT_ACHIEVEMENT_TYPE, AchievementData> _action)
    {
        data = _data;
        action = _action;
        type = _type;

        Refresh();
    }


    public void Refresh()
    {
        if(type == ELEMENT_ACHIEVEMENT_TYPE.Small)
        {
            UIUtil.SetLabel(label_title, data.missionAchieveData.szMission_Small_Name);
            // Small rows always show the Complete marker, and its colour tells whether all steps
            // are cleared.
            Complete.SetActive(true);

            sprite_rewardable.SetActive((data.state == AchievementState.Reward) ? true : false);

            // Clear level 5 means all five steps are done. Otherwise the label shows the next
            // step, so clear level 2 shows 3.
            if(data.nClearLevel == 5)
            {
                Complete.GetComponent<UISprite>().color = CustomColor.Color_17;
                UIUtil.SetLabel(label_completecount, string.Format(Module1.kh<string>(9558728u), data.nClearLevel));
                label_completecount.color = CustomColor.Color_07;
            }
            else
            {
                Complete.GetComponent<UISprite>().color = CustomColor.Color_09;
                UIUtil.SetLabel(label_completecount, string.Format(Module1.kh<string>(9558728u), data.nClearLevel + 1));
                label_completecount.color = CustomColor.Color_11;
            }
        }
        else
        {
            if (type == ELEMENT_ACHIEVEMENT_TYPE.Large)
                UIUtil.SetLabel(label_title, data.missionAchieveData.szLarge_String);
            else
                UIUtil.SetLabel(label_title, data.missionAchieveData.szNormal_String);

            sprite_rewardable.SetActive((Singleton<AchievementManager>.Inst.CheckStateReward(type, data) == AchievementState.Reward) ? true : false);

            // Group rows show the Complete marker only when the manager reports the whole group
            // complete.
            if (Singleton<AchievementManager>.Inst.CheckStateAllComplete(type, data) == AchievementState.Complete)
            {
                Complete.SetActive(true);
                Complete.GetComponent<UISprite>().color = CustomColor.Color_17;
                UIUtil.SetLabel(label_completecount, string.Format(Module1.kf<string>(2543191804u), Module1.kh<string>(2045821387u)));
                label_completecount.color = CustomColor.Color_07;
            }
            else
            {
                Complete.SetActive(false);
            }
        }
    }

    public void Select(AchievementData _data)
    {
        if (data != _data)
        {
            sprite_select.SetActive(false);

            // Large titles keep their colour, while other rows switch title colour with selection.
            if (type != ELEMENT_ACHIEVEMENT_TYPE.Large)
                label_title.color = CustomColor.Color_04;
        }
        else
        {
            sprite_select.SetActive(true);

            if (type != ELEMENT_ACHIEVEMENT_TYPE.Large)
                label_title.color = CustomColor.Color_07;
        }
    }

    public void OnPlaySound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    public void OnClick()
    {
        if (action != null)
            action(type, data);
    }
}
