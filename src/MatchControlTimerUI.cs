/*
 * Shows the pitch-and-steal countdown from the game info as whole seconds. It is visible only in
 * the PitchAndSteal state and is refreshed on each update while shown.
 */
using UnityEngine;
using Net;

public class MatchControlTimerUI : UIBase, Match.IGameStateUI {
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
        
    [SerializeField]
    private UILabel label_Timer;

    public void SetTime(float time) {
        // The time is floored, clamped at zero and shown plus one, so 2.4 shows 3 and any negative
        // time shows 1.
        int sec = Mathf.Max(0, Mathf.FloorToInt( time));
        if(label_Timer != null)
            UIUtil.SetLabel(label_Timer, string.Format("{0}", sec + 1));
    }

    public void OnEnter(Match.StateType state) {
        SetActive(state);
        if (false == isActive)
            return;
        SetTime(gameInfo.pitchAndStealTime);
    }
    public void OnUpdate(Match.StateType state) {
        // A hidden timer skips the label refresh.
        if (false == isActive)
            return;

        SetTime(gameInfo.pitchAndStealTime);
    }
    public void OnExit(Match.StateType state) {
    }

    public void SetActive(Match.StateType state) { SetActive(state == Match.StateType.PitchAndSteal); }
}
