using UnityEngine;

/// <summary>
/// 로그인 > 패치 완료: the resources are in place, so the tables and the managers are loaded from
/// them before the store and the server are reached.
/// </summary>
public class LoginStatePatchComplete : LoginState
{
	public LoginStatePatchComplete(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
	{
	}

	public override void Enter()
	{
		base.Enter();

		if (AppData.Initialize() == false)
		{
			ChangeState(LoginSceneSeq.Error, true);
			return;
		}
		// The season's, versus' and turn-versus' saved play choices come back into the new managers.
		AppData.RegLoad();

		ChangeState(LoginSceneSeq.IAPInit, false);
	}
}
