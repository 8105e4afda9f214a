using UnityEngine;

/// <summary>
/// Base of the login steps. Each step runs in the login scene's state manager and reaches the
/// scene, its UI and its protocol from here.
/// </summary>
public class LoginState : ILoginState
{
	public TStateManager<LoginSceneSeq>	stateMgr	{ get; private set; }
	public LoginScene					sceneMgr	{ get; private set; }
	public LoginSceneUI					sceneUI		{ get { return sceneMgr.sceneUI; } }
	public LoginSceneProtocol			protocol	{ get { return sceneMgr.sceneProtocol; } }

	public LoginState(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
	{
		stateMgr = stateManager;
		sceneMgr = sceneManager;
	}

	public virtual void Enter()
	{
		Debug.LogFormat("[LoginScene] Enter {0}", stateMgr.currentState);
	}

	public virtual void Execute()
	{
	}

	public virtual void Exit()
	{
	}

	protected void ChangeState(LoginSceneSeq seq, bool force)
	{
		stateMgr.ChangeState(seq, force);
	}
}
