/*
 * Registers the game's data tables with the shared TableManager singleton, initializes them in one
 * pass, then refreshes state that depends on them. Most groups are registered through
 * TableRegister helpers and the rest by direct Register calls, and all of this happens before
 * TableManager.Initialize. Destroy undoes the setup through the same manager and also cleans up
 * PlayerSearch.
 */
using UnityEngine;
using App;
using jp.melbemex.sptable;

public static class AppTables
{
	/// <summary>
	/// Reflects the manager's own state; nothing in this class sets it.
	/// </summary>
	public static bool isValid { 
		get { return Singleton<TableManager>.Inst.isValid; }
	}

	public static bool Initialize() {
		TableRegister.OnMatchTBLs();
		TableRegister.OnTutorialTBLs();

		TableRegister.OnStringTBLs();
		TableRegister.OnCommonTBLs();
		TableRegister.OnChargeTBLs();

		TableRegister.OnMarketTBLs();
		TableRegister.OnRuleTBLs();
		TableRegister.OnPlayerDefineTBLs();
		TableRegister.OnManageTBLs();

		TableRegister.OnLegendTBLs();
		TableRegister.OnSeasonTBLs();

		TableRegister.OnVersusTBLs();
		TableRegister.OnTurnVersusTBLs();
		TableRegister.OnHomerunTBLs();

		TableRegister.OnMissionTBLs();

		TableRegister.OnClubTBLs();
		TableRegister.OnUIContentsTBLs();
		TableRegister.OnStaffTBLs();
		Singleton<TableManager>.Inst.Register(Singleton<GuideManagerTBL>.Inst);

		Singleton<TableManager>.Inst.Register(Singleton<ItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ItemExchangeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<FriendInviteTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonQuickMenuTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<QuickMenuBlockTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CapsuleDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CapsuleInfoTBL>.Inst);

		Singleton<TableManager>.Inst.Register(Singleton<BallSpeedTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<BallSkillRatioTBL>.Inst);
		
		Singleton<TableManager>.Inst.Register(Singleton<SituationPriorityTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SystemDefineTBL>.Inst);

		// Comes after every Register call above, so the manager initializes the full set at once.
		Singleton<TableManager>.Inst.Initialize();

		// These refreshes are placed after table initialization. The latency passed to
		// PacketChecker is read from SystemDefine at this point.
		CustomColor.Refresh();

        PacketChecker.Refresh(SystemDefine.NetworkLatencyTime);

		// Always true; none of the steps above reports a failure back to the caller.
		return true;
	}

	/// <summary>
	/// Tears down the tables first, then clears PlayerSearch.
	/// </summary>
	public static void Destroy() {
		Singleton<TableManager>.Inst.Destroy();

		PlayerSearch.Cleanup();
	}
}
