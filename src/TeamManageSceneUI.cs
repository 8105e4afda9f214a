using System;
using UnityEngine;

public class TeamManageSceneUI : UIManager
{
	/// <summary>
	/// Names the sub-screen slots in order, so Lobby is 0 and Badge is 12; the Active and Inactive
	/// methods below pass literal slot numbers instead of these values, so keep both in step when
	/// reordering.
	/// </summary>
	public enum UIType
	{
		Lobby,
		RosterLineup,
		PlayerInven,
		PlayerTrade,
		PlayerUpgrade,
		PlayerEnchant,
		PlayerTraining,
		EquipManage,
		PlayerEquip,
		EquipCombine,
		EquipUpgrade,
		TeamUniform,
		Badge,
		/// <summary>
		/// Not a screen: with value 13 it counts the entries before it, matching the number given
		/// to NewBases in Init.
		/// </summary>
		Max
	}

	/// <summary>
	/// Handler that ChangeScene calls to switch tabs; while it is unset, scene changes are silently
	/// ignored.
	/// </summary>
	public TeamManageSceneUI.dgClickSceneType onClickScene;

	/// <summary>
	/// Assigned in the inspector and may be left empty, which is why Init checks it before use.
	/// </summary>
	[SerializeField]
	private Unit.SceneUnitUI uiSceneUnit;

	/// <summary>
	/// The bool result and the optional force flag belong to whoever handles the switch;
	/// ChangeScene never forces and ignores the result.
	/// </summary>
	public delegate bool dgClickSceneType(TeamManageSubScene.Type tabType, bool bForce = false);

	public override void Init()
	{
		// Sets up 13 slots, one per UIType entry before Max, before base initialization runs;
		// every index used below must stay within 0 to 12.
		NewBases(13);
		base.Init();
		// Applied only after base initialization, and skipped when no scene unit was assigned.
		if (uiSceneUnit != null)
		{
			uiSceneUnit.Apply();
		}
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Forwards the request to onClickScene with bForce false, so the handler can refuse it; its
	/// return value is dropped.
	/// </summary>
	public void ChangeScene(TeamManageSubScene.Type sceneType)
	{
		if (onClickScene != null)
		{
			onClickScene(sceneType, false);
		}
	}

	public TeamManageLobbySceneUI ActiveLobbySceneUI()
	{
		// Loads or shows the lobby in slot 0 through the base Active call, named by its resource
		// string.
		TeamManageLobbySceneUI teamManageLobbySceneUI = Active<TeamManageLobbySceneUI>(0, new UIResc("TeamManageLobbySceneUI"), null, false, true);
		// A null result is logged and still returned, so every caller of the Active methods must
		// check for null itself.
		if (teamManageLobbySceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActiveLobbySceneUI() Failed to load scene[TeamManageLobbySceneUI]", new object[0]);
			return teamManageLobbySceneUI;
		}
		return teamManageLobbySceneUI;
	}

	/// <summary>
	/// Inactive calls pair with their Active calls by both slot number and type; here slot 0.
	/// </summary>
	public TeamManageLobbySceneUI InactiveLobbySceneUI()
	{
		return Inactive<TeamManageLobbySceneUI>(0);
	}

	/// <summary>
	/// Roster lineup lives in slot 1, the RosterLineup position.
	/// </summary>
	public TeamManageRosterSceneUI ActiveRosterLineupUI()
	{
		TeamManageRosterSceneUI teamManageRosterSceneUI = Active<TeamManageRosterSceneUI>(1, new UIResc("TeamManageRosterSceneUI"), null, false, true);
		if (teamManageRosterSceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActiveRosterLineupUI() Failed to load scene[TeamManageRosterSceneUI]", new object[0]);
			return teamManageRosterSceneUI;
		}
		return teamManageRosterSceneUI;
	}

	public TeamManageRosterSceneUI InactiveRosterLineupUI()
	{
		return Inactive<TeamManageRosterSceneUI>(1);
	}

	/// <summary>
	/// Player inventory takes slot 2.
	/// </summary>
	public PlayerInvenSceneUI ActivePlayerInventoryUI()
	{
		PlayerInvenSceneUI playerInvenSceneUI = Active<PlayerInvenSceneUI>(2, new UIResc("PlayerInvenSceneUI"), null, false, true);
		if (playerInvenSceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActivePlayerInventoryUI() Failed to load scene[PlayerInvenSceneUI]", new object[0]);
			return playerInvenSceneUI;
		}
		return playerInvenSceneUI;
	}

	public PlayerInvenSceneUI InactivePlayerInventoryUI()
	{
		return Inactive<PlayerInvenSceneUI>(2);
	}

	/// <summary>
	/// Trade takes slot 3, which ActivePlayerTradeUI also uses.
	/// </summary>
	public TradeSceneUI ActiveTradeUI()
	{
		TradeSceneUI tradeSceneUI = Active<TradeSceneUI>(3, new UIResc("TradeSceneUI"), null, false, true);
		if (tradeSceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActiveTradeUI() Failed to load scene[TradeSceneUI]", new object[0]);
			return tradeSceneUI;
		}
		return tradeSceneUI;
	}

	public TradeSceneUI InactiveTradeUI()
	{
		return Inactive<TradeSceneUI>(3);
	}

	/// <summary>
	/// The player trade screen shares the trade slot (3); only one of the two shows at a time.
	/// </summary>
	public PlayerTradeSceneUI ActivePlayerTradeUI()
	{
		PlayerTradeSceneUI playerTradeSceneUI = Active<PlayerTradeSceneUI>(3, new UIResc("PlayerTradeSceneUI"), null, false, true);
		if (playerTradeSceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActivePlayerTradeUI() Failed to load scene[PlayerTradeSceneUI]", new object[0]);
		}
		return playerTradeSceneUI;
	}

	/// <summary>
	/// Uses slot 3 with the player trade type, matching ActivePlayerTradeUI.
	/// </summary>
	public PlayerTradeSceneUI InactivePlayerTradeUI()
	{
		return Inactive<PlayerTradeSceneUI>(3);
	}

	/// <summary>
	/// Slot 5 is used here, the PlayerEnchant position, not 4; InactivePlayerEnchantUI is the
	/// matching call.
	/// </summary>
	public PlayerUpgradeSceneUI ActivePlayerUpgradeUI()
	{
		PlayerUpgradeSceneUI playerUpgradeSceneUI = Active<PlayerUpgradeSceneUI>(5, new UIResc("PlayerUpgradeSceneUI"), null, false, true);
		if (playerUpgradeSceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActivePlayerUpgradeUI() Failed to load scene[PlayerUpgradeSceneUI]", new object[0]);
			return playerUpgradeSceneUI;
		}
		return playerUpgradeSceneUI;
	}

	/// <summary>
	/// Undoes ActivePlayerUpgradeUI: same slot 5 and same type.
	/// </summary>
	public PlayerUpgradeSceneUI InactivePlayerEnchantUI()
	{
		return Inactive<PlayerUpgradeSceneUI>(5);
	}

	/// <summary>
	/// Equipment management takes slot 7, the EquipManage position.
	/// </summary>
	public EquipManageSceneUI ActiveEquipManageUI()
	{
		EquipManageSceneUI equipManageSceneUI = Active<EquipManageSceneUI>(7, new UIResc("EquipManageSceneUI"), null, false, true);
		if (equipManageSceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActiveEquipManageUI() Failed to load scene[EquipManageSceneUI]", new object[0]);
			return equipManageSceneUI;
		}
		return equipManageSceneUI;
	}

	public EquipManageSceneUI InactiveEquipManageUI()
	{
		return Inactive<EquipManageSceneUI>(7);
	}

	/// <summary>
	/// Team uniform takes slot 11, shared with the team uniform equipment screen further down.
	/// </summary>
	public TeamUniformSceneUI ActiveTeamUniformUI()
	{
		TeamUniformSceneUI teamUniformSceneUI = Active<TeamUniformSceneUI>(11, new UIResc("TeamUniformSceneUI"), null, false, true);
		if (teamUniformSceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActiveTeamUniformUI() Failed to load scene[TeamUniformSceneUI]", new object[0]);
			return teamUniformSceneUI;
		}
		return teamUniformSceneUI;
	}

	public TeamUniformSceneUI InactiveTeamUniformUI()
	{
		return Inactive<TeamUniformSceneUI>(11);
	}

	/// <summary>
	/// Player equipment takes slot 8, the PlayerEquip position.
	/// </summary>
	public PlayerEquipmentSceneUI ActivePlayerEquipmentSceneUI()
	{
		PlayerEquipmentSceneUI playerEquipmentSceneUI = Active<PlayerEquipmentSceneUI>(8, new UIResc("PlayerEquipmentSceneUI"), null, false, true);
		if (playerEquipmentSceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActivePlayerEquipmentSceneUI() Failed to load scene[PlayerEquipmentSceneUI]", new object[0]);
			return playerEquipmentSceneUI;
		}
		return playerEquipmentSceneUI;
	}

	public PlayerEquipmentSceneUI InactivePlayerEquipmentSceneUI()
	{
		return Inactive<PlayerEquipmentSceneUI>(8);
	}

	/// <summary>
	/// Reuses slot 11 with TeamUniformSceneUI, so the uniform screen and this one occupy the same
	/// slot.
	/// </summary>
	public TeamUniformEquipmentSceneUI ActiveTeamUniformEquipmentSceneUI()
	{
		TeamUniformEquipmentSceneUI teamUniformEquipmentSceneUI = Active<TeamUniformEquipmentSceneUI>(11, new UIResc("TeamUniformEquipmentSceneUI"), null, false, true);
		if (teamUniformEquipmentSceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActiveTeamUniformEquipmentSceneUI() Failed to load scene[TeamUniformEquipmentSceneUI]", new object[0]);
			return teamUniformEquipmentSceneUI;
		}
		return teamUniformEquipmentSceneUI;
	}

	public TeamUniformEquipmentSceneUI InactiveTeamUniformEquipmentSceneUI()
	{
		return Inactive<TeamUniformEquipmentSceneUI>(11);
	}

	/// <summary>
	/// Equipment upgrade takes slot 10, the EquipUpgrade position.
	/// </summary>
	public EquipUpgradeSceneUI ActiveEquipUpgradeSceneUI()
	{
		EquipUpgradeSceneUI equipUpgradeSceneUI = Active<EquipUpgradeSceneUI>(10, new UIResc("EquipUpgradeSceneUI"), null, false, true);
		if (equipUpgradeSceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActiveEquipUpgradeSceneUI() Failed to load scene[EquipUpgradeSceneUI]", new object[0]);
			return equipUpgradeSceneUI;
		}
		return equipUpgradeSceneUI;
	}

	public EquipUpgradeSceneUI InactiveEquipUpgradeSceneUI()
	{
		return Inactive<EquipUpgradeSceneUI>(10);
	}

	/// <summary>
	/// Team ability uses slot 12, the last slot NewBases provides, at the Badge position.
	/// </summary>
	public TeamAbilitySceneUI ActiveTeamAbilitySceneUI()
	{
		TeamAbilitySceneUI teamAbilitySceneUI = Active<TeamAbilitySceneUI>(12, new UIResc("TeamAbilitySceneUI"), null, false, true);
		if (teamAbilitySceneUI == null)
		{
			Debug.LogErrorFormat("TeamManageSceneUI::ActiveTeamAbilitySceneUI() Failed to load scene[TeamAbilitySceneUI]", new object[0]);
			return teamAbilitySceneUI;
		}
		return teamAbilitySceneUI;
	}

	/// <summary>
	/// Matches ActiveTeamAbilitySceneUI by slot 12 and type.
	/// </summary>
	public TeamAbilitySceneUI InactiveTeamAbilitySceneUI()
	{
		return Inactive<TeamAbilitySceneUI>(12);
	}
}
