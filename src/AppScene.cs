/*
 * Keeps a registry of SceneType entries in a TSceneManager and drives every scene transition
 * through it. Static Load and Back go to OnNextScene or OnPrevScene, which ask the manager to
 * change or return, save or restore the sub-scene type, and may show the waiting UI. They then
 * load the Unity scene named after the enum member, either at once or through a coroutine on the
 * current IScene, and notify onChangeScene. The shared asyncLoad field makes a new transition
 * return early while an earlier async load is still running.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppScene : Singleton<AppScene>
{
	public int	subSceneType { get; private set; }

	public int							stackCount		{ get { return sceneMgr == null ? 0 : sceneMgr.stackCount; } }
	public static IScene				scene			{ get; private set; }
	public static SceneType				sceneType		{ get { return Inst.sceneMgr.currentScene; } }
	public System.Action<SceneType, int> onChangeScene	{ get; set; }

	private TSceneManager<SceneType>	sceneMgr		= new TSceneManager<SceneType>();
	private SceneType					loadScene		= SceneType.None;
	private AsyncOperation				asyncLoad		= null;

	public AppScene()
	{
		subSceneType = 0;
		Initialize();
	}

	/// <summary>
	/// The current IScene, cast to MonoBehaviour, hosts the load coroutine when force is false.
	/// </summary>
	public static void Load(SceneType type, bool force = false) { Inst.OnNextScene(scene as MonoBehaviour, type, 0, force); }
	public static void Load(SceneType type, int subType, bool force = false) { Inst.OnNextScene(scene as MonoBehaviour, type, subType, force); }
	public static void Back(bool force = false) { Inst.OnPrevScene(scene as MonoBehaviour, force); }
	/// <summary>
	/// Push stores the scene object, breaks the waiting UI and resets Time.timeScale to 1.
	/// </summary>
	public static void Push(IScene obj) { scene = obj; WaitingUI.Break(); Time.timeScale = 1.0f;	}
	public static void Change(int subType) { Inst.ChangeSubSceneType(subType); }
	public static void OnChangeScene(Action<SceneType, int> action) { Inst.onChangeScene = action; }
	
    public bool Initialize()
    {
		sceneMgr.Initialize();
		
		// Flags are rootScene, backScene and waitingUI, in that order; GamePlayScene is the only
		// entry registered without the waiting UI.
		AddScene(SceneType.LogoScene, true, false, true);
		AddScene(SceneType.BreakScene, true, false, true);
		AddScene(SceneType.LoginScene, true, true, true);
		AddScene(SceneType.MainMenuScene, true, true, true);
		AddScene(SceneType.OptionScene, false, false, true);
		AddScene(SceneType.MailBoxScene, false, true, true);
		AddScene(SceneType.FriendShipMatchScene, false, false, true);
		AddScene(SceneType.HomerunScene, false, true, true);
		AddScene(SceneType.TurnVersusScene, false, true, true);
		AddScene(SceneType.RouletteScene, false, false, true);
		AddScene(SceneType.CapsuleScene, false, true, true);
        AddScene(SceneType.ClubScene, false, true, true);
        AddScene(SceneType.LegendScene, false, true, true);
        AddScene(SceneType.FriendScene, false, true, true);
		AddScene(SceneType.TeamCreateScene, false, false, true);
		AddScene(SceneType.TeamManageScene, false, true, true);
		AddScene(SceneType.PlayerRecruitScene, false, true, true);
        AddScene(SceneType.MissionScene, false, true, true);
        AddScene(SceneType.SeasonScene, false, true, true);
        AddScene(SceneType.VersusScene, false, true, true);
        AddScene(SceneType.GameModeScene, false, true, true);
        AddScene(SceneType.GamePlayScene, false, false, false);
		
		AppMove.Initialize();

		return true;
    }

	public void Destroy()
	{
		loadScene	= SceneType.None;
		asyncLoad	= null;
		if (sceneMgr != null) { sceneMgr.Destroy(); }
		sceneMgr	= null;
		
		AppMove.Destory();
	}

	private void AddScene(SceneType type, bool rootScene, bool backScene, bool waitingUI)
	{
		sceneMgr.Add(type, new SceneInfo(type, rootScene, backScene, waitingUI));
	}

	public void OnNextScene(MonoBehaviour mono, SceneType gameScene, int subType, bool force)
	{
		// These unloads run before the busy check below, so they happen even when the transition
		// is then dropped.
		if (gameScene == SceneType.GamePlayScene)
		{
			AssetLoader.UnloadUnstaticBundle();
			Resources.UnloadUnusedAssets();
			LoadingImageUI.Open();
			AppSound.StopBGMSound();
		}
		else if (gameScene == SceneType.LoginScene)
		{
			AssetLoader.UnloadAll();
		}

		// asyncLoad keeps its finished operation, so only isDone decides; a forced load never sets
		// it.
		if (asyncLoad != null)
		{
			if (asyncLoad.isDone == false) { return; }
		}

		if (sceneMgr.Change(gameScene, force) == false) { return; }
		// The outgoing sub type is saved on the SceneInfo the manager reports as previous, before
		// it is overwritten. For example, in a scene at sub type 2, Load(MailBoxScene, 5) stores 2
		// on that scene's info and sets subSceneType to 5.
		SetSubSceneType(sceneMgr.previousObject as SceneInfo, subSceneType);
		loadScene = sceneMgr.currentScene;
		subSceneType = subType;
		if (loadScene != SceneType.None)
		{
			ActiveWaitingUI(sceneMgr.currentObject as SceneInfo);
			// force loads synchronously and skips the coroutine, so no asyncLoad guards later
			// calls.
			if (force)
			{
				LoadScene(loadScene);
			}
			else
			{
				mono.StartCoroutine(LoadSceneAsync(loadScene));
			}
		}

		// The callback fires whenever the manager accepted the change, even if the current scene
		// is None.
		if (onChangeScene != null)
		{
			onChangeScene(sceneMgr.currentScene, subSceneType);
		}
	}

	public void OnPrevScene(MonoBehaviour mono, bool force)
	{
		// Plays before the busy check and Return, so it runs even when going back is refused.
		AppSound.PlayRandomBGM();

		if (asyncLoad != null)
		{
			if (asyncLoad.isDone == false) { return; }
		}

		if (sceneMgr.Return() == false) { return; }

		loadScene		= sceneMgr.currentScene;
		// Restores the sub type saved on the now-current SceneInfo, or 0 if the manager has none.
		subSceneType	= GetSubSceneType(sceneMgr.currentObject as SceneInfo);
		if (loadScene != SceneType.None)
		{
			ActiveWaitingUI(sceneMgr.currentObject as SceneInfo);
			if (force)
			{
				LoadScene(loadScene);
			}
			else
			{
				mono.StartCoroutine(LoadSceneAsync(loadScene));
			}
		}

		if (onChangeScene != null)
		{
			onChangeScene(sceneMgr.currentScene, subSceneType);
		}
	}

	private void LoadScene(SceneType scene)
	{
		// The Unity scene must be named exactly as the SceneType member.
		SceneManager.LoadScene(scene.ToString());
	}

	private IEnumerator LoadSceneAsync(SceneType scene)
	{
		// Stored so that OnNextScene and OnPrevScene can refuse transitions until isDone.
		asyncLoad = SceneManager.LoadSceneAsync(scene.ToString());
		yield return asyncLoad;
	}
	
	/// <summary>
	/// Changes the sub type without loading; the current SceneInfo only receives it when the next
	/// OnNextScene saves it.
	/// </summary>
	public void ChangeSubSceneType(int subType)
	{
		Debug.LogFormat("scene type : {0} subType : {1}, change type {2}", sceneMgr.currentScene.ToString(), subSceneType, subType);
		subSceneType = subType;
		if (onChangeScene != null)
		{
			onChangeScene(sceneMgr.currentScene, subSceneType);
		}
	}

	private int GetSubSceneType(SceneInfo sInfo)
	{
		return sInfo == null ? 0 : sInfo.subSceneType;
	}

	private void SetSubSceneType(SceneInfo sInfo, int subType)
	{
		if (sInfo != null) { sInfo.SetSubSceneType(subType); }
	}

	private void ActiveWaitingUI(SceneInfo sInfo)
	{
		if (sInfo != null)
		{
			if (sInfo.isWaitingUI)
			{
				WaitingUI.Active(true);
			}
		}
	}

	/// <summary>
	/// Holds one scene's flags and its last saved sub type; Enter and Exit only log.
	/// </summary>
	public class SceneInfo : TSceneManager<SceneType>.IScene, IState
	{
		public SceneType	sceneType		{ get; private set; }
		public int			subSceneType	{ get; private set; }
		public bool			isRootScene		{ get; private set; }
		public bool			isBackScene		{ get; private set; }
		public	bool		isWaitingUI		{ get; private set; }

		public SceneInfo(SceneType type, bool rootScene, bool backScene, bool waitingUI)
		{
			sceneType		= type;
			subSceneType	= 0;
			isRootScene		= rootScene;
			isBackScene		= backScene;
			isWaitingUI		= waitingUI;
		}

		public void Enter()		{ Debug.Log(string.Format("Enter this state = {0}", sceneType.ToString())); }
		public void Exit()		{ Debug.Log(string.Format("Exit this state = {0}" , sceneType.ToString())); }
		public void Execute()	{ }

		public void SetSubSceneType(int subType)
		{
			subSceneType = subType;
		}
	}
}
