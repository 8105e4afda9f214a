/*
 * Runs the common options sub-scene. Enter switches the app scene, shows and refreshes its UI,
 * hooks language changes, and registers a cash-info callback under the "OptionCommon" key. Exit
 * hides the UI, clears it and removes that key before the base exit.
 */
using UnityEngine;


public class OptionCommon : OptionSubScene 
{
	OptionCommonUI	ui;


	public	OptionCommon(OptionScene root, bool bRootScene, bool bBackScene) : 
		base(root, Type.common, bRootScene, bBackScene)
	{
	}


	public override void Enter()
	{
		base.Enter();

		AppScene.Change((int)sceneType);

		ui = sceneUI.ActiveUI(Type.common) as OptionCommonUI;
		ui.Refresh();
		ui.LanguageChangeAction = OnLanguageChange;

		RefreshUI.Register("OptionCommon", RefreshType.UserCashInfo, SetUserCashInfo);
	}

	public override void Exit()
	{
		sceneUI.InActiveUI(Type.common);
		ui = null;
		RefreshUI.Remove("OptionCommon");
		base.Exit();
	}


	public	void	Refresh()
	{
		ui.Refresh();

		sceneUI.Refresh();
	}

	/// <summary>
	/// Exit sets ui to null, so a cash refresh that arrives after leaving does nothing.
	/// </summary>
	private void SetUserCashInfo()
	{
		if( ui != null )
		{
			ui.SetCashDetailInfo();
		}
	}


	void OnLanguageChange()
	{
		PlayerSearch.Refresh();
		Refresh();
		MainTopUI.RefreshTitle(string.Empty, Manage.Utility.GetString(991030));
		MainUI.CleanInactiveUIs();
	}

	public void OnClickPushBoxOK() {
		sceneProtocol.OnSend_N_UPDATE_USER_PUSH_OPTION();
	}
}
