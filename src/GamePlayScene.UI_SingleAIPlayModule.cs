/*
 * This play-module UI turns on the stadium display, stadium time and simulation screens and no
 * control UI. It forwards each match state's enter, update and exit, unchanged, to the shared
 * GamePlaySceneUI. Destroy clears the game state UI and turns everything off again. A module
 * switch needs no work here.
 */
using UnityEngine;
using Match;

///////////////////////////////////////////////////////////////////////////
// AI 플레이 모듈 UI 클래스: 두 팀 모두 AI 가 두고, 시뮬레이션 화면으로 중계합니다. NetAIPlayModuleUI 가 물려받습니다.
///////////////////////////////////////////////////////////////////////////
public class SingleAIPlayModuleUI : ModuleUI
{
    /////////////////////////////////////////////////////////////////////
    // 클래스 생성자.
    /////////////////////////////////////////////////////////////////////
    public SingleAIPlayModuleUI() { sceneUI = null; }
    /// <summary>
    /// Only this constructor sets sceneUI; an instance built without it would throw on Initialize,
    /// Destroy or any state call.
    /// </summary>
    public SingleAIPlayModuleUI(GamePlaySceneUI sUI)
    {
        sceneUI = sUI;
    }

    /////////////////////////////////////////////////////////////////////
    public GamePlaySceneUI sceneUI { get; protected set; }

    /////////////////////////////////////////////////////////////////////
    public override PlayModuleType GetModuleType()
    {
        // The module type GamePlaySceneUI callers use to tell this module from the other play
        // modules.
        return PlayModuleType.SingleAI;
    }

    /////////////////////////////////////////////////////////////////////
    public override bool Initialize()
    {
        // 플레이 UI 활성.
        sceneUI.ActiveGamePlayUI();

        // 모두 비활성화.
        sceneUI.SetActiveAll(false);

        // Stadium.
        sceneUI.ActiveStadiumDisplayUI();
        // These come after the all-off call, so they are the screens this module leaves on.
        sceneUI.ActiveStadiumTimeUI();
        // This simulation screen is what sets this module apart from the modules that activate
        // controls.
        sceneUI.ActiveSimulPlayUI();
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
        // No state is filtered here; GamePlaySceneUI decides what each state shows.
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
