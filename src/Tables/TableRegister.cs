/// <summary>
/// Registers the tables of each area with the TableManager; AppTables calls every On*TBLs and
/// registers a few more itself, then loads them all.
/// </summary>
public static class TableRegister
{
	/// <summary>
	/// Registers the thirty-two in-game match tables: AI constants and conditions, ball, camera,
	/// cheer sound, commentary, formation, game rule, speed, stadium, uniform, shadow and scale
	/// data. Every call passes the shared Singleton instance. SkillListTBL.GetData reads that same
	/// Inst, so whatever the manager loads into a registered instance is what the static accessors
	/// later see.
	/// </summary>
	public static void OnMatchTBLs()
	{
		// Each line resolves the TableManager singleton again and registers one table once. A
		// table left out of every On*TBLs method and out of AppTables is not registered by this
		// class.
		Singleton<TableManager>.Inst.Register(Singleton<AIBatterChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIBuntConditionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIDefenseChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIDefenseConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIPlayerChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIRunnerChangeConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIRunnerConditionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AIRunnerConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AISimulationDataTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<BallDataTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CameraDataTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CheerSoundTypeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommentatorListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommentatorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<DefenseFormationTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameCommonTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameConfigTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameRuleTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GameSpeedTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<GlobalConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<IngameDirectionConditionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<IngameDirectionConstTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<OverrunPathTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumMaterialTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumOptionColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StadiumTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamUniformTBL>.Inst);
		// The last four entries come after the alphabetical run above but are registered in the
		// same way as the rest.
		Singleton<TableManager>.Inst.Register(Singleton<AutoDefenseFormationTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AISituationTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<AnimationShadowTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ScaleDataTBL>.Inst);
	}

	/// <summary>
	/// Registers the eight tutorial tables: beginner care, in-game tutorial, completion reward,
	/// game config, info, pitching guide, roster lineup and step data.
	/// </summary>
	public static void OnTutorialTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<BeginnerCareTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInGameTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialCompleteRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialGameConfigTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialInfoTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialPitchingGuideTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialRosterLineupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TutorialStepTBL>.Inst);
	}

	/// <summary>
	/// Registers the five string tables: guide, player, staff roll, general and tip texts.
	/// </summary>
	public static void OnStringTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<StringGuideTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringPlayerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringStaffrollTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StringTipTBL>.Inst);
	}

	/// <summary>
	/// Registers the eleven common tables: broadcast, club and general slang, loading images, mail
	/// types, main banners, shop colours and images, popup images, sound groups and the sound list.
	/// </summary>
	public static void OnCommonTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<CommonBroadCastTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonClubSlangTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonLoadingImgTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonMailTypeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonMainBannerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonShopColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonShopImageTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CommonSlangTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PopupImageTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SoundGroupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SoundListTBL>.Inst);
	}

	/// <summary>
	/// Registers the six charge and shop tables: monthly, premium service types, premium, charge,
	/// and the direct shop define and list tables.
	/// </summary>
	public static void OnChargeTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<ChargeMonthTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ChargePremiumServicesTypeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ChargePremiumTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ChargeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ShopDirectDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ShopDirectListTBL>.Inst);
	}

	/// <summary>
	/// Registers the three market tables: common price, sale price range and search.
	/// </summary>
	public static void OnMarketTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<MarketCommonPriceTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MarketSalePriceRangeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MarketSearchTBL>.Inst);
	}

	/// <summary>
	/// Registers the nine rule tables: future, package, player market list and top, player option
	/// list and option, roster, team check and team item list.
	/// </summary>
	public static void OnRuleTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<RuleFutureTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePackageTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerMarketListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerMarketTopTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerOptionListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RulePlayerOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RuleRosterTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RuleTeamCheckTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<RuleTeamItemListTBL>.Inst);
	}

	/// <summary>
	/// Registers the twenty player definition tables: play style, emblem, enchant, kind,
	/// parameters, parts, pitch and its colours, position colour, id and penalty, signature and its
	/// colour, parts, position, pitcher report, synergy, the player table, and the skill grade and
	/// skill list tables.
	/// </summary>
	public static void OnPlayerDefineTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<PlayStyleTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineEmblemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineEnchantTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineKindTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineParamTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePartsItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePitchColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePitchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePositionColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePositionIdTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefinePositionPenaltyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineSignatureColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerDefineSignatureTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerPartsTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerPositionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerReportPitcherTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerSynergyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<PlayerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SkillGradeTBL>.Inst);
		// SkillListTBL.Initialize loads data/SkillList and returns false when the source cannot be
		// opened. Until it has run, SkillListTBL.GetData logs an error and returns null for every
		// ID.
		Singleton<TableManager>.Inst.Register(Singleton<SkillListTBL>.Inst);
	}

	/// <summary>
	/// Registers the forty-five management tables: skill change cost, equipment exchange, grade,
	/// list, parts, set and set effect, item costs, mix and exchange, enchant, inventory, level-up,
	/// piece, release, power ranking, rank-up, roster add, scout, trade, training, uniform spec and
	/// team ability data.
	/// </summary>
	public static void OnManageTBLs()
	{
		// SkillChangeCostTBL is registered in this group, while SkillListTBL and SkillGradeTBL are
		// registered with the player definitions. Each is registered once either way.
		Singleton<TableManager>.Inst.Register(Singleton<SkillChangeCostTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipExchangeListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipExchangePointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipGradeRelieveTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipPartsGradeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipSetEffectTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EquipSetTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ItemCostsTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ItemMixTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ItemExchangeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantEqualPlayerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantPerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantRestoreTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantStatUpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageEnchantTrainerTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageInventoryTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupExpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupGivePointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupNeedPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageLevelupResetPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManagePieceAddTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManagePlayerReleaseTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManagePowerRankingTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageRankUpBonusTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageRankUpStatUpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageRankUpStepTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageRosterAddTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageScoutOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageScoutSendTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageStaffReleaseTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradeCountTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradeOfferOverallTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradeOfferPlayerKindTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradeOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTradePlayerPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTrainingResetTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTrainingResultTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageTrainingStepTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ManageUniformSpecTBL>.Inst);
		// The four team ability tables close the management group.
		Singleton<TableManager>.Inst.Register(Singleton<TeamAbilityBMTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamAbilityCreateTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamAbilityLineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamAbilityTBL>.Inst);
	}

	/// <summary>
	/// Registers the three legend tables: launch, material and player list.
	/// </summary>
	public static void OnLegendTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<LegendLaunchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<LegendMaterialTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<LegendPlayerListTBL>.Inst);
	}

	/// <summary>
	/// Registers the thirty season tables: action point and its rewards, all-star, home run event,
	/// mission, pennant race and post-season rewards, player reward and stat-up, post-season,
	/// schedule, difficulty setting, spec, streak record, team lineup, award points, default
	/// stat-up, game mission and combo reward, game reward item, and pitching and batting guides.
	/// </summary>
	public static void OnSeasonTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<SeasonActionPointRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonActionPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAllStarBonusRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAllStarDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunAITBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunNumberRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonHomerunTournamentTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonMissionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPennantRaceRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPlayerRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPlayerUpStatTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPostSeasonRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPostSeasonTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonScheduleTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonSettingDifficultTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonSpecTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonStreakRecordTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonTeamLineupTBL>.Inst);
		// The award point tables for closers, fielders, relievers and starters, and the entries
		// after them, come after the alphabetical run. They are registered like the rest.
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAwardPointCloserTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAwardPointFielderTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAwardPointRelieferTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonAwardPointStarterTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonDefaultUpStatTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonGameMissionComboRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonGameMissionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonGameRewardItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonPitchingGuideTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<SeasonBattingGuideTBL>.Inst);
	}

	/// <summary>
	/// Registers the nine versus tables: define, emoticon, game buff, game result item, weekly
	/// results in both reward tables, today's match, user group point and user manage.
	/// </summary>
	public static void OnVersusTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<VersusDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusEmoticonTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusGameBuffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusGameResultItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusNewWeeklyResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusTodayMatchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusUserGroupPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusUserManageTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<VersusWeeklyResultRewardTBL>.Inst);
	}

	/// <summary>
	/// Registers the two turn versus tables: point result items and active point grades.
	/// </summary>
	public static void OnTurnVersusTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<TurnVersusPointResultItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TurnVersusActivePointGradeTBL>.Inst);
	}

	/// <summary>
	/// Registers the eight home run mode tables: buff items, crash, distance and goal points,
	/// define, special balls, and game and weekly result rewards. These are separate from the
	/// season home run tables registered in OnSeasonTBLs.
	/// </summary>
	public static void OnHomerunTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<HomerunBuffItemTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunCrashPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunDistancePointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunGameResultRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunGoalPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunSpecialBallTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<HomerunWeeklyResultRewardTBL>.Inst);
	}

	/// <summary>
	/// Registers the fourteen mission and gift tables: accumulated, daily, event and new daily
	/// gifts, collections and their list, mileage reset, achievements, club daily and weekly
	/// missions, daily and new daily missions, the platform achievement table, and trophies.
	/// </summary>
	public static void OnMissionTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<AccumulateGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CollectionListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<CollectionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<DailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<EventGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MileageResetTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionAchievementTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionClubDailyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionClubWeeklyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionDailyTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<MissionGoogleAchTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<NewDailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<NewDailyMissionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TrophyTBL>.Inst);
	}

	/// <summary>
	/// Registers the twenty-one club tables: added daily gift, authority, battle define, point,
	/// bonus ratio, point and ranking rewards, buffs and buff slots, change, daily gift, define,
	/// emblem back skins, level-up, occupation, and club versus action point, result point and
	/// stadium data.
	/// </summary>
	public static void OnClubTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<ClubAddDailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubAuthorityTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBattleDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBattlePointBonusRatioTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBattlePointRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBattlePointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBattleRankingRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBuffSlotTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubBuffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubChangeTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubDailyGiftTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubEmblemBackSkinTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubLevelUpTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyBuffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyDefineTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyInfoTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubOccupyRankRewardTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubVersusActionPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubVersusResultPointTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ClubVersusStadiumTBL>.Inst);
	}

	/// <summary>
	/// Registers the ten UI content tables: app moves, contents and team colours, team creation
	/// list, nation and player defaults, team groups, team list and label options.
	/// </summary>
	public static void OnUIContentsTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<AppMoveTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<ContentsColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamColorTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreateListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreateNationTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreatePlayerDefaultTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamCreatePlayerNormalTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamGroupTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<TeamListTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<UILabelOptionTBL>.Inst);
	}

	/// <summary>
	/// Registers the six staff tables: kind definitions, stats, the staff table, and trade count,
	/// option and rate data.
	/// </summary>
	public static void OnStaffTBLs()
	{
		Singleton<TableManager>.Inst.Register(Singleton<StaffDefineKindTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffStatTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffTradeCountTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffTradeOptionTBL>.Inst);
		Singleton<TableManager>.Inst.Register(Singleton<StaffTradePerTBL>.Inst);
	}
}
