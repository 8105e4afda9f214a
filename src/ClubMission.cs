/*
 * Drives the club mission sub-scene. On Enter it shows the top and bottom bars, wires the
 * ClubMissionUI callbacks to protocol sends and requests mission info. On Exit it drops the
 * refresh registration and hides the UI. Daily and weekly rewards go to separate reward requests.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubMission : MissionSubScene
{
	public ClubMissionUI ui;
	
	public ClubMission(MissionScene root, bool bRootScene, bool bBackScene) : 
	base(root, Type.ClubMission, bRootScene, bBackScene)
	{
		
	}
	
	public override void Enter()
	{
		base.Enter();
		
		MainBottomUI.Active(MainBottomUI.Type.Default);
		MainTopUI.Active(true, Manage.Utility.GetString(951000), Manage.Utility.GetString(955000));

		ui = sceneUI.ActiveUI(Type.ClubMission) as ClubMissionUI;
		if (null != ui)
		{
			ui.onClickRecieveAll = OnClickRecieveAll;
			ui.onClickMove = OnClickMove;
			ui.onClickReward_Daily = OnClickReward_Daily;
			ui.onClickReward_Weekly = OnClickReward_Weekly;
		}

		// Closing the shop re-requests mission info under the key "ClubMission", which Exit
		// removes.
		RefreshUI.Register("ClubMission", RefreshType.Shop_Close, OnShopRefresh);
		
		this.sceneProtocol.OnSend_R_CLUB_MISSION_INFO();
	}
	
	public override void Exit()
	{
		RefreshUI.Remove("ClubMission");
		
		// ui
		this.ui = null;
		sceneUI.Inactive<ClubMissionUI>(4);

		base.Exit();
	}
	
	public override bool OnBack()
	{
		return false;
	}
	
	public void Apply()
	{
		
	}
	
	/// <summary>
	/// Sends the uIDs from the item as they are, while OnClickRecieveAll collects them from the
	/// club manager instead.
	/// </summary>
	private void OnClickReward_Daily(List<int> uIDs)
	{
		this.sceneProtocol.OnSend_R_CLUB_MISSION_REWARD(uIDs);
	}

	private void OnClickReward_Weekly(List<int> uIDs)
	{
		this.sceneProtocol.OnSend_R_CLUB_WEEKLY_MISSION_REWARD(uIDs);
	}

	private void OnClickMove(int scene, int subScene)
	{
		AppMove.Action(scene, subScene);
	}

	private void OnClickRecieveAll(Club.Mission.ClubMissionType type)
	{
		List<int> tempUID = Singleton<ClubManager>.Inst.mission.GetClearReward(type);
		// A null or empty list from GetClearReward sends nothing, and a type other than Daily or
		// Weekly sends nothing either.
		if (tempUID == null || tempUID.Count <= 0)
		{
			return;
		}

		if (type == Club.Mission.ClubMissionType.Daily)
		{
			this.sceneProtocol.OnSend_R_CLUB_MISSION_REWARD(tempUID);
		}
		else if (type == Club.Mission.ClubMissionType.Weekly)
		{
			this.sceneProtocol.OnSend_R_CLUB_WEEKLY_MISSION_REWARD(tempUID);
		}
	}

	private void OnShopRefresh()
	{
		this.sceneProtocol.OnSend_R_CLUB_MISSION_INFO();
	}
}
