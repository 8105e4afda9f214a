/*
 * Runs the player upgrade sub-scene of team management. Enter activates the upgrade UI and
 * initializes it with this scene, and Exit clears and hides it. The UI calls back here for player
 * lists and to send enchant, price and team ability requests through the scene protocol. Server
 * answers arrive in the Recv_ methods and are pushed into the enchant or rank-up panels. uiScene
 * is set only between Enter and Exit.
 */
using Manage;
using Net;
using System;
using System.Collections.Generic;
using TeamManage;
using UnityEngine;

public class PlayerUpgradeScene : TeamManageSubScene
{
	public PlayerUpgradeSceneUI uiScene;

	private bool bRosterB;
	/// <summary>
	/// Both rosters are looked up once, when the scene object is built, by the default and the
	/// maximum roster number; they are used only by the team ability sync.
	/// </summary>
	private Roster rosterA = Singleton<RosterManager>.Inst.FindRoster(Roster.defRosterNo);
	private Roster rosterB = Singleton<RosterManager>.Inst.FindRoster(Roster.maxRosterNo);

	public PlayerUpgradeScene(TeamManageScene root, bool bRootScene, bool bBackScene) : base(root, TeamManageSubScene.Type.PlayerEnchant, bRootScene, bBackScene)
	{
	}

	public override void Enter()
	{
		// The type this scene was entered as (it stands for three) is read before base.Enter()
		// records the scene's own, and only the three upgrade types are re-applied.
		TeamManageSubScene.Type type = this.sceneMgr.currentState;
		base.Enter();
		if (type == TeamManageSubScene.Type.PlayerEnchant || type == TeamManageSubScene.Type.PlayerTraining || type == TeamManageSubScene.Type.PlayerRankUp)
		{
			AppScene.Change((int)type);
		}
		// The UI is activated after any scene change above, so Initialize sees the final app
		// scene.
		this.uiScene = this.sceneUI.ActivePlayerUpgradeUI();
		this.uiScene.Initialize(this);
	}

	public override void Exit()
	{
		// The panel is cleared while still referenced, and only then is the reference dropped and
		// the panel hidden.
		this.uiScene.Clear();
		this.uiScene = null;
		this.sceneUI.InactivePlayerEnchantUI();
		base.Exit();
	}

	public override bool OnBack()
	{
		return false;
	}

	public void SetActive(bool active)
	{
		// Outside Enter and Exit uiScene is null, so this call does nothing.
		if (null != this.uiScene)
		{
			this.uiScene.SetActive(active);
		}
	}

	public List<PlayerBase> GetPlayerList(TeamManage.Upgrade.Category category)
	{
		switch (category)
		{
		case TeamManage.Upgrade.Category.RosterA:
		case TeamManage.Upgrade.Category.RosterB:
			// The category's integer value is passed as the roster argument; any other category
			// yields null.
			return Singleton<CardManager>.Inst.GetRosterPlayers((int)category);
		case TeamManage.Upgrade.Category.NonRoster:
			return Singleton<CardManager>.Inst.GetNonRosterPlayers();
		default:
			return null;
		}
	}

	public static void OnMsgRosterAdd(MsgID id)
	{
		if (id != MsgID.Ok)
		{
			return;
		}
		ManageRosterAddData manageRosterAddData = ManageRosterAddTBL.GetData(2);
		if (manageRosterAddData == null)
		{
			return;
		}
		// A zero cost becomes -1 before the money checks. Point money is checked before cash, and
		// a failed check returns without sending.
		long cash = (manageRosterAddData.rosterAddCash == 0) ? -1L : (long)manageRosterAddData.rosterAddCash;
		long param = (manageRosterAddData.rosterAddMoney == 0) ? -1L : (long)manageRosterAddData.rosterAddMoney;
		if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, param, null))
		{
			return;
		}
		if (!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, cash, null))
		{
			return;
		}
		if (Roster.IsAddable())
		{
			// The request names the next roster number, so with 1 roster it asks for roster 2.
			Net.GProtocol.OnSend_R_ROSTER_PURCHASE(Singleton<RosterManager>.Inst.rosterCount + 1);
		}
		else
		{
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 921170, 0, 0, -1L, -1L, -1L);
		}
	}

	public void Send_R_TEAMCARD_ENCHANT_CARD_PRICE(int destCardUid)
	{
		this.sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(destCardUid);
	}

	public void Recv_A_TEAMCARD_ENCHANT_CARD_PRICE(TEAMCARD_ENCHANT_CARD_PRICE cardPrice)
	{
		// The price reply is matched to its slot by the card UID the server sends back.
		this.uiScene.uiPlayerEnchant.Update_TargetSlot(cardPrice.destCardUID, cardPrice.basePrice);
	}

	public void Send_R_TEAMCARD_ENCHANT(PlayerBase targetPlayer, List<PlayerBase> lstSrcPlayer, int trainerItemId)
	{
		this.sceneProtocol.OnSend_R_TEAMCARD_ENCHANT(targetPlayer, lstSrcPlayer, trainerItemId);
	}

	public void Recv_A_RANK_UP_ENCHANT_DEST_CHOICE(int retCode)
	{
		if (retCode == 0)
		{
			this.uiScene.uiPlayerRankUp.RegisterTargetPlayer();
			return;
		}
		MessageUI.Active(Manage.Utility.GetStringFormat(925599, new object[]
		{
			retCode.ToString()
		}), -1f, true, false, null, true);
	}

	public void Recv_A_RANK_UP_ENCHANT(int retCode, PlayerBase resPlayer)
	{
		// The rank-up panel is reset before the code is checked, so it is reset on failure as
		// well. Codes 0 and 2 both count as success.
		this.uiScene.uiPlayerRankUp.Clear();
		this.uiScene.uiPlayerRankUp.Init();
		if (retCode == 0 || retCode == 2)
		{
			this.uiScene.uiPlayerRankUp.ReleaseTargetPlayer(false);
			this.uiScene.uiPlayerRankUp.UpdateTargetPlayer(resPlayer);
			return;
		}
		MessageUI.Active(Manage.Utility.GetStringFormat(925599, new object[]
		{
			retCode.ToString()
		}), -1f, true, false, null, true);
	}

	public void SetSubSceneType(int type)
	{
		Singleton<AppScene>.Inst.ChangeSubSceneType(type);
		MainTopUI.Active(true, Manage.Utility.GetString(925002), TeamManage.Utility.GetCurrSceneName(this.sceneType), null, -1);
	}

	public void OnOpen_TeamAbilityDeckCheckBox()
	{
		List<TeamAbilityData> lstA = new List<TeamAbilityData>();
		List<TeamAbilityData> lstB = new List<TeamAbilityData>();
		// Both rosters are always synced, because the two calls are separate statements. If either
		// deck changed, both rosters are registered and both lists are shown.
		bool bSyncA = TeamAbility.Utility.SyncTeamAbilityDeck(this.rosterA, out lstA);
		bool bSyncB = TeamAbility.Utility.SyncTeamAbilityDeck(this.rosterB, out lstB);
		if (bSyncA || bSyncB)
		{
			this.sceneProtocol.OnSend_R_TEAM_ABILITY_ALL_REGIST(this.rosterA, this.rosterB);
			TeamAbilityDeckCheckBoxUI.Open(lstA, lstB);
		}
	}
}
