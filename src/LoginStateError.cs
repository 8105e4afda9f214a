/*
 * Logs which state failed and picks a message box by that state. Patch, CDN, server-connect,
 * account-login and Hive-login failures offer a reload of the login scene. PatchComplete and
 * IAPInit failures show an alert whose button quits the application.
 */
using Manage;

using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginStateError : LoginState
{
    public LoginStateError(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager)
    {
    }

    public override void Enter()
    {
        base.Enter();

        Debug.LogError(Module1.ki<string>(523842412u) + stateMgr.previousState.ToString());

        // Any previous state not listed here gets only the log line and no dialog.
        switch(stateMgr.previousState)
        {
            case LoginSceneSeq.CDNCheck:
            case LoginSceneSeq.PatchResources:
            case LoginSceneSeq.ServerConnect:
            case LoginSceneSeq.AccountLogin:
                MessageBoxUI.Open(MsgType.Ok, new dgMsgInvoke(ReloadScene), NotiType.Question, 900959, 999014, 0, 0);
                break;
            case LoginSceneSeq.HiveLogin:
                MessageBoxUI.Open(MsgType.Ok, new dgMsgInvoke(ReloadScene), NotiType.Notification, 900959, 999029, 0, 0);
                break;
            case LoginSceneSeq.PatchComplete:
            case LoginSceneSeq.IAPInit:
                // The state name is first formatted into one string, then inserted into the
                // localized template 999024.
                string cMessage = string.Format(Manage.Utility.GetString(999024), string.Format(Module1.kg<string>(759195683u), stateMgr.previousState.ToString()));
                MessageBoxUI.Open(MsgType.Ok, new dgMsgInvoke(AppMaster.OnForceQuit), NotiType.Alert, Manage.Utility.GetString(900958), cMessage, null, null);
                break;
        }
    }

    /// <summary>
    /// The button id is ignored; any answer reloads the login scene.
    /// </summary>
    public void ReloadScene(MsgID id)
    {
        AppScene.Load(SceneType.LoginScene, true);
    }
}
