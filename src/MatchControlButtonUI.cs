/*
 * Forwards match state changes to a fixed array of control button items set in the inspector,
 * passing each enter, update and exit call to every non-null slot in order.
 */
using UnityEngine;
using Net;

public class MatchControlButtonUI : UIBase, Match.IGameStateUI {

    [SerializeField]
    private MatchControlButtonItem[] button_Objects = new MatchControlButtonItem[4];
    /// <summary>
    /// Returns null instead of indexing when the array is missing or idx is at or past its length.
    /// </summary>
    public MatchControlButtonItem this[int idx] { get { return button_Objects != null && idx < button_Objects.Length ? button_Objects[idx] : null; } }
  
    public void OnEnter(Match.StateType state) {
        // The panel is shown on every state entry, and each item then decides how to react to the
        // state.
        SetActive(true);
        for (int i = 0; button_Objects != null && i < button_Objects.Length; ++i) {
            if( button_Objects[i] == null)
                continue;

            button_Objects[i].OnEnter(state);
        }
    }
    public void OnUpdate(Match.StateType state) {
        for (int i = 0; button_Objects != null && i < button_Objects.Length; ++i) {
            if (button_Objects[i] == null)
                continue;

            button_Objects[i].OnUpdate(state);
        }
    }
    public void OnExit(Match.StateType state) {
        for (int i = 0; button_Objects != null && i < button_Objects.Length; ++i) {
            if (button_Objects[i] == null)
                continue;

            button_Objects[i].OnExit(state);
        }
    }
}
