
namespace TeamManage
{
    /// <summary>
    /// 설정 정보
    /// </summary>
    public class PlayerSetInfo
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public PlayerSetInfo()
        {
            // The parameterless constructor starts from the same defaults as Initialize.
            Initialize();
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="sortType">정렬 타입</param>
        /// <param name="rosterType">보드 타입</param>
        public PlayerSetInfo(Equip.PlayerSortType sortType, Equip.RosterType rosterType)
        {
            // This constructor does not call Initialize, so filterType keeps its enum default
            // (value 0) rather than PosAll.
            this.sortType = sortType;
            this.rosterType = rosterType;
        }

        /// <summary>
        /// 정렬 타입
        /// </summary>
        public Equip.PlayerSortType sortType { get; private set; }

        /// <summary>
        /// 필터 타입
        /// </summary>
        public Equip.PlayerFilterType filterType { get; private set; }

        /// <summary>
        /// 보드 타입
        /// </summary>
        public Equip.RosterType rosterType { get; private set; }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Initialize()
        {
            // Defaults restored by Initialize: highest overall first, every position, roster A.
            sortType = Equip.PlayerSortType.HighOverall;
            filterType = Equip.PlayerFilterType.PosAll;
            rosterType = Equip.RosterType.RosterA;
        }

        /// <summary>
        /// 로스터 설정
        /// </summary>
        /// <param name="type">보드 타입</param>
        public void SetRosterType(Equip.RosterType type)
        {
            rosterType = type;
        }

        /// <summary>
        /// 정렬 설정
        /// </summary>
        /// <param name="type">정렬 타입</param>
        public void SetSortType(Equip.PlayerSortType type)
        {
            sortType = type;
        }

        /// <summary>
        /// 필터 설정
        /// </summary>
        /// <param name="type">필터 타입</param>
        public void SetFilterType(Equip.PlayerFilterType type)
        {
            filterType = type;
        }
    }
}
