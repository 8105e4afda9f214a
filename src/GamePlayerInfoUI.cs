/*
 * A state UI that is visible only in the four pitching states. On entering one of them it reads
 * the current batter of the attacking team and the pitcher of the defending team and writes their
 * names.
 */
using UnityEngine;

/// <summary>
/// The batter and the pitcher facing him, shown through the pitch.
/// </summary>
public class GamePlayerInfoUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_BatterName;
    [SerializeField] private UILabel label_PitcherName;

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public void Refresh()
    {
        // Both teams are read again on each refresh, so after a change of sides the roles follow
        // the new attacking and defending teams.
        Match.Player batter = gameMgr.attackTeam.curBatter;
        Match.Player pitcher = gameMgr.defenseTeam.pitcher;

        // A missing player or player base gives an empty label instead of an exception.
        UIUtil.SetLabel(label_BatterName, batter != null && batter.playerBase != null ? batter.playerBase.name : string.Empty);
        UIUtil.SetLabel(label_PitcherName, pitcher != null && pitcher.playerBase != null ? pitcher.playerBase.name : string.Empty);
    }

    public void OnEnter(Match.StateType state)
    {
        bool value = false;
        switch (state)
        {
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
                value = true;
                break;
        }

        SetActive(value);
        // Refreshing only when shown avoids reading the teams in states where the panel is hidden.
        if (value)
            Refresh();
    }

    /// <summary>
    /// Names change only on state entry, not per frame.
    /// </summary>
    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
