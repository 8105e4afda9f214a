/*
 * Scene root for team creation. Start registers it with AppScene, builds the UI, protocol and
 * state manager, and enters the sub-scene AppScene holds. Update drives the manager each frame,
 * and OnDestroy releases the protocol and manager and cleans the UIs.
 */
using UnityEngine;

public class TeamCreateScene : MonoBehaviour, IScene
{
	public  TeamCreateSceneProtocol		sceneProtocol  { get; private set; }
	public  TeamCreateSceneUI			sceneUI  { get; private set; }
	public 	TeamCreateSceneManager		sceneMgr { get; private set; }
	
	#region unity function

	private void Start()
	{
		AppSound.PlayRandomBGM();
		
		Singleton<TutorialManager>.Inst.bCreate = true;
		
		AppScene.Push(this);
		
		Initialize();
	}

	private void OnDestroy()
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
		}

		MainUI.CleanUIs();
	}
	
	private void Update()
	{
		if (sceneMgr != null)
		{
			sceneMgr.Update();
		}
	}

	#endregion



	#region IScene

	private bool Initialize()
	{
		this.sceneUI = MainUI.ActiveUI<TeamCreateSceneUI>(UI.TeamCreateScene, new UIResc(AppResc.prefab_TeamCreateSceneUI));
		
		MainTopUI.Active(false, string.Empty, string.Empty, null, -1);

		this.sceneProtocol = new TeamCreateSceneProtocol();
		this.sceneMgr = new TeamCreateSceneManager();		
		sceneMgr.Initialize(this);
		// The first sub-scene is entered after the manager has registered its states, but before
		// the protocol is initialized.
		StateChange((TeamCreateSubScene.Type)Singleton<AppScene>.Inst.subSceneType);
		sceneProtocol.Initialize(this);

		return true;
	}

	public bool OnBack()
	{
		// Back from this scene does not step to an earlier sub-scene; it asks to exit the game.
		AppMaster.ShowGameExit();
		return true;
	}

	public bool OnMove(int subScene)
	{
		return true;
	}

	#endregion
	#region private functions
	
	public void StateChange(TeamCreateSubScene.Type type)
	{
		sceneMgr.ChangeState(type);	
	}

	#endregion
}
