/*
 * Supplies the scene UI for the HomerunMode play module. Initialize turns on the game-play, home
 * run mode and batter-control UI, hides all controls with SetActiveAll(false), and then turns on
 * the stadium home run UI and time UI. State callbacks forward to sceneUI, and Destroy clears the
 * game state UI and hides all controls. Every override except GetModuleType and OnModuleChanged
 * dereferences sceneUI, so it needs the GamePlaySceneUI constructor; the parameterless one leaves
 * sceneUI null.
 */
using UnityEngine;
using Match;

///////////////////////////////////////////////////////////////////////////
// 라이브 플레이 모듈 UI 클래스.
///////////////////////////////////////////////////////////////////////////
public class HomerunModeModuleUI : ModuleUI
{
    /////////////////////////////////////////////////////////////////////
    // 클래스 생성자.
    /////////////////////////////////////////////////////////////////////
    public HomerunModeModuleUI() { sceneUI = null; }
    public HomerunModeModuleUI(GamePlaySceneUI sUI)
    {
        sceneUI = sUI;
    }

    /////////////////////////////////////////////////////////////////////
    public GamePlaySceneUI sceneUI { get; protected set; }

    /////////////////////////////////////////////////////////////////////
    public override PlayModuleType GetModuleType()
    {
        return PlayModuleType.HomerunMode;
    }

    /////////////////////////////////////////////////////////////////////
    public override bool Initialize()
    {
        // 플레이 UI 활성.
        sceneUI.ActiveGamePlayUI();
        sceneUI.ActiveHRModePlayUI();
        sceneUI.ActiveBatterControl();

        // 모두 비활성화.
        sceneUI.SetActiveAll(false);

        // Stadium.
        sceneUI.ActiveStadiumHRUI();
        // Called after SetActiveAll(false), so that call cannot undo these activations.
        sceneUI.ActiveStadiumTimeUI();

        // Always reports success.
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
        // Each state callback forwards the StateType unchanged to sceneUI.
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
