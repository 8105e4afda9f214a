/*
 * Match state UI that shows only in the MatchInfo state and, while shown, passes the game's
 * hrModeStartTime, floored at zero, to a timer widget.
 */
using UnityEngine;


public class GameHRModeStartUI : UIBase, Match.IGameStateUI
{
    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    [SerializeField]
    private ControlTimerUI item_TimerUI;

    public void Refresh()
    {
        if( null != item_TimerUI)
        {
            item_TimerUI.Apply(Mathf.Max(0f, gameMgr.gameInfo.hrModeStartTime));
        }
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        // OnEnter skips the refresh when the state hides this UI, but OnUpdate refreshes in every
        // state.
        if( false == isActive)
        {
            return;
        }
        Refresh();
    }

    public void OnUpdate(Match.StateType state)
    {
        Refresh();
    }

    public void OnExit(Match.StateType state)
    {

    }

    public void SetActive(Match.StateType state)
    {
        SetActive((state == Match.StateType.MatchInfo));
    }
}
