/*
 * Shows the device's local time as HH:mm and rewrites the label only when the minute changes. The
 * game-state callbacks are empty.
 */
using System;
using UnityEngine;

/// <summary>
/// The stadium's clock: the time of day, kept current.
/// </summary>
public class StadiumTimeUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel label_Time;

    /// <summary>
    /// -1 never equals a real minute (0-59), so the first Update always sets the label.
    /// </summary>
    private int shownMinute = -1;

    void Update()
    {
        DateTime now = DateTime.Now;
        if (now.Minute == shownMinute)
            return;

        shownMinute = now.Minute;
        UIUtil.SetLabel(label_Time, now.ToString("HH:mm"));
    }

    public void OnEnter(Match.StateType state) { }

    public void OnUpdate(Match.StateType state) { }

    public void OnExit(Match.StateType state) { }
}
