/*
 * Shows the bottom-of-screen broadcast line and mission notice during a match, one message of each
 * kind at a time. Update asks BroadCastManager or MissionNoticeManager for a message only while
 * that kind's flag is false. SetBroadCast or SetNotice then fills the label, restarts the tween
 * and sets the flag, so the queue pauses until OnFinishBroadCast or OnFinishMissionNotice clears
 * it. Visibility follows the match state and is set once per state in OnEnter.
 */
using UnityEngine;

public class GameBottomUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_BroadCast;
    [SerializeField] private TweenAlpha tween_BroadCast;

    [SerializeField] private UILabel label_Mission;
    [SerializeField] private UILabel label_MissionTitle;
    [SerializeField] private GameObject object_MissionGroup;
    [SerializeField] private TweenPosition tween_Mission;

    Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    
    /// <summary>
    /// True from SetBroadCast until OnFinishBroadCast; while it is true no new broadcast is
    /// fetched, so a running one is never overwritten.
    /// </summary>
    private bool isPlayBroadCast
    {
        get; set;
    }

    private bool isPlayMissionNotice
    {
        get; set;
    }
    
    #region UIBase
    
    /// <summary>
    /// Starts with an empty broadcast label and the mission group hidden, so nothing shows until
    /// Update pulls a message.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != label_BroadCast)
            UIUtil.SetLabel(label_BroadCast, string.Empty);

        if (null != label_MissionTitle)
            UIUtil.SetLabel(label_MissionTitle, 936010);

        if (null != object_MissionGroup)
            UIUtil.SetActive(object_MissionGroup, false);
    }
    
    /// <summary>
    /// Returns early when the visibility already matches, so repeat calls do no work.
    /// </summary>
    public override void SetActive(bool value)
    {
        if (isActive == value)
            return;

        base.SetActive(value);
    }
    
    #endregion UIBase

    #region MyRegion
    
    /// <summary>
    /// A null result means that queue is empty; the flag stays false and the manager is asked again
    /// next frame.
    /// </summary>
    private void Update()
    {
        if (isPlayBroadCast == false)
        {
            string broadCast;

            if (null != (broadCast = Singleton<BroadCastManager>.Inst.GetBroadCast()))
            {
                SetBroadCast(broadCast);
            }
        }

        if (isPlayMissionNotice == false)
        {
            string notice;

            if (null != (notice = Singleton<MissionNoticeManager>.Inst.Get()))
            {
                SetNotice(notice);
            }
        }
    }

    #endregion
    
    private void SetNotice(string text)
    {
        // An empty notice returns before the flag is set, so it is dropped and the next notice is
        // polled on the following frame.
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        if (null != label_Mission)
        {
            UIUtil.SetLabel(label_Mission, Manage.Utility.GetStringFormat(936034, text));
        }

        if (null != object_MissionGroup)
        {
            UIUtil.SetActive(object_MissionGroup, true);
        }

        if (null != tween_Mission)
        {
            tween_Mission.enabled = true;
            tween_Mission.ResetToBeginning();
        }

        isPlayMissionNotice = true;
    }

    /// <summary>
    /// There is no empty check here, so an empty non-null string still sets the flag and holds back
    /// further broadcasts until OnFinishBroadCast.
    /// </summary>
    private void SetBroadCast(string text)
    {
        if (null != label_BroadCast)
        {
            UIUtil.SetLabel(label_BroadCast, text);
        }

        if (null != tween_BroadCast)
        {
            tween_BroadCast.enabled = true;
            tween_BroadCast.ResetToBeginning();
        }

        isPlayBroadCast = true;
    }

    // 광고 끝남.
    public void OnFinishBroadCast()
    {
        if (null != label_BroadCast)
        {
            UIUtil.SetLabel(label_BroadCast, string.Empty);
        }

        isPlayBroadCast = false;
    }

    public void OnFinishMissionNotice()
    {
        // Hiding the group and clearing the flag lets Update show the next queued notice.
        if (null != object_MissionGroup)
        {
            UIUtil.SetActive(object_MissionGroup, false);
        }

        isPlayMissionNotice = false;
    }

    #region IGameStateUI interface
	
	public void OnEnter(Match.StateType state)
	{
        SetActive(state);
	}

	public void OnUpdate(Match.StateType state)
	{
		
	}

	public void OnExit(Match.StateType state)
	{
		
	}

	/// <summary>
	/// Always visible in the setup, inning-change and end states. In the play states listed second
	/// it is visible only in an AI game; for example, Throw stays hidden in a non-AI game. Any
	/// state not listed is hidden.
	/// </summary>
	public void SetActive(Match.StateType state)
	{
        bool isActive = false;

        switch (state)
        {
            case Match.StateType.None:
            case Match.StateType.StartWait:
            case Match.StateType.Wait:
            case Match.StateType.MatchInfo:
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo:
            case Match.StateType.ChangeInning:
            case Match.StateType.ChangeInningEnd:
            case Match.StateType.GameEnd:
            case Match.StateType.GameExit:
                isActive = true;
                break;
            case Match.StateType.PitcherAdmission:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PlayerStatusView:
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
            case Match.StateType.ChangePlayer:
            case Match.StateType.Pause:
                if (gameMgr.isAIGame)
                {
                    isActive = true;
                }
                break;
            default:
                break;
        }

        // Calls UIBase directly, so the unchanged-value check in the override above does not apply
        // here.
        base.SetActive(isActive);
	}
	
	#endregion
}
