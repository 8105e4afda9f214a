/*
 * This play-module UI keeps only the defender and runner controls, next to the action play UI.
 * They are turned on before the all-off call, and the stadium display and time are turned on after
 * it. Every match state is forwarded to GamePlaySceneUI. Destroy clears the game state UI and
 * turns everything off.
 */
using UnityEngine;
using Match;

///////////////////////////////////////////////////////////////////////////
// 싱글 관전 모듈 UI 클래스: 수비와 주루 컨트롤만 둡니다.
///////////////////////////////////////////////////////////////////////////
public class SingleViewPlayModuleUI : ModuleUI
{
    /////////////////////////////////////////////////////////////////////
    // 클래스 생성자.
    /////////////////////////////////////////////////////////////////////
    public SingleViewPlayModuleUI() { sceneUI = null; }
    /// <summary>
    /// Only this constructor sets sceneUI; without it every later call has no scene UI to work on.
    /// </summary>
    public SingleViewPlayModuleUI(GamePlaySceneUI sUI)
    {
        sceneUI = sUI;
    }

    /////////////////////////////////////////////////////////////////////
    public GamePlaySceneUI sceneUI { get; protected set; }

    /////////////////////////////////////////////////////////////////////
    public override PlayModuleType GetModuleType()
    {
        // Names this module as the view variant, which lacks the batter and pitcher controls.
        return PlayModuleType.SingleView;
    }

    /////////////////////////////////////////////////////////////////////
    public override bool Initialize()
    {
        // 플레이 UI 활성.
        sceneUI.ActiveGamePlayUI();
        // Unlike the single module, there is no batter or pitcher activation before the all-off
        // call.
        sceneUI.ActiveActionPlayUI();
        sceneUI.ActiveDefenderControl();
        sceneUI.ActiveRunnerControl();
        // 모두 비활성화.
        sceneUI.SetActiveAll(false);

        // Stadium.
        sceneUI.ActiveStadiumDisplayUI();
        // Activated last, after the all-off call, so the stadium UIs are set up after everything
        // else.
        sceneUI.ActiveStadiumTimeUI();

        // Always succeeds; there is no check that sceneUI is set.
        return true;
    }

    /////////////////////////////////////////////////////////////////////
    public override void Destroy()
    {
        // 모든 게임 UI 정지.
        sceneUI.gameStateUI.Clear();
        // 모든 컨트롤 UI 비활성화.
        sceneUI.SetActiveAll(false);
    }

    /////////////////////////////////////////////////////////////////////
    public override void OnEnter(StateType state)
    {
        // State changes go straight to GamePlaySceneUI without filtering.
        sceneUI.OnEnter(state);
    }

    /////////////////////////////////////////////////////////////////////
    public override void OnUpdate(StateType state)
    {
        sceneUI.OnUpdate(state);
    }

    /////////////////////////////////////////////////////////////////////
    public override void OnExit(StateType state)
    {
        sceneUI.OnExit(state);
    }

    /////////////////////////////////////////////////////////////////////
    public override void OnModuleChanged(PlayModuleType module)
    {
    }
}
