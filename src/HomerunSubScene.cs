/*
 * Base state for home run sub-scenes: it holds the owning scene and its type, and reads the UI,
 * manager and protocol through that scene on each access, so they follow the scene's current
 * values.
 */
using System;
using UnityEngine;

/// <summary>
/// 홈런 씬 상태들 부모 클래스
/// </summary>
public class HomerunSubScene : IState
{
    public enum Type { HomerunMain, HomerunStart, HomerunResult }
    public HomerunScene scene{ get; private set; }
    public HomerunSceneUI sceneUI { get { return scene.sceneUI; } }
    public HomerunSceneManager sceneMgr { get { return scene.sceneMgr; } }
    public HomerunSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
    public HomerunManager homerunMgr { get { return scene.homerunMgr;} }
    public RosterManager rosterMgr{ get { return Singleton<RosterManager>.Inst; } }
    public CardManager cardMgr  { get { return Singleton<CardManager>.Inst; } }
    public Type sceneType { get; private set; }

    public HomerunSubScene(HomerunScene root, Type type)
    {
        scene = root;
        sceneType = type;
    }

    public virtual void Enter() 
    {
        Debug.Log(string.Format("[Home Run] Enter {0}", sceneType.ToString()));
        // The enum value is the sub-scene index: HomerunMain is 0, HomerunStart 1, HomerunResult
        // 2.
        AppScene.Change((int)sceneType);
    }

    public virtual void Exit() 
    {
        Debug.Log(string.Format("[Home Run] Exit {0}", sceneType.ToString()));
    }

    public virtual void Execute() { }

    /// <summary>
    /// false means the back press is not handled unless a subclass overrides this.
    /// </summary>
    public virtual bool OnBack() { return false; }
}
