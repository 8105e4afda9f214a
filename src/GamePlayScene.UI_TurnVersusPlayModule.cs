/*
 * This play-module UI does what the single play module does: the action play UI and all four
 * controls. It also turns on the turn-versus play UI before the all-off call. The stadium display
 * and time are turned on afterwards. Match states go to GamePlaySceneUI unchanged. Destroy clears
 * the game state UI and turns everything off.
 */
using UnityEngine;
using Match;

///////////////////////////////////////////////////////////////////////////
// 턴제 대전 모듈 UI 클래스: 싱글 플레이 조작에 턴제 화면을 더합니다.
///////////////////////////////////////////////////////////////////////////
public class TurnVersusPlayModuleUI : ModuleUI
{
    /////////////////////////////////////////////////////////////////////
    // 클래스 생성자.
    /////////////////////////////////////////////////////////////////////
    public TurnVersusPlayModuleUI() { sceneUI = null; }
    /// <summary>
    /// Only this constructor gives the module its scene UI; the parameterless one leaves sceneUI
    /// null.
    /// </summary>
    public TurnVersusPlayModuleUI(GamePlaySceneUI sUI)
    {
        sceneUI = sUI;
    }

    /////////////////////////////////////////////////////////////////////
    public GamePlaySceneUI sceneUI { get; protected set; }

    /////////////////////////////////////////////////////////////////////
    public override PlayModuleType GetModuleType()
    {
        // The type GamePlaySceneUI callers get back for turn-versus matches.
        return PlayModuleType.TurnVersus;
    }

    /////////////////////////////////////////////////////////////////////
    public override bool Initialize()
    {
        // 플레이 UI 활성.
        sceneUI.ActiveGamePlayUI();
        sceneUI.ActiveActionPlayUI();
        sceneUI.ActiveBatterControl();
        sceneUI.ActivePitcherControl();
        sceneUI.ActiveDefenderControl();
        sceneUI.ActiveRunnerControl();
        // This turn-versus screen is the one addition over the single module's Initialize, and it
        // comes before the all-off call like the controls.
        sceneUI.ActiveTurnVersusPlayUI();
        // 모두 비활성화.
        sceneUI.SetActiveAll(false);

        // Stadium.
        sceneUI.ActiveStadiumDisplayUI();
        // The stadium time UI is turned on after the all-off call, so it comes after it in order.
        sceneUI.ActiveStadiumTimeUI();

        // Always reports success; Initialize has no failure case.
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
        // The turn-versus screens react through GamePlaySceneUI, since this module forwards the
        // state without acting on it.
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
