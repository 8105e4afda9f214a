/*
 * The panel lists the user's batters as rows that are created on first need and then reused, and
 * Clear is the only place the list is emptied. Each state entry decides visibility from
 * GameUISetting.isSimulLineup and the state, and a visible panel is refreshed at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Simulated play lineup: the user's batting order with each batter's record, the current
/// batter selected. Shown while GameUISetting.isSimulLineup is on.
/// </summary>
public class GameSimulLineupUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UIGrid grid_Lineup;
    [SerializeField] private GameLineupItem prefab_Item;

    private List<GameLineupItem> items = new List<GameLineupItem>();

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    /// <summary>
    /// The home team is taken if it is marked as the user's team; otherwise the away team is
    /// assumed.
    /// </summary>
    private Match.Team myTeam { get { return gameMgr.homeTeam.isMyTeam ? gameMgr.homeTeam : gameMgr.awayTeam; } }

    public override void Clear()
    {
        // Emptying the list before the base clear means the next Refresh builds new rows instead
        // of using cleared ones.
        items.Clear();
        base.Clear();
    }

    public void Refresh()
    {
        Match.Team team = myTeam;
        if (team == null || team.batters == null)
            return;

        for (int i = 0; i < team.batters.Length; ++i)
        {
            // Rows are only added, never removed, so a shorter lineup leaves extra rows showing
            // their old data.
            if (items.Count <= i)
            {
                GameLineupItem item = MakeUI<GameLineupItem>(grid_Lineup != null ? grid_Lineup.gameObject : gameObject, new UIResc("GameLineupItem", prefab_Item));
                // If a row cannot be made, Refresh stops there; later batters stay unapplied and
                // the grid is not repositioned.
                if (item == null)
                    return;
                items.Add(item);
            }

            Match.Player batter = team.batters[i];
            items[i].Apply(batter, batter != null ? batter.sBatterRec : null, true);
            // Selected only while the user's team bats and i is its batting order; for example, at
            // order 2 while defending, no row is selected.
            items[i].SetSelected(gameMgr.attackTeam == team && team.curBattingOrder == i);
        }

        if (grid_Lineup != null)
            grid_Lineup.Reposition();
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
        // Visible while isSimulLineup is on, in every state except GameEnd and GameExit.
        SetActive(GameUISetting.isSimulLineup && state != Match.StateType.GameEnd && state != Match.StateType.GameExit);
    }
}
