namespace com.ootii.Messages
{
}

/// <summary>
/// Values are explicit with gaps (9 and 34 to 36 are unlisted), so casting an unlisted integer
/// gives an undefined member, and renumbering changes stored meanings.
/// </summary>
public enum ITEM_EFFECT_CATEGORY
{
    PlayerPack = 1,
    SkillPack = 2,
    GameMoneyPack = 3,
    Package = 4,
    Uniform = 5,
    TeamEquip = 6,
    PlayerEquip = 7,
    EQUIPMENT = PlayerEquip, // equipment items
    Skill = 8,
    Condition = 10,
    StaminaItem = 11, // 체력 포인트 아이템
    ExpItem = 12, // 경험치 아이템
    VersusTicket = 13, // 버서스 진입권
    SimulTicket = 14, // 시뮬 진입권
    QuickTicket = 15, // 퀵경기 진입권
    RouletteGoldItem = 16, // 룰렛 금화 1추첨권
    RouletteCashItem = 17,   // 룰렛 캐쉬 1추첨권
    TeamChange = 18, // 팀 체인지 아이템
    HomerunTicket = 19, // 홈런 더비 티켓 아이템
    TrainingHelpItem = 20, // 훈련 도우미 아이템
    TrainerItem = 21, // 트레이너 아이템
    ClubBuff = 22, // 클럽 버프 아이템
    TeamCheckPack = 23, // 편성확인 팩
    CapsuleCoin = 24, // 경품 뽑기 코인
    LegendContract = 25, // 레전드 계약서
    EnchantTrainer = 26, // 강화 트레이너
    TrainingPoint = 27, // 트레이닝 포인트
    StaffStyleChange = 28, // 스탭스타일 변경권
    SeasonCreateItem = 29, // 시즌전용선수 제작권
    PlayStyleChangeItem = 30, // 플레이 스타일 변경권
    EquipUpgradeItem = 31, // 교체장비 업그레이드 아이템
    StaffPack = 32, // 스탭 선진 팩
    RecruitTicket = 33, // 모집권
    PlayerPack_Select = 37, // 선수팩 선택형
    CardPack_TeamSelect = 38, // 팀선택형
    CardPack_Roster = 39, // 카드팩 로스터선택형
    GameMoney = 101, // 금화
    Cash = 102, //캐쉬
    Mileage = 103, // 마일리지
    UserPack = 104,
    PieceBox = 105,
    PlayerPiece = 106,
    ClubExp = 107,
    ClubGold = 108,
    FriendPoint = 109, // 친구 포인트

    OptionCardPack = 110, // 선택형 카드팩
    UserStaffPack = 111, // 유저 코치 카드팩
    CPIFreeCash = 998, // CPI Free 캐쉬
    /// <summary>
    /// It has no explicit value, so it is 999, one past CPIFreeCash.
    /// </summary>
    effect_none,
}
