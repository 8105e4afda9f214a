/*
 * Shows a status message, then runs a coroutine on the scene manager. The coroutine waits for the
 * client IP lookup, hands the scene UI and this state to HiveManager, and starts Hive login.
 */
using UnityEngine;

using hive;
using Net;
using Manage;
using System.Collections;

public class LoginStateHiveLogin : LoginState
{
    public LoginStateHiveLogin(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
    {
    }

    public override void Enter()
    {
        base.Enter();

        sceneUI.UpdateStateMsg(Utility.GetString(999032));

        sceneMgr.StartCoroutine(GetClientIP());
    }

    /// <summary>
    /// Public, so code given this state through SetHiveLoginState can trigger transitions.
    /// </summary>
    public void ChangeState(LoginSceneSeq seq, bool force = false)
    {
        base.ChangeState(seq, force);
    }

    IEnumerator GetClientIP()
    {
        // Login starts only after the IP lookup completes.
        yield return Garlania.Analytics.GetClientIP();

        HiveManager.SetLoginSceneUI(sceneUI);
        HiveManager.SetHiveLoginState(this);
        HiveManager.Auth_Login();
    }
}
