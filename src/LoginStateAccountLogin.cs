/*
 * Shows the service promotion on entry, refreshes the nation table when the client country differs
 * from a fixed string, and sends the game-account login request; Execute then polls the server
 * login flag.
 */
using UnityEngine;

using Net;

using Manage;

public class LoginStateAccountLogin : LoginState
{
	private bool mLogin = false;

	public LoginStateAccountLogin(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
	{
	}

	public override void Enter()
	{
		base.Enter();

		// Reset on every entry so the enter-game update can fire again if this state is
		// re-entered.
		mLogin = false;

		Singleton<ServiceModule>.Inst.ShowPromotion();

		// check taiwan ip
		if (string.Equals(Module1.ki<string>(4010735006u), Garlania.Analytics.ClientCountry) == false)
		{
			int iTaiwanIP = GameCommonTBL.GetData(GameCommonData.IP_CHECK_TAIWAN);
			int iTaiwanNation = GameCommonTBL.GetData(GameCommonData.CHANGE_TAIWAN_NATION);

			TeamCreateNationTBL.RefreshTaiwanIP(iTaiwanIP, iTaiwanNation);
		}

		protocol.OnSend_R_GAMEACCOUNT_LOGIN();
	}

	public override void Execute()
	{
		base.Execute();

		// Execute keeps running while isLogin stays true, so mLogin makes UpdateEnterGame run only
		// once per entry.
		if (GServer.isLogin && !mLogin)
		{
			mLogin = true;

			sceneUI.UpdateEnterGame();
		}
	}
}
