using UnityEngine;

/// <summary>
/// The login scene: runs the login steps from the CDN check to the account login, one state per
/// LoginSceneSeq, and shows their progress on its UI.
/// </summary>
public class LoginScene : MonoBehaviour, IScene
{
	[SerializeField]
	private LoginSceneUI					uiLogin		= null;

	public LoginSceneUI						sceneUI			{ get { return uiLogin; } }
	public LoginSceneProtocol				sceneProtocol	{ get; private set; }
	public TStateManager<LoginSceneSeq>		stateMgr		{ get; private set; }

	void Start()
	{
		AppScene.Push(this);

		sceneProtocol = new LoginSceneProtocol();
		sceneProtocol.Initialize(this);
		uiLogin.onEnterGame = OnEnterGame;

		stateMgr = new TStateManager<LoginSceneSeq>();
		stateMgr.Add(LoginSceneSeq.CDNCheck, new LoginStateCDNCheck(stateMgr, this));
		stateMgr.Add(LoginSceneSeq.HiveInit, new LoginStateHiveInit(stateMgr, this));
		stateMgr.Add(LoginSceneSeq.PatchResources, new PatchResources(stateMgr, this));
		stateMgr.Add(LoginSceneSeq.PatchComplete, new LoginStatePatchComplete(stateMgr, this));
		stateMgr.Add(LoginSceneSeq.IAPInit, new LoginStateIAPInit(stateMgr, this));
		stateMgr.Add(LoginSceneSeq.ServerConnect, new LoginStateServerConnect(stateMgr, this));
		stateMgr.Add(LoginSceneSeq.HiveLogin, new LoginStateHiveLogin(stateMgr, this));
		stateMgr.Add(LoginSceneSeq.AccountLogin, new LoginStateAccountLogin(stateMgr, this));
		stateMgr.Add(LoginSceneSeq.Error, new LoginStateError(stateMgr, this));

		stateMgr.ChangeState(LoginSceneSeq.CDNCheck);
	}

	void Update()
	{
		if (stateMgr != null)
		{
			stateMgr.Update();
		}
	}

	void OnDestroy()
	{
		if (stateMgr != null)
		{
			stateMgr.Destroy();
			stateMgr = null;
		}

		if (sceneProtocol != null)
		{
			sceneProtocol.Destroy();
			sceneProtocol = null;
		}
	}

	/// <summary>
	/// Once logged in: an account with no team yet creates one (the team creation scene marks the
	/// tutorial's first-team run), any other goes to the lobby.
	/// </summary>
	void OnEnterGame()
	{
		if (Net.GServer.isLogin == false)
			return;

		if (string.IsNullOrEmpty(Singleton<UserBase>.Inst.TeamName))
			AppScene.Load(SceneType.TeamCreateScene, (int)TeamCreateSubScene.Type.TeamSelect, false);
		else
			AppScene.Load(SceneType.MainMenuScene, false);
	}

	/// <summary>
	/// Back during login asks to leave the game.
	/// </summary>
	public bool OnBack()
	{
		AppMaster.ShowGameExit();
		return true;
	}

	public bool OnMove(int subScene)
	{
		return true;
	}
}
