/*
 * Shows a pre-game waiting panel in the None and StartWait states, and sets its description label
 * from the current game mode when the panel is entered.
 */
using Manage;
using UnityEngine;

public class GameStartWaitUI : UIBase, Match.IGameStateUI {
    #region SerializeField
    [SerializeField] private UILabel label_Desc = null;
    #endregion SerializeField

    private Match.GameMode gameMode {
        get { return Match.Instance.gameMode; }
    }

    public void Apply() {
        if (label_Desc != null) {
            Match.GameMode type = gameMode;

            // Each of the four listed modes passes its own constant to the label. There is no
            // default branch, so any other mode leaves the label's existing text.
            switch (type) {
            case Match.GameMode.Season: {
                UIUtil.SetLabel(label_Desc, 910326);
                break;
            }
            case Match.GameMode.TurnVersus: {
                UIUtil.SetLabel(label_Desc, 910328);
                break;
            }
            case Match.GameMode.Versus: {
                UIUtil.SetLabel(label_Desc, 910327);
                break;
            }
            case Match.GameMode.HomerunMode: {
                UIUtil.SetLabel(label_Desc, 910329);
                break;
            }
            }
        }
    }

    /// <summary>
    /// Apply runs only when SetActive has left the panel visible.
    /// </summary>
    public void OnEnter(Match.StateType state) {
        SetActive(state);
        if (!isActive) { return; }
        Apply();
    }

    public void OnUpdate(Match.StateType state) {
    }

    public void OnExit(Match.StateType state) {
    }

    public void SetActive(Match.StateType state) {
        bool bActive = false;
        // None counts as visible too, so the panel shows before any match state begins.
        if (state == Match.StateType.None || state == Match.StateType.StartWait) {
            bActive = true;
        }
        SetActive(bActive);
    }
}
