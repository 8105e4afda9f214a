/*
 * Result sub-scene state. Enter activates the result UI, wires its OK button, refreshes the UI and
 * switches the music. OnBack, also reached through OK, resets the rank info and changes to the
 * main sub-scene. Exit hides the UI, sets the manager to Main and refreshes the shown money.
 */
using System;
using UnityEngine;


public class HomerunResultScene : HomerunSubScene
{
	HomerunResultSceneUI homerunResultUI = null;

	/*************************************************************/
	/* Public Method
	/*************************************************************/
	#region Public Method

		public HomerunResultScene(HomerunScene root) : base(root, HomerunSubScene.Type.HomerunResult)
		{

		}

		public override void Enter()
		{
			base.Enter();
			this.homerunResultUI = this.sceneUI.ActiveHomerunResultUI();
			if (this.homerunResultUI != null)
			{
				// The OK button is wired only when the UI was activated; if it was not, OK has no
				// handler and Refresh does nothing.
				this.homerunResultUI.onClickResultOK = new dgOnUIEvent(this.OnClickResultOK);
			}
			this.scene.RefreshUI();
			AppSound.StopBGMSound();
			AppSound.PlayRandomBGM();
		}

		public override void Exit()
		{
			this.homerunResultUI = null;
			this.sceneUI.InactiveHomerunResultUI();
			this.homerunMgr.OnStatus(Homerun.HomerunState.Main);
			MainTopUI.RefreshMyMoney();
			base.Exit();
		}

		public override bool OnBack()
		{
			AppSound.PlayUISound(UIEffectSound.Cancel, true, 0f, 0f);
			this.homerunMgr.ResetRankInfo();
			this.homerunMgr.OnStatus(Homerun.HomerunState.Main);
			this.sceneMgr.ChangeState(HomerunSubScene.Type.HomerunMain, true);
			return true;
		}

		public void Refresh()
		{
			if (this.homerunResultUI != null)
			{
				this.homerunResultUI.Refresh();
			}
		}

	#endregion

	/*************************************************************/
	/* Event Method
	/*************************************************************/
	#region Event Method

		private void OnClickResultOK()
		{
			AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
			// The OK sound plays first, and then OnBack adds its cancel sound.
			this.OnBack();
		}

	#endregion
}
