using System;
using System.Collections.Generic;

namespace Net {
    /// <summary>
    /// 게임서버와의 패킷 정의
    /// </summary>
    public static partial class GProtocol {
        /// <summary>
        /// 장비 강화 상세 정보
        /// </summary>
        public partial class EquipExpUpResultInfo {
            /// <summary>
            /// 재료로 사용된 장비를 추가한다.
            /// </summary>
            /// <param name="itemID"></param>
            public void AddDelItemID(int itemID) {
                // delItemIDs is created on the first add, so it stays null when no materials were
                // recorded. Repeated IDs are kept as separate entries.
                if (null == delItemIDs)
                    delItemIDs = new List<int>();

                delItemIDs.Add(itemID);
            }
        }

        public class DeleteItemInfo {
            public int itemID;
            public int count;

            public DeleteItemInfo(int _itemID, int _count) {
                this.itemID = _itemID;
                this.count = _count;
            }
        }

        /// <summary>
        /// 장비 초월 상세 정보
        /// </summary>
        public class EquipTranscendResultInfo {
            public EquipTranscendResultInfo() { 
                
            }
            /// <summary>
            /// 초월 후 변경된 장비 정보
            /// </summary>
            public EquipBase eqBase {
                get;
                private set;
            }

            /// <summary>
            /// 장비 초월 여부
            /// </summary>
            public bool isSuccess {
                get {
                    // Any nonzero enchantResult counts as success, because the field is a byte and
                    // can't be negative.
                    return 0 < this.enchantResult;
                }
            }

            /// <summary>
            /// 초월 후 변경된 장비의 ItemID
            /// </summary>
            public int resultItemID {
                get {
                    // Returns 0 until SetEquipBase has been called with a non-null value, so 0
                    // means "no result equipment" rather than a real ItemID.
                    if (null == eqBase)
                        return 0;
                    return this.eqBase.itemID;
                }
            }

            /// <summary>
            /// 사용된 재료 아이템 정보
            /// </summary>
            public List<DeleteItemInfo> delItemInfos;
            /// <summary>
            /// 해당 결과 정보가 유효한 데이터인지 여부
            /// </summary>
            public bool isValid {
                get {
                    // Valid only once SetEquipBase has been given a non-null value and
                    // AddDelItemID has been called at least once, because delItemInfos is created
                    // on the first add.
                    return (null != eqBase && null != delItemInfos);
                }
            }


            /// <summary>
            /// This is the raw result byte read by isSuccess, and any value above 0 means success.
            /// </summary>
            public byte enchantResult;
            public int orgItemID;

            /// <summary>
            /// 초월 후 변경된 장비 정보를 설정한다.
            /// </summary>
            /// <param name="_eqBase"></param>
            public void SetEquipBase(EquipBase _eqBase) {
                // Passing null here makes isValid false again and makes resultItemID 0.
                eqBase = _eqBase;
            }

            /// <summary>
            /// 재료로 사용된 장비를 추가한다.
            /// </summary>
            /// <param name="itemID"></param>
            public void AddDelItemID(int itemID, int itemCount) {
                // Wraps the ID and count in a new DeleteItemInfo and uses the same lazy list as
                // the other overload.
                this.AddDelItemID(new DeleteItemInfo(itemID, itemCount));
            }

            /// <summary>
            /// 재료로 사용된 장비를 추가한다.
            /// </summary>
            /// <param name="addItem"></param>
            public void AddDelItemID(DeleteItemInfo addItem) {
                // The list is created on the first add, so delItemInfos stays null for a transcend
                // that used no materials. Readers must handle null.
                if (null == delItemInfos)
                    delItemInfos = new List<DeleteItemInfo>();

                // Entries are appended as given. Duplicate item IDs are neither merged nor summed.
                delItemInfos.Add(addItem);
            }
        }

        public class TranscendItemInfo
        {
            public int uID;
            public int itemID;
            public int count;
        }


        public struct QuitUserInfo
        {
            /// <summary>
            /// btExile is a raw byte flag from the server.
            /// </summary>
            public byte    btExile;
            public int     userKey;
            public string  userName;
        }   
    }

    /// <summary>
    /// 업적 완료 검사 구조체
    /// </summary>
    public class AchievementCheckInfo {
        public int uID;
        public int count;
        public int level;
    }

    /// <summary>
    /// 사용된 아이템 정보
    /// </summary>
    public class UseItemInfo {
        /// <summary>
        /// 사용된 아이템 정보
        /// </summary>
        public ItemData itemData { get; private set; }
        /// <summary>
        /// 사용된 아이템 개수
        /// </summary>
        public int useCount { get; private set; }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="itemData"></param>
        /// <param name="useCount"></param>
        public UseItemInfo(ItemData itemData, int useCount) {
            this.itemData = itemData;
            // useCount is stored as given. Zero or negative values are not rejected.
            this.useCount = useCount;
        }
    }

    /// <summary>
    /// 선수 장비 관련 변경사항
    /// </summary>
    public class PlayerEquipResultInfo {
        /// <summary>
        /// 선수 장비가 변경된 선수 정보
        /// </summary>
        public PlayerBase player { get; private set; }
        /// <summary>
        /// 장착 및 해제에서 사용된 아이템 정보
        /// </summary>
        public UseItemInfo useItem { get; private set; }
        /// <summary>
        /// 장착 해제된 장비 아이템 ID 정보
        /// </summary>
        public List<int> lstUnequipItemID { get; private set; }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="player"></param>
        public PlayerEquipResultInfo (PlayerBase player) {
            // player is not null-checked here. The equip and unequip methods dereference it and
            // would throw on null.
            this.player = player;
            this.useItem = null;
            this.lstUnequipItemID = new List<int>();
        }

        /// <summary>
        /// 장비 아이템 장착 정보를 설정한다.
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="itemData"></param>
        public void SetEquipItem(int itemType, ItemData itemData) {
            // A null itemData is ignored. The player's equipment and useItem both stay as they
            // were.
            if (null != itemData) {
                // The player object is changed in place here, before useItem is recorded.
                this.player.OnEquip((EquipType)itemType, itemData.nItemID);

                // Each call replaces useItem, so only the last equipped item is kept, always with
                // a use count of 1.
                this.useItem = new UseItemInfo(itemData, 1);
            }
        }

        /// <summary>
        /// 장비 해제 정보를 설정한다.
        /// </summary>
        /// <param name="itemType"></param>
        /// <param name="itemID"></param>
        public void SetUnEquipItem(int itemType, int itemID) {
            // The constructor always creates lstUnequipItemID, so this branch runs on every call.
            // The player is updated before the ID is recorded.
            if (null != this.lstUnequipItemID)
            {
                this.player.OnUnEquip((EquipType)itemType);

                // Every call appends, so unequipping twice records the item ID twice.
                this.lstUnequipItemID.Add(itemID);
            }
        }

        /// <summary>
        /// Equips on the player only. Unlike SetEquipItem, it records nothing in useItem.
        /// </summary>
        public void OnEquip(int itemType, EquipBase eqBase) {
            if (null != eqBase) {
                this.player.OnEquip((EquipType)itemType, eqBase.itemID);
            }
        }

        /// <summary>
        /// Does the same as SetUnEquipItem: it unequips on the player and appends the ID to
        /// lstUnequipItemID.
        /// </summary>
        public void UnEquip(int itemType, int itemID) {
            if (null != this.lstUnequipItemID) {
                this.player.OnUnEquip((EquipType)itemType);

                this.lstUnequipItemID.Add(itemID);
            }
        }
    }

    /// <summary>
    /// 선수 스킬 관련 변경사항
    /// </summary>
    public class PlayerSkillResultInfo {
        public PlayerSkillResultInfo(PlayerBase player) {
            this.player = player;

            // oldSkill stays 0 until SetSkill runs.
            this.oldSkill = 0;
        }

        /// <summary>
        /// 스킬이 변경된 선수 정보
        /// </summary>
        public PlayerBase player {
            get;
            private set;
        }
        /// <summary>
        /// 이전 스킬 UID
        /// </summary>
        public int oldSkill {
            get;
            private set;
        }

        /// <summary>
        /// 선수의 스킬을 변경한다.
        /// </summary>
        /// <param name="skillID"></param>
        public void SetSkill(int skillID) {
            // The current skill must be read before it is overwritten below. Calling SetSkill
            // twice keeps only the skill held just before the second call.
            this.oldSkill = player.skillUID;

            // This writes to the shared PlayerBase instance, not to a copy.
            player.skillUID = skillID;
        }
    }

    /// <summary>
    /// 선수 기록 관련 변경사항
    /// </summary>
    public class PlayerRecordInfo {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="player"></param>
        public PlayerRecordInfo(PlayerBase player) {
            this.player = player;

            // All three records stay null until SetRecord is called, so readers must null-check
            // each one.
            this.seasonRecord = null;
            this.actionRecord = null;
            this.simulRecord = null;
        }

        /// <summary>
        /// 기록이 변경된 선수 정보
        /// </summary>
        public PlayerBase player {
            get;
            private set;
        }

        /// <summary>
        /// 시즌 기록
        /// </summary>
        public IRecord seasonRecord {
            get;
            private set;
        }
        /// <summary>
        /// 일반 기록
        /// </summary>
        public IRecord actionRecord {
            get;
            private set;
        }
        /// <summary>
        /// 모의 기록
        /// </summary>
        public IRecord simulRecord {
            get;
            private set;
        }

        /// <summary>
        /// Replaces all three records together. Pass the current value for any record that should
        /// not change.
        /// </summary>
        public void SetRecord(IRecord seasonRecord, IRecord actionRecord, IRecord simulRecord) {
            this.seasonRecord = seasonRecord;
            this.actionRecord = actionRecord;
            this.simulRecord = simulRecord;
        }
    }

    /// <summary>
    /// 친구 선물 정보
    /// </summary>
    public class FriendsGiftInfo {
        /// <summary>
        /// 감사 쪽지를 보낸 친구 리스트
        /// </summary>
        public List<FriendData> friends;
        /// <summary>
        /// 선물 받기 남은 횟수
        /// </summary>
        public int giftCount;
        public long remainMileage;
        /// <summary>
        /// 유효성 검사
        /// </summary>
        public bool isValid { 
            // A null or empty friend list makes the result invalid, whatever giftCount and
            // remainMileage hold.
            get { return (null != friends && 0 < friends.Count); }
        }
    }

    public class GameModeLobbyInfo {
        public VersusLobbyInfo versusInfo;
        public HomerunLobbyInfo homerunInfo;
        public TurnVersusLobbyInfo turnVersusInfo;

        /// <summary>
        /// All three sub-infos are created here, so none of them is null right after construction.
        /// </summary>
        public GameModeLobbyInfo() {

            versusInfo = new VersusLobbyInfo();
            homerunInfo = new HomerunLobbyInfo();
            turnVersusInfo = new TurnVersusLobbyInfo();
        }
    }

    public class VersusLobbyInfo {
        #region M83_대전_개편사항_20161125
        public ExpireTimer expireTime;
        public int actionRanking;
        public int simulRanking;
        public int nActionRankPoint;
        public int nSimulRankPoint;
        public byte btActionPlaying;
        public byte btSimulPlaying;
        public byte isActionEvent;
        public byte isSimulEvent;

        public VersusLobbyInfo() {
            // expireTime is created up front so readers don't need a null check. The two ranking
            // fields and the playing flags keep their default of 0.
            expireTime = new ExpireTimer();
            nActionRankPoint = 0;
            nSimulRankPoint = 0;
            isActionEvent = 0;
            isSimulEvent = 0;

        }

        public bool isActionPlaying {
            get {
                // The server sends a byte flag, and any nonzero value means playing.
                return 0 < btActionPlaying;
            }
        }
        public bool isSimulPlaying {
            get {
                return 0 < btSimulPlaying;
            }
        }
        #endregion
    }

    public class HomerunLobbyInfo {
        #region M83_대전_개편사항_20161125
        public ExpireTimer expireTime;
        public int nRank;
        public int nPoint;
        public byte isEvent;

        public HomerunLobbyInfo() {
            // Every field starts at 0, and expireTime starts as a fresh timer.
            expireTime = new ExpireTimer();
            nRank = 0;
            nPoint = 0;
            isEvent = 0;
        }
        #endregion
    }

    public class TurnVersusLobbyInfo {
        #region M83_대전_개편사항_20161125
        public ExpireTimer expireTime;
        public int nActivePoint;
        public byte btTurnCount;
        public byte isEvent;
        public TurnVersusLobbyInfo() {
            // Every field starts at 0, and expireTime starts as a fresh timer.
            this.expireTime = new ExpireTimer();

            this.nActivePoint = 0;
            this.btTurnCount = 0;
            this.isEvent = 0;
        }
        #endregion
    }

    /// <summary>
    /// 상점 품목 구매 결과 정보
    /// </summary>
    public class GoodsBuyData {
        /// <summary>
        /// 상품 ID
        /// </summary>
        public int goodsID;
        /// <summary>
        /// 상품 목록 중 슬롯 인덱스 (기존:itemIndex)
        /// </summary>
        public byte slotIndex;

        /// <summary>
        /// 구매 후 남은 금액
        /// </summary>
        public long remainPoint;
        /// <summary>
        /// 구매 후 남은 캐쉬 금액
        /// </summary>
        public long remainCash;

        /// <summary>
        /// 구매 후 남은 포인트 금액
        /// </summary>
        public long remainMileage;
        /// <summary>
        /// 구매 후 남은 클럽골드 금액
        /// </summary>
        public long remainClubGold;

        public int remainTrainingPoint;

        /// <summary>
        /// 인벤 아이템 UID (기존:itemuid)
        /// </summary>
        public int itemInvenUID;
        /// <summary>
        /// (itemid)
        /// </summary>
        public int itemUID;
        /// <summary>
        /// 구매 후 결과로 얻은 아이템 개수 (itemCount)
        /// </summary>
        public int itemCount;
        /// <summary>
        /// 유효 기간
        /// </summary>
        public int expireTime;

        public GoodsBuyData() {
            remainPoint = remainCash = remainMileage = remainClubGold = -1;
        }
    }
    /// <summary>
    /// 아이템 사용 결과 정보
    /// </summary>
    public class ItemUseInfo {
        /// <summary>
        /// 아이템 사용 ID(==goodsID)
        /// </summary>
        public int useItemID;
        /// <summary>
        /// 사용 아이템 갯수(==itemCount/itemCnt)
        /// </summary>
        public int useCount;
        /// <summary>
        /// 사용 후 남은 갯수
        /// </summary>
        public int remainCount;

        public ItemUseInfo() {
            this.useItemID = 0;
            this.useCount = 0;
            this.remainCount = 0;
        }
        public bool isValid {
            get {
                // Only a positive useItemID counts as valid. Zero, the constructor default, means
                // nothing was used.
                return 0 < useItemID;
            }
        }
    }

    /// <summary>
    /// 카드 팩 오픈 정보
    /// </summary>
    public class CardOpenInfo {
        /// <summary>
        /// 오픈한 카드팩 아이템ID
        /// </summary>
        public int openItemID;
        /// <summary>
        /// 획득한 등번호 (기존:selptarr)
        /// </summary>
        public List<PlayerBase> obtainCards;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="capacity"></param>
        public CardOpenInfo(int capacity=2) {
            // capacity only sizes the list at the start and does not cap it. A negative capacity
            // makes the List constructor throw ArgumentOutOfRangeException.
            this.openItemID    = 0;
            this.obtainCards   = new List<PlayerBase>(capacity);
        }
        /// <summary>
        /// 유효 여부
        /// </summary>
        public bool isValid {
            get {
                // Throws NullReferenceException if the public obtainCards field has been set to
                // null.
                return 0 < obtainCards.Count;
            }
        }
    }

    public class ItemOpenInfo
    {
        /// <summary>
        /// 라운드 패키지 타입
        /// </summary>
        public byte packageType;
        /// <summary>
        /// 오픈한 카드팩 아이템ID
        /// </summary>
        public int openItemID;
        /// <summary>
        /// 획득한 아이템
        /// </summary>
        public ItemUnitsEx obtainItems;
        /// <summary>
        /// 변경된 포인트
        /// </summary>
        public long remainPoint;
        /// <summary>
        /// 변경된 캐쉬
        /// </summary>
        public long remainCash;
        /// <summary>
        /// 변경된 마일리지
        /// </summary>
        public long remainMileage;
        /// <summary>
        /// 변경된 트레이닝 포인트
        /// </summary>
        public int remainTrainingPoint;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="capacity"></param>
        public ItemOpenInfo(int capacity = 2) {
            // remainTrainingPoint is not assigned here and keeps its default of 0.
            this.packageType    = 0;
            this.openItemID     = 0;
            this.obtainItems    = new ItemUnitsEx(capacity);
            this.remainPoint    = 0;
            this.remainCash     = 0;
            this.remainMileage  = 0;
        }
        /// <summary>
        /// 유효 여부
        /// </summary>
        public bool isValid {
            get {
                // The result is valid only when at least one item was obtained. It throws if
                // obtainItems has been set to null.
                return 0 < this.obtainItems.count;
            }
        }
    }

    /// <summary>
    /// 교환 상품 구매 정보
    /// </summary>
    public class ExchangeItemInfo {
        /// <summary>
        /// 교환 상품의 UID (구버전:PID)
        /// </summary>
        public int nExchangeUID;
        /// <summary>
        /// 상품 수량 (기존:cnt)
        /// </summary>
        public int nCount;
    }

    /// <summary>
    /// 이벤트 교환 상품 아이템 정보
    /// </summary>
    public class ExchangeEventItemInfo {
        /// <summary>
        /// 출력 순서 (기존:grade)
        /// </summary>
        public int nSeq;
        /// <summary>
        /// 이벤트 종료까지 남은 시간(초)
        /// </summary>
        public int nRemainSecond;
        /// <summary>
        /// 보상 아이템
        /// </summary>
        public int nRewardItem;
        /// <summary>
        /// 교환 가능 횟수
        /// </summary>
        public int nMaxCount;
        /// <summary>
        /// 교환에 사용하는 금액
        /// </summary>
        public int nCost;
        /// <summary>
        /// 교환한 횟수
        /// </summary>
        public int nCount;
        /// <summary>
        /// 교환에 사용할 아이템 UID
        /// </summary>
        public int[] nMatItemUID = new int[4];
        /// <summary>
        /// 교환에 사용할 아이템 수량
        /// </summary>
        public int[] nMatItemCount = new int[4];
    }

    /// <summary>
    /// 교환 가능 상품 리스트
    /// </summary>
    public class ExchangeInfo {
        /// <summary>
        /// Both lists start empty, not null, so they can be iterated without a check.
        /// </summary>
        public List<ExchangeItemInfo> Itemlist = new List<ExchangeItemInfo>();
        /// <summary>
        /// 이벤트 상품(슬롯) 리스트
        /// </summary>
        public List<ExchangeEventItemInfo> eventItemlist = new List<ExchangeEventItemInfo>();
    }

    /// <summary>
    /// 교환 가능 상품 교환 결과
    /// </summary>
    public class ExchangeResultInfo {
        /// <summary>
        /// 교환 상품의 UID (구버전:PID)
        /// </summary>
        public int nExchangeUID;
        /// <summary>
        /// 상품 수량 (기존:cnt)
        /// </summary>
        public int nExchangeCount;
        /// <summary>
        /// 아이템 보상 UID
        /// </summary>
        public int nRewardItemUID;
        /// <summary>
        /// 교환 후 남은 골드
        /// </summary>
        public long nRemainGold;
        /// <summary>
        /// 교환에 사용한 아이템 UID (구버전:useItem)
        /// </summary>
        public int[] nMatItemUID = new int[4];
        /// <summary>
        /// 교환에 사용한 아이템 수량 (구버전:useItemCount)
        /// </summary>
        public int[] nMatItemCount = new int[4];
        /// <summary>
        /// 교환에 사용한 인벤 아이템 ID
        /// </summary>
        public int[] nMatItemInvenID = new int[4];
    }

    /// <summary>
    /// 우편함 수령 결과
    /// </summary>
    public class MailRecvInfo {
        /// <summary>
        /// totalCount is the count reported by the server and is kept apart from lstMail.Count. It
        /// can be larger when only part of the mail is in this reply.
        /// </summary>
        public MailRecvInfo(int totalCount, int capacity) {
            this.totalCount     = totalCount;
            this.lstMail        = new List<MailData>(capacity);
        }
        /// <summary>
        /// 우편의 총 갯수
        /// </summary>
        public int          totalCount { get; private set; }
        /// <summary>
        /// 우편 정보 리스트
        /// </summary>
        public List<MailData> lstMail   { get; private set; }
        public void Add(MailData data) {
            // Entries are appended in order with no check for duplicates.
            this.lstMail.Add(data);
        }
    }

    /// <summary>
    /// 우편함 개봉 결과
    /// </summary>
    public class MailOpenInfo {
        /// <summary>
        /// Every collection is created here, so the lists and item sets are never null.
        /// obtainTrainingPoint and remainTrainingPoint keep their default of 0.
        /// </summary>
        public MailOpenInfo() {
            this.openMailUIDs           = new List<int>();
            this.obtainItems            = new ItemUnitsEx();
            this.obtainPlayers          = new List<PlayerBase>();
            this.obtainEquips           = new List<EquipBase>();
            this.obtainStaffs           = new List<StaffBase>();
            // The Show* collections are separate instances from the obtain* ones. The Add methods
            // below fill only the obtain* collections, so the Show* ones must be filled elsewhere.
            this.ShowobtainItems        = new ItemUnitsEx();
            this.ShowobtainPlayers      = new List<PlayerBase>();
            this.ShowobtainStaffs       = new List<StaffBase>();

            this.invenItemCount         = 0;

            this.obtainPoint            = 0;
            this.obtainCash             = 0;
            this.obtainMileage          = 0;

            this.remainPoint            = 0;
            this.remainCash             = 0;
            this.remainMileage          = 0;
        }
        /// <summary>
        /// 개봉한 우편 UID
        /// </summary>
        public List<int> openMailUIDs   { get; private set; }
        /// <summary>
        /// 획득한 아이템
        /// </summary>
        public ItemUnitsEx obtainItems  { get; private set; }
        /// <summary>
        /// 획득한 전력 (기존:selptarr)
        /// </summary>
        public List<PlayerBase> obtainPlayers { get; private set; }
        /// <summary>
        /// 획득한 장비 (기존:selqparr)
        /// </summary>
        public List<EquipBase> obtainEquips { get; private set; }
        /// <summary>
        /// 획득한 스태프
        /// </summary>
        public List<StaffBase> obtainStaffs { get; private set; }

        /// <summary>
        /// 연출에 출력할 아이템 (획득한 아이템에서 캐쉬 제거된 정보)
        /// </summary>
        public ItemUnitsEx ShowobtainItems { get; private set; }
        /// <summary>
        /// These are shown-only counterparts of obtainPlayers and obtainStaffs, and they start
        /// empty.
        /// </summary>
        public List<PlayerBase> ShowobtainPlayers { get; private set; }
        public List<StaffBase> ShowobtainStaffs { get; private set; }
        /// <summary>
        /// 획득 후 아이템 개수
        /// </summary>
        public int      invenItemCount  { get; private set; }

        /// <summary>
        /// 획득한 골드
        /// </summary>
        public long     obtainPoint     { get; private set; }
        /// <summary>
        /// 획득한 캐쉬
        /// </summary>
        public long     obtainCash      { get; private set; }
        /// <summary>
        /// 획득한 마일리지
        /// </summary>
        public long     obtainMileage   { get; private set; }
        /// <summary>
        /// 획득한 트레이닝 포인트
        /// </summary>
        public int      obtainTrainingPoint { get; private set; }

        /// <summary>
        /// 골드
        /// </summary>
        public long     remainPoint     { get; private set; }
        /// <summary>
        /// 캐쉬
        /// </summary>
        public long     remainCash      { get; private set; }
        /// <summary>
        /// 마일리지
        /// </summary>
        public long     remainMileage   { get; private set; }

        /// <summary>
        /// 트레이닝 포인트
        /// </summary>
        public int      remainTrainingPoint { get; private set; }

        /// <summary>
        /// 개봉한 우편 UID 추가
        /// </summary>
        /// <param name="mailUID"></param>
        public void AddOpenMailUID(int mailUID){
            // Duplicate mail UIDs are not filtered out.
            this.openMailUIDs.Add(mailUID);
        }

        /// <summary>
        /// 획득한 아이템 추가
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="itemCount"></param>
        public void AddObtainItem(int itemID, int itemCount) {
            // Each call adds a new unit, even when the same itemID has already been added.
            this.obtainItems.Add( new ItemUnitEx(itemID, itemCount) );
        }
        /// <summary>
        /// 획득한 전력 추가
        /// </summary>
        /// <param name="player"></param>
        public void AddObtainPlayer(PlayerBase player) {
            this.obtainPlayers.Add(player);
        }
        /// <summary>
        /// 획득한 장비 추가
        /// </summary>
        /// <param name="eqBase"></param>
        public void AddObtainEquip(EquipBase eqBase) {
            this.obtainEquips.Add(eqBase);
        }
        /// <summary>
        /// 획득한 스태프 추가
        /// </summary>
        /// <param name="staff"></param>
        public void AddObtainStaff(StaffBase staff) {
            this.obtainStaffs.Add(staff);
        }

        /// <summary>
        /// 획득 후 아이템 개수
        /// </summary>
        /// <param name="count"></param>
        public void SetInvenItemCount(int count) {
            this.invenItemCount = count;
        }

        /// <summary>
        /// 획득한 화폐 결과 설정
        /// </summary>
        /// <param name="glod"></param>
        /// <param name="cash"></param>
        /// <param name="mileage"></param>
        public void SetObtainMoney(long glod, long cash, long mileage, int trainingPoint) {
            // These are the amounts gained from the opened mail, not balances. SetRamainMoney
            // holds the balances after opening.
            this.obtainPoint    = glod;
            this.obtainCash     = cash;
            this.obtainMileage  = mileage;
            this.obtainTrainingPoint = trainingPoint;
        }

        /// <summary>
        /// 변경된 화폐 정보
        /// </summary>
        /// <param name="glod"></param>
        /// <param name="cash"></param>
        /// <param name="mileage"></param>
        /// <param name="trainingPoint"></param>
        public void SetRamainMoney(long glod, long cash, long mileage, int trainingPoint) {
            // These are the balances after opening, not the amounts gained. SetObtainMoney holds
            // the gains.
            this.remainPoint    = glod;
            this.remainCash     = cash;
            this.remainMileage  = mileage;
            this.remainTrainingPoint = trainingPoint;
        }
    }

    /// <summary>
    /// 전력 아이템 교환 결과
    /// </summary>
    public class PieceExchangeResultInfo {
        /// <summary>
        /// 해당 재료 아이템 번호
        /// </summary>
        public byte slotNo;
        /// <summary>
        /// 차감된 골드(교환하기 위해 낸 골드)
        /// </summary>
        public int useGold;      
        /// <summary>
        /// 남은 골드(사용후)
        /// </summary>
        public long remainGold; 
        /// <summary>
        /// 획득한 선수의 UID
        /// </summary>
        public int playerUID;    
        /// <summary>
        /// 획득한 선수의 강화 단계
        /// </summary>
        public byte btEnchant;   
        /// <summary>
        /// 획득한 선수의 등급
        /// </summary>
        public byte btRank;      
        /// <summary>
        /// 획득한 선수의 플레이 스타일
        /// </summary>
        public byte btPlayStyle;


        public long playerPrice;
        /// <summary>
        /// 사용한 전력 아이템 개수
        /// </summary>
        public ushort usePiece;  
    }

    /// <summary>
    /// 서버/클라이언트 통신 결과
    /// </summary>
	public struct Result
    {
        public Result(uint code)
        {
            this.code = code;
        }

        /// <summary>
        /// The int is reinterpreted as uint, so negative values wrap. For example, -1 becomes
        /// 0xFFFFFFFF, which reads back as server 65535 and client 65535.
        /// </summary>
        public Result(int code) : this((uint)code)
        {

        }


        public Result(ushort server, ushort client)
        {
            // The client code goes in the high 16 bits and the server code in the low 16. For
            // example, Result(3, 1) gives code 0x00010003 (65539), so server reads 3 and client
            // reads 1.
            this.code = ((uint)client << 16) | server;
        }

        public ushort server
        {
            // The cast to ushort keeps only the low 16 bits.
            get { return (ushort)(code); }
        }

        public ushort client
        {
            // Shifting right by 16 leaves only the half written from the client argument.
            get { return (ushort)(code >> 16); }
        }

        public bool isOK
        {
            // Both halves must be zero. Failed and Locked have a zero server half, so isServerOK
            // is true for them while isOK is false.
            get {  return 0 == this.code; }
        }

        public bool isServerOK
        {
            get { return 0 == this.server; }
        }

        public bool isClientOK
        {
            get { return 0 == this.client; }
        }

        public static Result OK {
            get { return new Result(0); }
        }

        public static Result Failed {
            // Failed and Locked differ only in the client half (1 versus 2), so compare code or
            // client to tell them apart, not isServerOK.
            get { return new Result(0, 1); }
        }

        public static Result Locked {
            get { return new Result(0, 2); }
        }

        public string ToString() {
            // Prints server before client, so Failed formats as "Net.Result<0:1>".
            return string.Format("Net.Result<{0}:{1}>", server, client);
        }

        public uint code;
    }

    /// <summary>
    /// 룰렛 결과
    /// </summary>
    public class RouletteResultInfo {
        /// <summary>
        /// 사용한 룰렛 아이템ID
        /// </summary>
        public int usedItemID;
        /// <summary>
        /// 룰렛 배열 인덱스
        /// </summary>
        public int rouletteIndex;
        /// <summary>
        /// 룰렛 타입 (기존:RouletteNo)
        /// </summary>
        public byte rouletteType;

        public byte rouletteSlotIndex;
        /// <summary>
        /// 무료 룰렛 카운트 (rouletteCnt)
        /// </summary>
        public byte freeRouletteCount;
    }

    /// <summary>
    /// 스카우트 선수 획득 정보
    /// </summary>
    public class ScoutPlayerInfo {
        /// <summary>
        /// 스카우트 종류 (기존:kind)
        /// </summary>
        public byte btScoutKind;
        /// <summary>
        /// 선수 인덱스
        /// </summary>
        public byte btPlayerIndex;
        /// <summary>
        /// 남은 골드
        /// </summary>
        public long nRemainPoint;     
        /// <summary>
        /// 가득차있는지 여부(마지막 인벤 여부)
        /// </summary>
        public byte IsFullInven;      
        /// <summary>
        /// 선수카드 고유 ID
        /// </summary>
        public int nUniqueID;       
        /// <summary>
        /// 획득한 선수 UID
        /// </summary>
        public int nPlayerUID;      
        /// <summary>
        /// 강화단계 
        /// </summary>
        public byte btEnchant;      
        /// <summary>
        /// 선수 등급
        /// </summary>
        public byte btRank;         
        /// <summary>
        /// 투수, 타자여부 (기존:recharter)
        /// </summary>
        public byte btRecharter;   
        /// <summary>
        /// 설정된 스킬 UID (기존:spcskill)
        /// </summary>
        public int nSkillUID;       
        /// <summary>
        /// (기존:$slot.recharterable)
        /// </summary>
        public long nPlayerPrice;
        /// <summary>
        /// 플레이 스타일
        /// </summary>
        public byte btPlayStyle;
        /// <summary>
        /// 투수, 타자여부 1 또는 2 (기존:$slot.recharterable)
        /// </summary>
        public byte btRecharterAble;

        /// <summary>
        /// Every field starts at 0, so a zero nPlayerUID means no player was set.
        /// </summary>
        public ScoutPlayerInfo() {
            this.btScoutKind = 0;
            this.btPlayerIndex = 0;
            this.nRemainPoint = 0;
            this.IsFullInven = 0;

            this.nUniqueID = 0;
            this.nPlayerUID = 0;

            this.btEnchant = 0;
            this.btRank = 0;
            this.btRecharter = 0;
            this.nSkillUID = 0;
            this.nPlayerPrice = 0;
            this.btPlayStyle = 0;
            this.btRecharterAble = 0;
        }
    }

    /// <summary>
    /// 선수카드 사용 결과
    /// </summary>
    public class UsedItemInfo {
        /// <summary>
        /// 인벤 ID
        /// </summary>
        public int uID;
        /// <summary>
        /// 아이템 ID
        /// </summary>
        public int itemID;
        /// <summary>
        /// 사용 갯수
        /// </summary>
        public int usedCount;
        /// <summary>
        /// 남은 갯수
        /// </summary>
        public int remainCount;
        public int effectCategory;

        public UsedItemInfo() {
        }
    }

    public class SeasonMatchResult {
        /// <summary>
        /// 0:승 1:패
        /// </summary>
        public int result;               // 0 승 1패
        /// <summary>
        /// 경기 시간
        /// </summary>
        public System.TimeSpan playTime;

        public Match.GameReward rewardInfo; // 결과

        public SeasonMatchResult() {

        }

        /// <summary>
        /// Both arguments are OLE Automation dates: whole days plus a fraction of a day. For
        /// example, start 1.5 and end 1.75 give a playTime of 6 hours.
        /// </summary>
        public void SetPlayTime(double startTime, double endTime) {
            // DateTime.FromOADate throws ArgumentException for values outside its supported range,
            // and then playTime is left unchanged.
            DateTime strt_time = DateTime.FromOADate(startTime);
            DateTime end_time = DateTime.FromOADate(endTime);
            // If endTime is earlier than startTime, the span is negative. Nothing here clamps it.
            this.playTime = end_time - strt_time;
        }
    }

    /// <summary>
    /// 추천 이적 선택 결과
    /// </summary>
    public class TradeSelectInfo {
        public int playerID;
        public int overall;

        public TradeSelectInfo() {
        }
    }

    public class EquipInfo {
        public int invenID;
        public int rosterNo;

        public EquipInfo(int inven, int roster) {
            // The parameters are stored as given, without range checks.
            this.invenID = inven;
            this.rosterNo = roster;
        }
    }
    #region M86_팀카드강화 - 서버 정보에 강화비용 추가
    /// <summary>
    /// 팀카드 강화 비용 정보
    /// </summary>
    public class TEAMCARD_ENCHANT_CARD_PRICE {
        public int destCardUID;					// dest카드고유ID
        public int playerUID;						// 잠재력 보유 선수 UID
        public byte curEnchant;					// 현재 강화수치
        public long curPrice;						// 현재 팀카드 비용
        public byte baseEnchant;					// 강화하고자 하는 단계
        public long basePrice;						// 강화하고자 하는 금액
        public byte nextEnchant;					// 다음 강화 수치
        public long nextPrice;                     // 다음 강화 단계에 필요한 포인트
    }
    #endregion
}
