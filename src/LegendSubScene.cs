/*
 * Base class for the legend scene's screens, which are kept by a TSceneManager keyed by Type. Each
 * instance keeps its owning LegendScene and reaches the shared UI, scene manager and protocol
 * through it, so those properties depend on the scene passed to the constructor. Enter logs the
 * screen and passes its Type, cast to int, to AppScene.Change. Subclasses override Enter, Exit,
 * Execute and OnBack.
 */
using UnityEngine;

/// <summary>
/// One screen of the legend scene: the legend list, or the manufacture of one legend.
/// </summary>
public class LegendSubScene : TSceneManager<LegendSubScene.Type>.IScene, IState
{
	public enum Type
	{
		Main,
		Manufacture,
		Max,
	}

	public LegendScene scene { get; private set; }
	public LegendSceneUI sceneUI { get { return scene.sceneUI; } }
	public LegendSceneManager sceneManager { get { return scene.sceneMgr; } }
	public LegendSceneProtocol sceneProtocol { get { return scene.sceneProtocol; } }
	public LegendManager legendMgr { get { return Singleton<LegendManager>.Inst; } }

	public bool isRootScene { get; private set; }
	public bool isBackScene { get; private set; }
	public Type sceneType { get; private set; }

	public LegendSubScene(LegendScene root, Type type, bool bRootScene, bool bBackScene)
	{
		scene = root;
		sceneType = type;
		isRootScene = bRootScene;
		isBackScene = bBackScene;
	}

	public virtual void Enter()
	{
		Debug.Log(string.Format("[LegendSubScene] Enter {0}", sceneType));
		// The enum value itself becomes the app scene number, so Main gives 0 and Manufacture
		// gives 1.
		AppScene.Change((int)sceneType);
	}

	public virtual void Exit()
	{
		Debug.Log(string.Format("[LegendSubScene] Exit {0}", sceneType));
	}

	public virtual void Execute()
	{
	}

	/// <summary>
	/// Returns false unless a subclass overrides it.
	/// </summary>
	public virtual bool OnBack()
	{
		return false;
	}
}
