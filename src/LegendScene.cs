/*
 * Start pushes the scene on AppScene, creates the protocol and then the sub-scene manager, loads
 * the UI, and opens the sub-scene that AppScene asks for. OnDestroy tears the parts down in the
 * same order and clears the UIs. Back goes to the current sub-scene first, and falls back from
 * manufacture to the list.
 */
using UnityEngine;

/// <summary>
/// The legend scene: the list of legend players and the manufacture of one from its materials.
/// </summary>
public class LegendScene : MonoBehaviour, IScene
{
	public LegendSceneUI sceneUI { get; private set; }
	public LegendSceneManager sceneMgr { get; private set; }
	public LegendSceneProtocol sceneProtocol { get; private set; }

	void Start()
	{
		AppScene.Push(this);

		sceneProtocol = new LegendSceneProtocol();
		sceneProtocol.Initialize(this);

		sceneMgr = new LegendSceneManager();
		sceneMgr.Initialize(this);

		sceneUI = MainUI.ActiveUI<LegendSceneUI>(UI.LegendScene, new UIResc(dkProjectDefine.PrefabDir + "UI/LegendScene/LegendScene"));

		int sub = Singleton<AppScene>.Inst.subSceneType;
		// Any sub-scene value other than Manufacture, including an unset one, opens Main.
		sceneMgr.Change(sub == (int)LegendSubScene.Type.Manufacture ? LegendSubScene.Type.Manufacture : LegendSubScene.Type.Main, true);
	}

	void OnDestroy()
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
		// The current sub-scene gets the back press first; only when it declines does the fallback
		// run.
		if (sceneMgr.OnBack())
			return true;
		// From manufacture, back goes to the list.
		if (sceneMgr.currentScene == LegendSubScene.Type.Manufacture)
		{
			sceneMgr.Change(LegendSubScene.Type.Main, true);
			return true;
		}
		// Returning false on Main leaves the back press to the caller.
		return false;
	}

	public bool OnMove(int subScene)
	{
		if (sceneMgr == null)
			return false;
		// The int is cast without a range check, and true is returned whenever a manager exists.
		sceneMgr.Change((LegendSubScene.Type)subScene);
		return true;
	}
}

public class LegendSceneManager : TSceneManager<LegendSubScene.Type>
{
	public LegendScene scene { get; private set; }

	public LegendSceneManager() : base(null, 4)
	{
	}

	public bool Initialize(LegendScene obj)
	{
		scene = obj;
		// The base Initialize runs before the sub-scenes are added, so they are added to an
		// initialized manager.
		Initialize();
		Add(LegendSubScene.Type.Main, new LegendMainScene(scene));
		Add(LegendSubScene.Type.Manufacture, new LegendManufactureScene(scene));
		return true;
	}

	/// <summary>
	/// The scene guard makes a second call do nothing, so the base Destroy runs only once.
	/// </summary>
	public new void Destroy()
	{
		if (scene != null)
		{
			base.Destroy();
			scene = null;
		}
	}

	public bool OnBack()
	{
		// A current object that is not a LegendSubScene, or none at all, counts as not handled.
		LegendSubScene sceneObj = currentObject as LegendSubScene;
		if (sceneObj != null && sceneObj.OnBack())
			return true;
		return false;
	}
}
