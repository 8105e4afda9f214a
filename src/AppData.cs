/*
 * Brings up, refreshes and tears down the game's shared data managers, all reached through
 * Singleton<T>.Inst. Initialize passes the security flag from Config to GGSV, sets the default
 * server, installs the CYVERA card utility, loads tables and sound, then starts each content
 * manager in a fixed order and only then sets isValid. RegLoad forwards to the season, versus and
 * turn-versus managers, Update ticks the broadcast, notice and dynamic-event managers on each
 * call, and Destroy clears isValid before tearing managers down.
 */
using UnityEngine;


using Card;


/// <summary>
/// 데이터 저장소
/// 등록, 검색, 삭제 역할만 수행
/// </summary>
public static class AppData
{
	/// <summary>
	/// 시즌 세팅
	/// </summary>
	static Season.IConfig cfgSeason
	{
		// Builds a new config object on every read, so the one handed to SeasonManager comes from
		// Config.project at that moment; with the CYVERA type that AppConfig.Setting passes to
		// Config, the Config_CYVERA case is taken.
		get
		{
			// 프로젝트=>시즌
			switch (Config.project)
			{
				// Any project type without its own case falls back to the default season config.
				default: return new Season.DefaultConfig();

				case Config.ProjectType.CYVERA: return new Season.Config_CYVERA();
				case Config.ProjectType.SYVIZO: return new Season.Config_SYVIZO();
				case Config.ProjectType.NPB: return new Season.Config_NPB();
				case Config.ProjectType.CPBL: return new Season.Config_CPBL();
			}
		}
	}

	/// <summary>
	/// True only once Initialize has run to its end, and false again as soon as Destroy starts.
	/// </summary>
	public static bool isValid { get; private set; }

	/// <summary>
	/// 유저데이터 초기화
	/// </summary>
	public static bool Initialize()
	{
        // 투명성 플래그 적용
		GGSV.GgSvSet.isSecurity = Config.isSecurity;

        // 서버 셋업
        Net.GServer.OnDefault();

        // 유틸리티 구현체 설정
		Card.Utility.SetAdjustClass(new CYVERACardUtility());

        AppTables.Initialize();
		// Reading AppMaster.appMgr here creates the persistent AppManager object if it does not
		// exist yet, so sound is attached to it.
		AppSound.Initialize(AppMaster.appMgr.gameObject);
		
		// 컨텐츠 초기화
		{
            Singleton<CardManager>.Inst.Initialize(100);
            // The items come again with the login's load.
            Singleton<ItemManager>.Inst.Clear();
			Singleton<StaffManager>.Inst.Initialize();
			Singleton<RosterManager>.Inst.Initialize();
			Singleton<UserBase>.Inst.Initialize();
            // Reads cfgSeason here, so the season rules follow whichever project type Config holds
            // at initialization.
            Singleton<SeasonManager>.Inst.Initialize(cfgSeason);

			Singleton<VersusManager>.Inst.Initialize();
            Singleton<TurnVersusManager>.Inst.Initialize();
            Singleton<HomerunManager>.Inst.Initialize();
            Singleton<BannerManager>.Inst.Initialize();

            Singleton<ClubManager>.Inst.Initialize();
            Singleton<MissionDailyManager>.Inst.InitMissionDaily();
            Singleton<AchievementManager>.Inst.InitAchievementList();
            Singleton<TrophyRoomManager>.Inst.Initialize();

			Singleton<LegendManager>.Inst.Initialize();
            Singleton<GoodsManager>.Inst.Initialize();
            Singleton<RouletteManager>.Inst.Initialize();
            Singleton<MissionPackageManager>.Inst.Initialize();

            Singleton<NoticeMarkManager>.Inst.InitNoticeMarkManager();

			Singleton<DynamicEventManager>.Inst.Initialize();	
			Singleton<AuctionManager>.Inst.Initialize();

			Singleton<ScoutManager>.Inst.Initialize();
			Singleton<PlayerPieceManager>.Inst.Initialize();

            Singleton<EquipManager>.Inst.Initialize();

            MacroBlocker.Initialize();

            Singleton<TeamPowerManager>.Inst.Initialize();
        }

        // Set only after every manager above has been initialized; each path that returns from
        // Initialize returns true.
        isValid = true;

        return true;
	}
	
	/// <summary>
	/// Reg노드를 호출 (시즌 도메인에 의해 커스텀)
	/// </summary>
	public static void RegLoad()
	{
		Singleton<SeasonManager>.Inst.RegLoad();
		Singleton<VersusManager>.Inst.RegLoad();
        Singleton<TurnVersusManager>.Inst.RegLoad();
    }
	
	/// <summary>
	/// 파괴자
	/// </summary>
	public static void Destroy()
	{
		// Cleared before any teardown, so code checking isValid sees false while managers are
		// being destroyed.
		isValid = false;
		
        AppTables.Destroy();
		AppSound.Destroy();

        Singleton<CardManager>.Inst.Destroy();
		Singleton<StaffManager>.Inst.Destroy();
		Singleton<RosterManager>.Inst.Destroy();

        Singleton<SeasonManager>.Inst.Destroy();

		Singleton<VersusManager>.Inst.Destroy();
        Singleton<TurnVersusManager>.Inst.Destroy();
        Singleton<NoticeMarkManager>.Inst.Destroy();

		Singleton<DynamicEventManager>.Inst.Destroy();
        Singleton<GoodsManager>.Inst.Destroy();
        Singleton<RouletteManager>.Inst.Destroy();
        Singleton<MissionPackageManager>.Inst.Destroy();
		Singleton<AuctionManager>.Inst.Destroy();
		
		Singleton<ScoutManager>.Inst.Destroy();
		Singleton<PlayerPieceManager>.Inst.Destroy();
        // EquipManager is cleared rather than destroyed, matching how ItemManager is handled in
        // Initialize.
        Singleton<EquipManager>.Inst.Clear();

        Singleton<TrophyRoomManager>.Inst.Destroy();
        Singleton<TeamPowerManager>.Inst.Destroy();
	}
	
	/// <summary>
	/// 갱신자
	/// BroadCast 이벤트 매니저는 이곳에서 호출시켜준다 
	/// </summary>
	public static void Update()
	{
		// Each call ticks these four managers in this order.
		Singleton<BroadCastManager>.Inst.Update();
        Singleton<MissionNoticeManager>.Inst.Update();
        Singleton<ClubNoticeManager>.Inst.Update();
        Singleton<DynamicEventManager>.Inst.Update();
    }
	
}
