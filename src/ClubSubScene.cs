using UnityEngine;

/// <summary>
/// 클럽 서브 씬 부모 클래스. Manager and UI getters read through the root scene.
/// </summary>
public class ClubSubScene : TSceneManager<ClubSubScene.Type>.IScene, IState
{
    /// <summary>
    /// Sent to AppScene.Change as ints, so reordering changes those ids.
    /// </summary>
    public enum Type
    {
        Main,
        Search,
    }

    public ClubSubScene(ClubScene root, Type type, bool bRootScene, bool bBackScene)
    {
        this.scene = root;
        this.sceneType = type;
        this.isRootScene = bRootScene;
        this.isBackScene = bBackScene;
    }

    public ClubScene            scene           { get; private set; }
    public ClubSceneUI          sceneUI         { get { return this.scene.sceneUI; } }
    public ClubSceneManager     sceneMgr        { get { return this.scene.sceneMgr; } }
    public ClubSceneProtocol    sceneProtocol   { get { return this.scene.sceneProtocol; } }
    public ClubManager          clubMgr         { get { return Singleton<ClubManager>.Inst; } }

    public bool                 isRootScene     { get; private set; }
    public bool                 isBackScene     { get; private set; }
    public Type                 sceneType       { get; private set; }

    public virtual void Enter()
    {
        Debug.Log(string.Format("ClubSubSceneEnter -------------- {0}", this.sceneType));
        AppScene.Change((int)this.sceneType);
    }

    public virtual void Exit()
    {
        Debug.Log(string.Format("ClubSubSceneExit -------------- {0}", this.sceneType));
    }

    public virtual void Execute()
    {
    }

    /// <summary>
    /// False leaves back handling to the manager.
    /// </summary>
    public virtual bool OnBack()
    {
        return false;
    }
}
