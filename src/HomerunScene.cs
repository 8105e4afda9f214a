/*
 * Runs the home run mode as a Unity component: Start registers it with AppScene, builds the
 * protocol handler and the sub-scene state manager, opens the UI and top and bottom bars, then
 * enters the sub-scene matching HomerunManager's saved state. Frame updates and back presses go to
 * the state manager, and OnDestroy tears down the manager first, then the protocol and UI.
 */
using System;
using UnityEngine;

public class HomerunScene : MonoBehaviour, IScene
{
    public HomerunManager homerunMgr    { get { return Singleton<HomerunManager>.Inst; } }
    public HomerunSceneProtocol sceneProtocol { get; private set; }
    public HomerunSceneUI sceneUI { get; private set; }
    public HomerunSceneManager sceneMgr { get; private set; }
    
    private void Start()
    {
        AppScene.Push(this);
        Initialize();
    }

    private void OnDestroy()
    {
        Destroy();
    }

    private void Update()
    {
        // sceneMgr is null before Initialize and after Destroy, so updates are skipped then.
        if (sceneMgr != null)
        {
            sceneMgr.Update();
        }
    }

    public bool OnBack()
    {
        // With no manager, the back press is reported as not handled.
        if (sceneMgr == null) return false;
        return sceneMgr.OnBack();
    }

    public bool OnMove(int subScene)
    {
        return true;
    }

    private bool Initialize()
    {
        // 처음 씬 진입으로 프로토콜과 UI 초기화
        sceneProtocol = new HomerunSceneProtocol();
        sceneProtocol.Initialize(this);
        sceneMgr = new HomerunSceneManager();
        sceneMgr.Initialize(this);
        sceneUI = MainUI.ActiveUI<HomerunSceneUI>(UI.HomerunScene, new UIResc(Manage.UIResc.kHomerunResc), true);

        // Must follow the setup above, since it switches state through sceneMgr.
        AdjustScene();

        MainTopUI.Active(true, Manage.Utility.GetString(916000), Manage.Utility.GetString(914000));
        MainBottomUI.Active(MainBottomUI.Type.Default);
        return true;
    }

    private void Destroy()
    {
        MainTopUI.Active(false, string.Empty, string.Empty);
        // Teardown order is the state manager first, then the protocol; each reference is nulled,
        // so a repeated call does nothing.
        if (sceneMgr != null)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }
        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;

            // UI cleanup is nested in the protocol check, so it runs only when a protocol existed.
            if (sceneUI != null)
            {
                sceneUI = null;
                MainUI.CleanUIs();
            }
        }
    }

    
    /// <summary>
    /// 다른 씨잉서 복귀시
    /// </summary>
    private void AdjustScene()
    {
        Homerun.HomerunState sceneState = homerunMgr.sceneState;

        switch (sceneState)
        {
            // default falls through with Main and Playing, so any unlisted state resumes at the
            // main sub-scene.
            default:
            case Homerun.HomerunState.Main:
            case Homerun.HomerunState.Playing: sceneMgr.ChangeState(HomerunSubScene.Type.HomerunMain); break;
            case Homerun.HomerunState.Start: sceneMgr.ChangeState(HomerunSubScene.Type.HomerunStart); break;
            case Homerun.HomerunState.Result: sceneMgr.ChangeState(HomerunSubScene.Type.HomerunResult); break;
        }
    }

    /// <summary>
    /// 씬 singleton 으로 refresh
    /// </summary>
    public void RefreshUI()
    {
        
        // Main re-requests mode info and tickets; Start refreshes only when the current state is a
        // HomerunStartScene; Result resends the stored result and the selected batter unless no
        // result is stored; Playing does nothing.
        switch (homerunMgr.sceneState)
        {
            case Homerun.HomerunState.Main:
                sceneProtocol.OnSend_R_HOMERUNMODE_INFO();
                sceneProtocol.OnSend_R_HOMERUNMODE_TICKET();
                break;
            case Homerun.HomerunState.Playing:
                break;
            case Homerun.HomerunState.Start:
                var startSceneUI = sceneMgr.currentObject as HomerunStartScene;
                if (startSceneUI != null) startSceneUI.Refresh();
                break;
            case Homerun.HomerunState.Result:
                int selectBattrUID = homerunMgr.GetSelectBatterUID();
                Homerun.ResultInfo result = homerunMgr.GetResult();
                if (result != null)
                {
                    sceneProtocol.OnSend_R_HOMERUNMODE_END(result.point, result.hrCount, result.combo, (int)result.distance, selectBattrUID, result.lstSpecialBallUID);
                }
                break;
        }
    }
}
