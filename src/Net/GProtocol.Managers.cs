/*
 * Short accessors that the other GProtocol handlers use to reach the singleton managers and the
 * user's daily data. Each getter reads Singleton Inst again on every access and keeps no reference
 * of its own, so handlers always see the current instance.
 */
namespace Net
{
    public static partial class GProtocol
    {
        private static SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
        /// <summary>
        /// This one goes through seasonMgr, so every read passes through the season manager's
        /// hrDerbyMgr field.
        /// </summary>
        private static Season.HRDerbyManager sHRDerbyMgr { get { return seasonMgr.hrDerbyMgr; } }
        private static ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
        private static VersusManager versusMgr { get { return Singleton<VersusManager>.Inst; } }
        private static TurnVersusManager turnVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }
        private static ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }
        private static EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }
        private static FriendManager friendMgr { get { return Singleton<FriendManager>.Inst; } }
        private static StaffManager staffMgr { get { return Singleton<StaffManager>.Inst; } }
        private static RouletteManager rouletteMgr { get { return Singleton<RouletteManager>.Inst; } }
        private static MissionDailyManager missionDailyMgr { get { return Singleton<MissionDailyManager>.Inst; } }
        private static CollectionManager collectionMgr { get { return Singleton<CollectionManager>.Inst; } }
        private static LegendManager legendMgr { get { return Singleton<LegendManager>.Inst; } }
        private static AchievementManager achievementMgr { get { return Singleton<AchievementManager>.Inst; } }
        private static MissionPackageManager missionPackageMgr { get { return Singleton<MissionPackageManager>.Inst; } }
        private static PlayerPieceManager playerPieceMgr { get { return Singleton<PlayerPieceManager>.Inst; } }
        private static DynamicEventManager dyncEventMgr { get { return Singleton<DynamicEventManager>.Inst; } }
        private static BroadCastManager broadCastMgr { get { return Singleton<BroadCastManager>.Inst; } }
        private static NoticeMarkManager noticeMarkMgr { get { return Singleton<NoticeMarkManager>.Inst; } }
        /// <summary>
        /// The three daily data are read from UserBase's fields on each access. If UserBase swaps
        /// in a new data object, the next read returns the new one.
        /// </summary>
        private static DailyData dailyData { get { return Singleton<UserBase>.Inst.dailyData; } }
        private static NewDailyData newDailyData { get { return Singleton<UserBase>.Inst.newDailyData; } }
        private static EventDailyData eventDailyData { get { return Singleton<UserBase>.Inst.eventDailyData; } }
    }
}
