/*
 * Shows a status message and initializes HiveManager. It records whether IAP setup succeeded, then
 * always moves to ServerConnect.
 */
using Garlania.IAP;
using UnityEngine;

public class LoginStateIAPInit : LoginState
{
	public LoginStateIAPInit(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
	{
	}

	public override void Enter()
	{
		base.Enter();

		sceneUI.UpdateStateMsg(Manage.Utility.GetString(999041));

		HiveManager.Initialize(OnHiveManagerInit);
	}

	private void OnHiveManagerInit(Garlania.Result result)
	{
		Debug.LogFormat(Module1.kf<string>(3716145901u), result.toString());

        // An IAP failure is only stored; it does not route to Error.
        HiveManager.iap.SetInitialiedIAP(result.IsSuccess());
		ChangeState(LoginSceneSeq.ServerConnect, false);
	}
}
