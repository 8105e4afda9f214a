/*
 * Drives the relay-match UI by passing each match state's enter, update and exit to the scene UI
 * given to the constructor, after Initialize switches that UI to its stadium and simultaneous-play
 * displays.
 */
using UnityEngine;

// 릴레이전 연출.

public class RelayPlayModuleUI : Match.ModuleUI {
    /// <summary>
    /// Leaves sceneUI null, and every other method dereferences it, so a scene UI must be set
    /// before use.
    /// </summary>
    public RelayPlayModuleUI() {
        sceneUI = null;
    }
    public RelayPlayModuleUI(GamePlaySceneUI sUI) {
        sceneUI = sUI;
    }

    // 멤버 변수.
    public GamePlaySceneUI sceneUI { get; protected set; }

    // 멤버 함수.
    public override Match.PlayModuleType GetModuleType() {
        return Match.PlayModuleType.SingleAI;
    }

	public override bool Initialize() {
        // UI 활성화.
        sceneUI.ActiveGamePlayUI();
        sceneUI.SetActiveAll(false);
        sceneUI.ActiveStadiumDisplayUI();
        sceneUI.ActiveStadiumTimeUI();
        sceneUI.ActiveSimulPlayUI();
        return true;
	}

    public override void Destroy() {
        sceneUI.gameStateUI.Clear();
        sceneUI.SetActiveAll(false);
    }

	public override void OnEnter(Match.StateType state) {
        sceneUI.OnEnter(state);
	}

	public override void OnUpdate(Match.StateType state) {
        sceneUI.OnUpdate(state);
	}

	public override void OnExit(Match.StateType state) {
        sceneUI.OnExit(state);
        // Closes the message box after each state exit.
        MessageBoxUI.Close();
	}

    public override void OnModuleChanged(Match.PlayModuleType module) {
    }
}
