/*
 * Serves as the base state for each recruit sub-scene. It holds the owning scene, the sub-scene's
 * type and its root and back flags. It exposes the scene's UI, manager and protocol, plus global
 * singleton managers, as shortcuts. Subclasses extend its Enter, Exit, Execute and OnBack hooks.
 */
using UnityEngine;

//----------------------------------------------------
public class PlayerRecruitSubScene : TSceneManager<PlayerRecruitSubScene.Type>.IScene, IState
{
    /// <summary>
    /// The values are passed around as ints to AppScene, to the event box and through OnMove, so
    /// reordering them changes those numbers.
    /// </summary>
    public enum Type
    {
        Lobby,
        Auction,
        Scout,
        PlayerPiece,
    }

    //---------- 
    public PlayerRecruitScene scene { get; private set; }
    /// <summary>
    /// These read through scene on every access. sceneUI stays null until the scene has assigned
    /// it.
    /// </summary>
    public PlayerRecruitSceneUI sceneUI { get { return scene.sceneUI; } }
    public PlayerRecruitSceneManager sceneMgr { get { return scene.sceneMgr; } }
    public PlayerRecruitSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }

    //
    public AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }
    public ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }

    public PlayerPieceManager playerPieceMgr { get { return Singleton<PlayerPieceManager>.Inst; } }
    public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }

    public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    //----------
    public bool isRootScene { get; private set; }
    public bool isBackScene { get; private set; }
    public Type sceneType { get; private set; }

    //----------
    public PlayerRecruitSubScene(PlayerRecruitScene root, Type type, bool bRootScene, bool bBackScene)
    {
        scene = root;

        sceneType = type;
        isRootScene = bRootScene;
        isBackScene = bBackScene;
    }

    public virtual void Enter()
    {
        Debug.Log(string.Format("[PlayerRecruitSubScene] Enter {0}", sceneType));

        AppScene.Change((int)sceneType);

        //----------
        DirectChargeEventBoxUI.Open(SceneType.PlayerRecruitScene, (int)sceneType);
    }

    public virtual void Exit()
    {
        Debug.Log(string.Format("[PlayerRecruitSubScene] Exit {0}", sceneType));
    }

    public virtual void Execute()
    {
    }

    /// <summary>
    /// Returning false lets the manager fall back to its stack Return.
    /// </summary>
    public virtual bool OnBack()
    {
        return false;
    }
}
