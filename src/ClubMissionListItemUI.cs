/*
 * A row in a club mission list that shows one daily or weekly mission's progress, name, text and
 * reward-button state, and forwards clicks to its owner. Each Apply overload first stores the
 * mission's uID and destination scene through SetData, then fills the labels and the button from
 * the same mission. The click handlers later read those stored fields, so a row must be applied
 * before it is clicked. The reward callback receives the uID, and the move callback receives the
 * scene and subScene.
 */
using UnityEngine;
using Manage;
using Club;
using Utility = Manage.Utility;

public class ClubMissionListItemUI : UIBase
{
    #region Variables

    #region Inspector

    [SerializeField]
    private UILabel label_Condition = null;

    [SerializeField]
    private UILabel label_Name = null;

    [SerializeField]
    private UILabel label_Text = null;

    [SerializeField]
    private UIButton button_Reward = null;

    #endregion

    /// <summary>
    /// Set only by SetData and left at 0 until Apply runs, so OnClickReward before Apply passes 0.
    /// </summary>
    private int uID = 0;

    private int scene = 0;

    private int subScene = 0;

    public System.Action<int> onClickReward {get;set;}

    public System.Action<int,int> onClickMove {get; set;}
     

    #endregion

    #region Methods
    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    //일일
    public void Apply(Club.MissionDailyData daily)
    {
        // Daily missions read their fields straight from data, while weekly ones read them from
        // data.defaultData. The order of steps is otherwise the same.
        SetData(daily.uID, daily.data.scene, daily.data.subScene); 
        SetCondition(daily.condition, daily.data.condition);
        SetName(daily.data.name);
        SetText(daily.data.text, daily.data.condition);
        SetButton(daily.state);
    }

    //주간
    public void Apply(MissionWeeklyData weekly)
    {
        SetData(weekly.uID, weekly.data.defaultData.scene, weekly.data.defaultData.subScene);
        SetCondition(weekly.condition, weekly.data.defaultData.condition);
        SetName(weekly.data.defaultData.name);
        SetText(weekly.data.defaultData.text, weekly.data.defaultData.condition);
        SetButton(weekly.state);
    }

    void SetData(int uID, int scene, int subScene)
    {
        this.uID = uID;
        this.scene = scene;
        this.subScene = subScene;
    }

    void SetCondition(int currCount, int maxCount)
    {
        // Shows current progress against the required count. For example, a current count of 3 and
        // a condition of 5 shows "3/5".
        string condition = string.Format("{0}/{1}", currCount, maxCount);
        UIUtil.SetLabel(label_Condition, condition);
    }

    void SetName(string name)
    {
        UIUtil.SetLabel(label_Name, name);
    }

    void SetName(int stringID)
    {
        UIUtil.SetLabel(label_Name, stringID);
    }

    void SetText(int stringID,int condition)
    {
        // The mission's required count fills the placeholder in the localized text. For example, a
        // text with one placeholder and a condition of 5 shows 5 in its place.
        UIUtil.SetLabel(label_Text, Utility.GetStringFormat(stringID, condition));
    }

    /// <summary>
    /// Doing and Complete disable the button, while None and Reward enable it. Any other state leaves the
    /// button as it was.
    /// </summary>
    void SetButton(MissionState stat)
    {
        if(MissionState.None == stat)
        {
            UIUtil.SetButton(button_Reward, true);
        }
        else if(MissionState.Doing == stat)
        {
            UIUtil.SetButton(button_Reward, false);
        }
        else if(MissionState.Complete == stat)
        {
            UIUtil.SetButton(button_Reward, false);
        }
        else if(MissionState.Reward == stat)
        {
            UIUtil.SetButton(button_Reward, true);
        }
    }

    #region Event

    public void OnClickReward()
    {
        if(onClickReward != null)
        {
            // Passes the uID stored by the most recent Apply.
            onClickReward(uID);
        }
    }

    public void OnClickMove()
    {
        if(onClickMove != null)
        {
            // Passes the scene and subScene stored by the most recent Apply.
            onClickMove(scene, subScene);
        }
    }

    #endregion

    #endregion
}
