/*
 * Hosts the recruit scene as a Unity component. On Start it registers with the app scene stack,
 * then creates the protocol, the sub-scene manager and the scene UI, and forces a switch to the
 * sub-scene type held by AppScene. Update ticks the manager each frame, and OnDestroy tears all
 * three down. Back presses go to the manager first.
 */
using UnityEngine;

//----------------------------------------------------
public partial class PlayerRecruitScene : MonoBehaviour, IScene
{
    //----------
    public PlayerRecruitSceneUI sceneUI { get; private set; }
    public PlayerRecruitSceneManager sceneMgr { get; private set; }
    public PlayerRecruitSceneProtocol sceneProtocol { get; private set; }
    public PlayerRecruitSubScene.Type currType { get; private set; }

    void Start()
    {
        AppScene.Push(this);

        Initialize();
    }

    void OnDestroy()
    {
        Destroy();
    }

    void Update()
    {
        if (sceneMgr != null)
            sceneMgr.Update();
    }

    //----------
    public bool OnBack()
    {
        // When the manager does not consume back, more than one app scene returns false so the
        // outer stack handles it. With an empty sub-scene stack outside Lobby, it forces Lobby and
        // returns true. Every other case returns false.
        if (!sceneMgr.OnBack())
        {
            if (Singleton<AppScene>.Inst.stackCount > 1)
                return false;

            if (sceneMgr.stackCount <= 0)
            {
                if (sceneMgr.currentScene != PlayerRecruitSubScene.Type.Lobby)
                {
                    sceneMgr.Change(PlayerRecruitSubScene.Type.Lobby, true);
                    return true;
                }
            }
            return false;
        }
        return true;
    }

    public bool OnMove(int subScene)
    {
        if (sceneMgr == null)
            return false;

        // The int is cast directly to the sub-scene type.
        sceneMgr.Change((PlayerRecruitSubScene.Type)subScene);
        return true;
    }

    bool Initialize()
    {
        //----------
        sceneProtocol = new PlayerRecruitSceneProtocol();
        sceneProtocol.Initialize(this);

        //----------
        sceneMgr = new PlayerRecruitSceneManager();
        // The manager comes after the protocol, and sceneUI is assigned after both. The sub-scene
        // constructors therefore run before sceneUI exists, and OnChange stays last so Enter can
        // reach the UI.
        sceneMgr.Initialize(this);

        //----------
        sceneUI = MainUI.ActiveUI<PlayerRecruitSceneUI>(UI.PlayerRecruitScene, new UIResc(dkProjectDefine.PrefabDir + "UI/PlayerRecruitScene/PlayerRecruitScene"));

        //----------
        currType = (PlayerRecruitSubScene.Type)Singleton<AppScene>.Inst.subSceneType;

        //----------
        OnChange(currType, true);

        return true;
    }

    //----------
    void Destroy()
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
            sceneUI = null;
            // The shared UIs are cleaned only when a scene UI had been created.
            MainUI.CleanUIs();
        }
    }

    public void OnChange(PlayerRecruitSubScene.Type type, bool bForce = false)
    {
        sceneMgr.Change(type, bForce);
    }
}
