/*
 * Runs the versus scene as a state machine keyed by VersusSubScene.Type. Initialize binds one
 * VersusScene and registers a sub-scene object for each state, all built around that same scene,
 * and the TStateManager base switches between them. Destroy releases the base and the scene, and
 * OnBack hands the back key to the active sub-scene.
 */
using System;
using UnityEngine;

/// <summary>
/// 대전 씬 상태머신
/// </summary>
public class VersusSceneManager : TStateManager<VersusSubScene.Type>
{
    private VersusScene scene { get; set; }
    /// <summary>
    /// Null if the current object is not a VersusSubScene.
    /// </summary>
    public VersusSubScene currentScene { get { return currentObject as VersusSubScene; } }

    /// <summary>
    /// The base gets null here; the states are only added later by Initialize.
    /// </summary>
    public VersusSceneManager() : base(null) { }

    public bool Initialize(IScene obj)
    {
        // Any IScene that is not a VersusScene logs an error and returns false before any state is
        // added.
        scene = obj as VersusScene;
        if (scene == null)
        {
            Debug.LogError("Invalid 'VersusScene' IScene type while repositorying");
            return false;
        }

        Initialize();

        Add(VersusSubScene.Type.VersusMain, new VersusMainScene(scene));
        // Action and Simulation share the VersusModeScene class and differ only by the mode type
        // passed in.
        Add(VersusSubScene.Type.VersusAction, new VersusModeScene(scene, Versus.eModeType.Action));
        Add(VersusSubScene.Type.VersusSimul, new VersusModeScene(scene, Versus.eModeType.Simulation));
        Add(VersusSubScene.Type.FriendShipMain, new FriendShipMatchScene(scene));
        Add(VersusSubScene.Type.FriendShipResult, new FriendShipMatchResultScene(scene));
        Add(VersusSubScene.Type.MatchStart, new VersusMatchStartScene(scene));
        Add(VersusSubScene.Type.MatchFinish, new VersusMatchFinishScene(scene));
        Add(VersusSubScene.Type.MatchResult, new VersusMatchResultScene(scene));

        return true;
    }

    public void Destroy()
    {
        // Because the guard is on scene, a second Destroy, or one after a failed Initialize, does
        // nothing.
        if (scene != null)
        {
            base.Destroy();
            scene = null;
        }
    }

    public bool OnBack()
    {
        // With no current object, or one that is not a VersusSubScene, back is reported as not
        // handled (false).
        return currentScene == null ? false : currentScene.OnBack();
    }
}
