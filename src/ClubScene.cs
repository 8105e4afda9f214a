using UnityEngine;

/// <summary>
/// 클럽 씬. The club manager's sceneState picks the sub scene: Search while the player has no
/// club (or is sent back to search), Main once in one.
/// </summary>
public class ClubScene : MonoBehaviour, IScene
{
    public ClubSceneUI          sceneUI         { get; private set; }
    public ClubSceneProtocol    sceneProtocol   { get; private set; }
    public ClubSceneManager     sceneMgr        { get; private set; }

    public ClubManager          clubMgr         { get { return Singleton<ClubManager>.Inst; } }

    void Start()
    {
        // Pushed first, since the first sub scene's Enter calls AppScene.Change.
        AppScene.Push(this);
        Initialize();
    }

    void OnDestroy()
    {
        if (sceneMgr != null)
        {
            sceneMgr.Destroy();
            sceneMgr = null;
        }

        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (sceneUI != null)
        {
            sceneUI = null;
            MainUI.CleanUIs();
        }
    }

    void Update()
    {
        if (sceneMgr != null)
            sceneMgr.Update();
    }

    public bool OnBack()
    {
        if (sceneMgr == null)
            return false;

        return sceneMgr.OnBack();
    }

    public bool OnMove(int subScene)
    {
        return true;
    }

    bool Initialize()
    {
        sceneUI = MainUI.ActiveUI<ClubSceneUI>(UI.ClubScene, new UIResc("UI/Guild/GuildView"));

        sceneProtocol = new ClubSceneProtocol();
        sceneProtocol.Initialize(this);

        sceneMgr = new ClubSceneManager();
        sceneMgr.Initialize(this);

        // A player without a club can only search; one in a club starts at the club house unless
        // a state was left from before (for example Search after leaving).
        if (!clubMgr.isJoin)
            clubMgr.OnStatus(ClubSceneState.Search);

        AdjustScene();
        return true;
    }

    /// <summary>
    /// 현재 상태에 맞는 서브 씬으로 전환.
    /// </summary>
    public void AdjustScene()
    {
        if (sceneMgr == null)
            return;

        switch (clubMgr.sceneState)
        {
            case ClubSceneState.Search:
                sceneMgr.Change(ClubSubScene.Type.Search);
                break;
            default:
                // Every other state is shown from the club house; without a club it falls back to search.
                sceneMgr.Change(clubMgr.isJoin ? ClubSubScene.Type.Main : ClubSubScene.Type.Search);
                break;
        }
    }

    /// <summary>
    /// 씬 갱신.
    /// </summary>
    public void RefreshUI()
    {
        if (sceneMgr == null)
            return;

        ClubMainScene mainScene = sceneMgr.currentObject as ClubMainScene;
        if (mainScene != null)
        {
            mainScene.Refresh();
            return;
        }

        ClubSearchScene searchScene = sceneMgr.currentObject as ClubSearchScene;
        if (searchScene != null)
            searchScene.Refresh();
    }
}
