/*
 * Shows the current simulated at-bat and reads every value from Match.Instance.gameMgr on each
 * Refresh. As an IGameStateUI it is told of state changes: OnEnter sets visibility from the state
 * and refreshes only when visible, while updates and exits change nothing.
 */
using UnityEngine;

/// <summary>
/// Simulated play situation: the pitch count, the batter and the pitcher facing him. Shown while
/// the lineup panel is off.
/// </summary>
public class MatchSimulSituationUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private MatchBatterSituationItem item_Batter;
    [SerializeField] private MatchPitcherSituationItem item_Pitcher;
    [SerializeField] private UILabel label_Count;

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public void Refresh()
    {
        Match.GameInfo gameInfo = gameMgr.gameInfo;

        // Each item is optional; a missing one is skipped while the count is still drawn.
        if (item_Batter != null)
            item_Batter.Apply(gameMgr.attackTeam.curBatter);
        if (item_Pitcher != null)
            item_Pitcher.Apply(gameMgr.defenseTeam.pitcher);

        // Formatted as balls, strikes and outs: 2 balls, 1 strike and 1 out give "B2 S1 O1".
        UIUtil.SetLabel(label_Count, string.Format("B{0} S{1} O{2}", gameInfo.ballCount, gameInfo.strikeCount, gameInfo.outCount));
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (isActive)
            Refresh();
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }

    public void SetActive(Match.StateType state)
    {
        // Hidden while the simulated lineup panel is shown and in the GameEnd and GameExit states;
        // shown in every other state.
        SetActive(!GameUISetting.isSimulLineup && state != Match.StateType.GameEnd && state != Match.StateType.GameExit);
    }
}
