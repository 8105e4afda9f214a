using System;
using UnityEngine;

/// <summary>
/// Simulated play menu. The lineup button switches between the lineup and the situation panels
/// (GameUISetting.isSimulLineup) and tells the play screen through onLinup.
/// </summary>
public class GameSimulMenuUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UISprite sprite_Lineup;

    public Action onLinup { get; set; }

    public void OnClickLineup()
    {
        GameUISetting.isSimulLineup = !GameUISetting.isSimulLineup;
        Refresh();

        if (onLinup != null)
            onLinup();
    }

    private void Refresh()
    {
        UIUtil.SetSprite(sprite_Lineup, GameUISetting.isSimulLineup ? "PlayMenu/LINEUP_button_on" : "PlayMenu/LINEUP_button_off", false);
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state != Match.StateType.GameEnd && state != Match.StateType.GameExit);
    }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
