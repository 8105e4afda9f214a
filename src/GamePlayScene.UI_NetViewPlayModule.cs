/*
 * Supplies the scene UI for the NetworkView play module. Initialize turns on the game-play, action
 * and versus UI with only the defender and runner controls, leaving out the batter and pitcher
 * controls that NetPlayModuleUI prepares. It then hides all controls with SetActiveAll(false) and
 * turns on the stadium display and time UI. State callbacks forward to sceneUI, and Destroy clears
 * the game state UI and hides all controls. The parameterless constructor leaves sceneUI null,
 * which these calls would dereference.
 */
using UnityEngine;
using Match;

///////////////////////////////////////////////////////////////////////////
// 라이브 플레이 모듈 UI 클래스.
///////////////////////////////////////////////////////////////////////////
public class NetViewPlayModuleUI : ModuleUI
{
    /////////////////////////////////////////////////////////////////////
    // 클래스 생성자.
    /////////////////////////////////////////////////////////////////////
    public NetViewPlayModuleUI() { sceneUI = null; }
    public NetViewPlayModuleUI(GamePlaySceneUI sUI)
    {
        sceneUI = sUI;
    }

    /////////////////////////////////////////////////////////////////////
    public GamePlaySceneUI sceneUI { get; protected set; }

    /////////////////////////////////////////////////////////////////////
    public override PlayModuleType GetModuleType()
    {
        return PlayModuleType.NetworkView;
    }

    /////////////////////////////////////////////////////////////////////
    public override bool Initialize()
    {
        // 플레이 UI 활성.
        sceneUI.ActiveGamePlayUI();
        sceneUI.ActiveActionPlayUI();
        sceneUI.ActiveVersusPlayUI();
        sceneUI.ActiveDefenderControl();
        // No batter or pitcher control is activated in this module.
        sceneUI.ActiveRunnerControl();

        // 모두 비활성화.
        sceneUI.SetActiveAll(false);

        // Stadium.
        sceneUI.ActiveStadiumDisplayUI();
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
        // Forwards the StateType unchanged to sceneUI.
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
