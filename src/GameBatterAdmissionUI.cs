/*
 * Shows the incoming batter as a match state listener. It appears on entering the batter admission
 * state and fills in from the attacking team's current batter, and entering any other state hides
 * it.
 */
using UnityEngine;

/// <summary>
/// The batter walking up: his order, name and position while the batter admission lasts.
/// </summary>
public class GameBatterAdmissionUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_Order;
    [SerializeField] private UILabel label_Name;
    [SerializeField] private UILabel label_Position;

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public void Apply(Match.Team team)
    {
        Match.Player batter = team != null ? team.curBatter : null;
        // With no team or batter, the labels keep their previous text.
        if (batter == null)
            return;

        // The batting order is stored from zero, so index 0 shows as 1.
        UIUtil.SetLabel(label_Order, (team.curBattingOrder + 1).ToString());
        // A batter without base data shows a blank name.
        UIUtil.SetLabel(label_Name, batter.playerBase != null ? batter.playerBase.name : string.Empty);
        UIUtil.SetLabel(label_Position, batter.position.ToString());
    }

    public void OnEnter(Match.StateType state)
    {
        bool value = (state == Match.StateType.BatterAdmission);
        SetActive(value);

        if (value)
            Apply(gameMgr.attackTeam);
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
