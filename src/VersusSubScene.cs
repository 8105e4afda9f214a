using System;
using UnityEngine;

/// <summary>
/// 대전 씬 상태들 부모 클래스
/// </summary>
public class VersusSubScene : IState
{
    /// <summary>
    /// AppScene.Change receives these as ints, so reordering them changes the ids kept.
    /// </summary>
    public enum Type
    {
        VersusMain,
        VersusMode,
        Multi,
        VersusAction,
        VersusSimul,
        FriendShipMain,
        FriendShipResult,
        MatchStart,
        MatchFinish,
        MatchResult,
    }

    public VersusScene scene { get; private set; }
    /// <summary>
    /// Read through the root each time, so values follow the scene's current fields.
    /// </summary>
    public VersusSceneUI sceneUI { get { return scene.sceneUI; } }
    public VersusSceneManager sceneMgr { get { return scene.sceneMgr; } }
    public VersusSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    public VersusManager versusMgr { get { return scene.versusMgr; } }
    public Type sceneType { get; private set; }

    public VersusSubScene(VersusScene root, Type type)
    {
        scene = root;
        sceneType = type;
    }

    public virtual void Enter()
    {
        Debug.Log(string.Format("[Versus] Enter {0}", sceneType.ToString()));
        AppScene.Change((int)sceneType);
    }

    public virtual void Exit()
    {
        Debug.Log(string.Format("[Versus] Exit {0}", sceneType.ToString()));
    }

    public virtual void Execute() { }

    /// <summary>
    /// Redraws the sub-scene after its data changed.
    /// </summary>
    public virtual void Refresh() { }

    /// <summary>
    /// False means the back press is not handled here.
    /// </summary>
    public virtual bool OnBack() { return false; }
}
