/*
 * Runs the homerun main sub-scene. Enter shows the main UI, wires its two click delegates,
 * registers a shop-close refresh and triggers a scene-wide refresh that redraws the page. Execute
 * refreshes the date info on every tick, and Exit removes the registration and hides the UI. The
 * two buttons either open the rank reward dialog or move both the manager and the scene state to
 * the player-start step.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomerunMainScene : HomerunSubScene
{
	HomerunMainSceneUI homerunMainUI;

	public HomerunMainScene(HomerunScene root)
		: base(root, Type.HomerunMain)
	{
	}
	public override void Enter()
	{
		base.Enter();

		// All wiring below is skipped when activation returns null, and then Execute and the
		// public methods do nothing.
		homerunMainUI = sceneUI.ActiveHomerunMainUI();
		if (homerunMainUI != null)
		{
			homerunMainUI.onClickRankRewardInfo = new dgOnUIEvent(OnClickRankRewardInfo);
			homerunMainUI.onClickSelectPlayer = new dgOnUIEvent(OnClickSelectPlayer);

			// After a shop closes, a ticket request is sent. The key must match the one removed in
			// Exit.
			RefreshUI.Register("HomerunMainScene", RefreshType.Shop_Close, OnRefreshHomerunTicket);

			// Refresh: State에 따라서 자동으로 갱신이 되는 상황임..
			scene.RefreshUI();  // 내부적으로 Main 화면 갱신함.

			AppSound.PlayRandomBGM();
		}
	}
	public override void Execute()
	{
		base.Execute();

		UpdateDateInfo();
	}
	public override void Exit()
	{
		// The reference is cleared first so the update and refresh methods stop reaching the
		// deactivated UI.
		homerunMainUI = null;
		sceneUI.InactiveHomerunMainUI();

		RefreshUI.Remove("HomerunMainScene");
		base.Exit();
	}
	public override bool OnBack()
	{
		homerunMgr.Cleanup();
		return false;
	}


	//====================================================================================
	// Public Methods.
	//====================================================================================

	public void ApplyMainUI()
	{
		if (homerunMainUI == null) return;

		homerunMainUI.RefreshMainPage(this);
	}
	
	public bool RefreshMainUI()
	{
		if (homerunMainUI == null) return false;

		// 객체 파괴 하고 다시 생성하는 것 보다 그냥 Refresh  한번에 하는게 더 안정성 있을듯..
		homerunMainUI.RefreshMainPage(this);
		return true;
	}

	public void UpdateTicketInfo()
	{
		if (homerunMainUI != null)
		{
			homerunMainUI.UpdateTicketInfo();
		}
	}

	//====================================================================================
	// Private Methods.
	//====================================================================================

	void UpdateDateInfo()
	{
		if(homerunMainUI != null)
		{
			homerunMainUI.UpdateDateInfo();
		}
	}

	//====================================================================================
	// UI Event handler.
	//====================================================================================

	void OnClickRankRewardInfo()
	{
		// Sound:
		AppSound.PlayUISound(UIEffectSound.Ok);

		HomerunRankRewardBoxUI.OpenDialog(homerunMgr);
	}
	void OnClickSelectPlayer()
	{
		// Sound:
		AppSound.PlayUISound(UIEffectSound.Ok);

		// The manager state is set before the scene switches, so the next state enters with it
		// already updated.
		homerunMgr.OnStatus(Homerun.HomerunState.Start);
		sceneMgr.ChangeState(Type.HomerunStart, true);
	}

	void OnRefreshHomerunTicket()
	{
		sceneProtocol.OnSend_R_HOMERUNMODE_TICKET();
	}
}
