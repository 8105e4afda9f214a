/*
 * The scene registers with AppScene on Start, creates its protocol handler and sub-scene manager,
 * loads its UI, and then opens the first sub-scene. That first sub-scene comes from
 * VersusManager's status or from AppScene's saved sub-scene type. Afterwards it forwards each
 * frame's Update and every back press to the manager. OnDestroy releases the protocol, the manager
 * and the UI in that order.
 */
using System;
using UnityEngine;

/// <summary>
/// The versus scene: the main list, the action and simulation mode screens, the friendly match
/// room and the match start, finish and result screens, one sub-scene at a time.
/// </summary>
public class VersusScene : MonoBehaviour, IScene
{
    public VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
    public VersusSceneProtocol sceneProtocol { get; private set; }
    public VersusSceneUI sceneUI { get; private set; }
    public VersusSceneManager sceneMgr { get; private set; }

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
        if (sceneMgr != null)
            sceneMgr.Update();
    }

    public bool OnBack()
    {
        // When there is no manager yet, or it was already destroyed, the back press is reported as
        // unhandled.
        if (sceneMgr == null) return false;
        return sceneMgr.OnBack();
    }

    public bool OnMove(int subScene)
    {
        // Every move request is accepted without switching sub-scenes.
        return true;
    }

    private void Initialize()
    {
        sceneProtocol = new VersusSceneProtocol();
        sceneProtocol.Initialize(this);
        sceneMgr = new VersusSceneManager();
        sceneMgr.Initialize(this);
        sceneUI = MainUI.ActiveUI<VersusSceneUI>(UI.VersusScene, new UIResc("UI/Versus/VersusScene"), true);

        // This runs only after sceneUI is set, because the chosen sub-scene starts from here and
        // reaches the UI through the scene.
        AdjustScene();

        MainTopUI.Active(true, string.Empty, Manage.Utility.GetString(912000));
        MainBottomUI.Active(MainBottomUI.Type.Default);
    }

    private void Destroy()
    {
        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }
        if (sceneMgr != null)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }
        if (sceneUI != null)
        {
            // MainUI.CleanUIs runs only when this scene had loaded its UI.
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    /// <summary>
    /// Opens the sub-scene the versus status asks for; otherwise the one AppScene was loaded with.
    /// </summary>
    private void AdjustScene()
    {
        // A friendly or match status takes precedence over the saved sub-scene type.
        switch (versusMgr.status)
        {
            case Versus.eStatus.FriendlyHost:
            case Versus.eStatus.FriendlyWait:       sceneMgr.ChangeState(VersusSubScene.Type.FriendShipMain); return;
            case Versus.eStatus.FriendlyResult:
            case Versus.eStatus.FriendlyResultEx:   sceneMgr.ChangeState(VersusSubScene.Type.FriendShipResult); return;
            case Versus.eStatus.MatchStart:         sceneMgr.ChangeState(VersusSubScene.Type.MatchStart); return;
            case Versus.eStatus.MatchFinish:        sceneMgr.ChangeState(VersusSubScene.Type.MatchFinish); return;
            case Versus.eStatus.MatchResult:
            case Versus.eStatus.MatchResultEx:      sceneMgr.ChangeState(VersusSubScene.Type.MatchResult); return;
        }

        VersusSubScene.Type type = (VersusSubScene.Type)Singleton<AppScene>.Inst.subSceneType;
        // A saved type that the manager has no state for, because Find returns null, falls back to
        // VersusMain.
        if (sceneMgr.Find(type) == null)
            type = VersusSubScene.Type.VersusMain;
        sceneMgr.ChangeState(type);
    }

    /// <summary>
    /// Redraws the current sub-scene.
    /// </summary>
    public void RefreshUI()
    {
        if (sceneMgr != null && sceneMgr.currentScene != null)
            sceneMgr.currentScene.Refresh();
    }
}
