/*
 * State machine for the home run scene's three sub-scenes: Initialize binds the owning
 * HomerunScene and registers one state object per type, passing each that scene, and Destroy and
 * OnBack act through it.
 */
using System;
using UnityEngine;

/// <summary>
/// 홈런 씬 상태머신
/// </summary>
public class HomerunSceneManager : TStateManager<HomerunSubScene.Type>
{
    private HomerunScene scene { get; set; }
    private HomerunSceneUI sceneUI { get { return scene.sceneUI; } }
    private HomerunManager homerunMgr   { get { return Singleton<HomerunManager>.Inst; } }
    private HomerunSubScene currentScene { get { return currentObject as HomerunSubScene; } }

    public HomerunSceneManager() : base(null) { }
    
    public bool Initialize(IScene obj)
    {
        scene = obj as HomerunScene;
        // Rejecting any other scene type leaves no states registered.
        if (scene == null)
        {
            Debug.LogError("Invalid 'HomerunScene' IScene type while repositorying");
            return false;
        }

        // Base setup runs before the states are added.
        Initialize();

        Add(HomerunSubScene.Type.HomerunMain, new HomerunMainScene(scene));
        Add(HomerunSubScene.Type.HomerunStart, new HomerunStartScene(scene));
        Add(HomerunSubScene.Type.HomerunResult, new HomerunResultScene(scene));

        return true;
    }

    public void Destroy()
    {
        // Guarded by scene, so base teardown runs once even if called again.
        if (scene != null)
        {
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        return currentScene == null ? false : currentScene.OnBack();
    }
}
