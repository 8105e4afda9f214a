/*
 * Runs the club search sub-scene. Enter sets up the shared top and bottom bars, activates the
 * search UI and wires its move-to-main callback, then initializes the manager's search info and
 * starts the default search. Exit deactivates the UI and destroys the search info, so the next
 * Enter rebuilds it from scratch.
 */
using Manage;

public class ClubSearchScene : ClubSubScene
{
    public ClubSearchSceneUI subSceneUI { get; private set; }

    public ClubSearchScene(ClubScene root) : base(root, Type.Search, false, false) { }


    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default);
        MainTopUI.Active(true, Utility.GetString(970001), Utility.GetString(970429));

        // The guide button is shown only while the player belongs to no club.
        MainTopUI.SetGuideButton(!Singleton<ClubManager>.Inst.isJoin);
        subSceneUI = sceneUI.ActiveClubSceneUI<ClubSearchSceneUI>(ClubSceneUI.UIType.Search);
        // The callback is wired before Initialize, so the button that Apply sets up can already
        // use it.
        subSceneUI.onMoveMainScene = OnMoveMainScene;

        Initialize();
    }

    public override void Exit()
    {
        subSceneUI = null;

        if (sceneUI != null)
        {
            sceneUI.InactiveClubSceneUI<ClubSearchSceneUI>(ClubSceneUI.UIType.Search);
        }

        // Search info is destroyed only after the UI that reads it has been deactivated.
        clubMgr.searchInfo.Destroy();

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    private bool Initialize()
    {
        clubMgr.searchInfo.Initialize();

        if (subSceneUI != null)
        {
            subSceneUI.Apply();
        }

        OnDefaultSearch();

        return true;
    }

    public void Refresh()
    {
        if (subSceneUI != null)
        {
            subSceneUI.Refresh();
        }
    }

    private void OnMoveMainScene()
    {
        // The status is switched and the scene adjusted before this sub-scene is popped from the
        // scene stack.
        clubMgr.OnStatus(ClubSceneState.Main);
        scene.AdjustScene();
        scene.sceneMgr.Pop();
    }

    private void OnDefaultSearch()
    {
        clubMgr.searchInfo.OnDefault();
    }

    private void OnCreateComplete()
    {
        clubMgr.OnStatus(ClubSceneState.Main);
        scene.AdjustScene();
    }
}
