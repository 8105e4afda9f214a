/*
 * Static hooks for recording gameplay, economy, social and tutorial events, one OnSend_..._Log
 * method per event, plus private helpers that read the current user's state from the UserBase
 * singleton. The helper properties re-read that singleton on every access, so currency balances,
 * team number, lineup overall and roster price reflect the moment they are read. The money helpers
 * split the signed change reported by UserBase into a gained part and a spent part, and the
 * Convert overloads turn play types and roster numbers into logged integers. Among the event
 * hooks, only the tutorial play hook calls anything: it forwards step 9 to hive.Analytics. The
 * class keeps no fields, so the hooks can be called in any order.
 */
using UnityEngine;
using System;
using Match;
using Manage;
using Utility = Manage.Utility;

namespace Log
{
    /// <summary>
    /// Every member is static, so callers use the type name and never need an instance.
    /// </summary>
    public class LogSystem
    {
        /// <summary>
        /// The constructor sets up nothing, because the class has no instance state.
        /// </summary>
        public LogSystem() { }

        /// <summary>
        /// Resolved from Singleton&lt;UserBase&gt;.Inst on each access rather than cached, so every
        /// helper below sees whatever instance the singleton holds at that moment.
        /// </summary>
        static UserBase userBase { get { return Singleton<UserBase>.Inst; } }
        /// <summary>
        /// The numeric user key is formatted with ToString so it can go into text log fields.
        /// </summary>
        static string userCode { get { return userBase.nUserKey.ToString(); } }

        /// <summary>
        /// Balances before the latest change, one per currency. Throughout the class, eGM_POINT
        /// backs the gold values, eGM_CASH the diamond values and eGM_MILEAGE the mileage values.
        /// </summary>
        static long preGold { get { return userBase.GetPrevMoney(E_GAME_MONEY.eGM_POINT); } }
        static long preDiamond { get { return userBase.GetPrevMoney(E_GAME_MONEY.eGM_CASH); } }
        static long preMileage { get { return userBase.GetPrevMoney(E_GAME_MONEY.eGM_MILEAGE); } }

        /// <summary>
        /// Gain from the latest change. The private GetMoney clamps losses to zero, so a change of
        /// -200 yields 0 here.
        /// </summary>
        static long getGold { get { return GetMoney(E_GAME_MONEY.eGM_POINT); } }
        static long getDiamond { get { return GetMoney(E_GAME_MONEY.eGM_CASH); } }
        static long getMileage { get { return GetMoney(E_GAME_MONEY.eGM_MILEAGE); } }

        /// <summary>
        /// Spend from the latest change, as a positive number. A change of -200 yields 200, and any
        /// gain yields 0.
        /// </summary>
        static long useGold { get { return UseMoney(E_GAME_MONEY.eGM_POINT); } }
        static long useDiamond { get { return UseMoney(E_GAME_MONEY.eGM_CASH); } }
        static long useMileage { get { return UseMoney(E_GAME_MONEY.eGM_MILEAGE); } }

        /// <summary>
        /// Balances read straight from UserBase.GetMoney at the time of access. These pair with the
        /// pre values above.
        /// </summary>
        static long curGold { get { return userBase.GetMoney(E_GAME_MONEY.eGM_POINT); } }
        static long curDiamond { get { return userBase.GetMoney(E_GAME_MONEY.eGM_CASH); } }
        static long curMileage { get { return userBase.GetMoney(E_GAME_MONEY.eGM_MILEAGE); } }

        static int teamNO { get { return userBase.TeamNo; } }
        /// <summary>
        /// Both values are computed only for Roster.defRosterNo and turned into strings. Each
        /// access recomputes them through Manage.Utility.
        /// </summary>
        static string teamOverall { get { return Utility.GetLineupTotalOverall(Roster.defRosterNo).ToString(); } }
        static string teamPrice { get { return Utility.GetRosterPrice(Roster.defRosterNo).ToString(); } }
        /// <summary>
        /// Casts the build's market enum to int before formatting, so the text holds the number
        /// rather than the enum member name.
        /// </summary>
        static string marketNO { get { return ((int)BuildConfig.buildMarket).ToString(); } }


        /// <summary>
        /// Local wall-clock time from DateTime.Now, not UTC, read fresh each time.
        /// </summary>
        static DateTime nowTime { get { return DateTime.Now; } }

        /// <summary>
        /// Returns the size of a spend. If GetChangeMoney returns -300, the result is 300; zero or
        /// any positive change gives 0. For any nonzero change, exactly one of UseMoney and
        /// GetMoney is nonzero.
        /// </summary>
        static long UseMoney(E_GAME_MONEY money)
        {
            long use = userBase.GetChangeMoney(money);
            if (use < 0)
                return -use;
            return 0;
        }

        /// <summary>
        /// Mirror of UseMoney that keeps only gains: a change of 150 returns 150, and zero or a
        /// negative change returns 0. Unqualified calls in the getters above bind to this static
        /// method, not to UserBase.GetMoney, which returns a balance.
        /// </summary>
        static long GetMoney(E_GAME_MONEY money)
        {
            long use = userBase.GetChangeMoney(money);
            if (use > 0)
                return use;
            return 0;
        }

        /// <summary>
        /// Shifts the enum value up by one: a PlayType whose value is 0 becomes 1, and a value of 2
        /// becomes 3.
        /// </summary>
        static int Convert(PlayType playType)
        {
            return (int)playType + 1;
        }

        /// <summary>
        /// Quick play overrides the type entirely, so isQuick true returns 4 whatever playType is.
        /// Otherwise the result matches the one-argument overload; for example, value 1 gives 2.
        /// </summary>
        static int Convert(PlayType playType, bool isQuick)
        {
            if (isQuick)
                return 4;
            return (int)playType + 1;
        }

        /// <summary>
        /// Turns a roster number into a zero-based index with a floor of zero. Roster 3 gives 2 and
        /// roster 1 gives 0, but roster 0 or any negative value also gives 0. So roster 0 and
        /// roster 1 produce the same result.
        /// </summary>
        static int Convert(int roster)
        {
            if (roster - 1 >= 0)
                return roster - 1;
            return 0;
        }



        /// <summary>
        /// The body is empty, so calling this records nothing and returns at once.
        /// </summary>
        public static void OnSend_CreateTeam_Log()              //팀 생성
        {

        }

        public static void OnSend_Login_Log()                   //로그인
        {

        }

        /// <summary>
        /// The purchase identifiers, amount and payment type are received, but the body does not
        /// read them.
        /// </summary>
        public static void OnSend_ChargeCash_Log(string productCode, int productID, int payment, int paymentType, string orderNo)
        {

        }

        public static void OnSend_ChargeGold_Log(string cProductCode, int ProductUID)
        {

        }
        public static void OnSend_CDNStart_Log()
        {
            
        }
        public static void OnSend_CDNEnd_Log()                 //캐시맵 다운로드 종료
        {
            
        }
        /// <summary>
        /// Match level and season year are passed as plain ints.
        /// </summary>
        public static void OnSend_SeasonStart_Log(int matchlevel, int playseason)               //시즌모드 시작
        {

        }
        /// <summary>
        /// Overload that takes the SeasonManager itself instead of pre-extracted fields. Both
        /// SeasonEnd overloads have empty bodies.
        /// </summary>
        public static void OnSend_SeasonEnd_Log(SeasonManager seasonMgr)
        {
        }

        /// <summary>
        /// Result, rank and award fields arrive as strings, while level, season and action points
        /// stay numeric.
        /// </summary>
        public static void OnSend_SeasonEnd_Log(string cSeasonResult, string SeasonRank, string KSWin , string SeasonMVP, string KSMVP , string GoldenGlove , string BatterAward , string PitcherAward, int matchlevel, int playseason, int UseActionPoint)        //시즌모드 종료
        {
            
        }
        /// <summary>
        /// Takes the PlayType enum with an isQuick flag and a raw roster number. The private
        /// Convert overloads are the class's numeric forms for exactly these inputs: quick play as
        /// 4, and roster as a zero-based index.
        /// </summary>
        public static void OnSend_SeasonMatchStart_Log(string itemID, PlayType playType, bool isQuick, int roster, int matchLevel, int seasonYear, string synergyUID, int actionPoint, PlayPart playStyle)         //시즌모드 경기 시작
        {
            
        }
        /// <summary>
        /// Unlike the start and restart hooks, playType arrives as a plain int, so the caller
        /// supplies it already numeric. isQuick is absent here.
        /// </summary>
        public static void OnSend_SeasonMatchPause_Log(int playType, int roster, int matchlevel, int playseason)        //시즌모드 경기 중지
        {
            
        }

        /// <summary>
        /// Takes the same play-type, quick and roster trio as the start hook, keyed by item UID.
        /// </summary>
        public static void OnSend_SeasonMatchReStart_Log(string itemUID, PlayType playType, bool isQuick, int roster, int matchlevel, int playseason)             //시즌 모드 경기 재시작
        {
            
        }
        /// <summary>
        /// cMatchResult is a byte. The streak, game count and earned action points are passed as
        /// plain ints.
        /// </summary>
        public static void OnSend_SeasonMatchEnd_Log(string itemUID, int cPlayTime, PlayType playType, bool isQuick, byte cMatchResult, int winStreak, int roster, int matchlevel, int gamecount, int Playteam, int playseason, int getActionPoint, PlayPart playStyle) 
        {
            
        }

        /// <summary>
        /// Player identity, overall and enchant are ints here, whereas the home-run match hooks
        /// further down take them as strings.
        /// </summary>
        public static void OnSend_SeasonHRDerbyStart_Log(int cPlayerUID, int PlayerOverall, int PlayerEchant)        //시즌모드 HR Derby 시작
        {
            
        }

        /// <summary>
        /// Adds the numeric Result and a string item UID to the three fields taken by the derby
        /// start hook.
        /// </summary>
        public static void OnSend_SeasonHRDerbyEnd_Log(int cPlayerUID, int PlayerOverall, int PlayerEchant, int Result, string cItemUID) //시즌모드 HR Derby 종료
        {
            
        }

        /// <summary>
        /// Same parameters as the season match start, plus MyTeamID to mark the all-star side.
        /// </summary>
        public static void OnSend_SeasonAllStarMatchStart_Log(string itemID, PlayType playType, bool isQuick, int roster, int matchLevel, int seasonYear, string synergyUID, int actionPoint, PlayPart playStyle, int MyTeamID)         //시즌모드 AllStar 경기 시작
        {
            
        }
        /// <summary>
        /// Mirrors the season match end parameters, plus MyTeamID.
        /// </summary>
        public static void OnSend_SeasonAllStarMatchEnd_Log(string itemUID, int cPlayTime, PlayType playType, bool isQuick, byte cMatchResult, int winStreak, int roster, int matchlevel, int gamecount, int Playteam, int playseason, int getActionPoint, PlayPart playStyle, int MyTeamID)
        {
            
        }
        /// <summary>
        /// Like the season pause hook, playType is a plain int.
        /// </summary>
        public static void OnSend_SeasonAllStarMatchPause_Log(int playType, int roster, int matchlevel, int playseason, int MyTeamID)        //시즌모드 AllStar 경기 일시정지
        {
            
        }

        /// <summary>
        /// Matches the season restart parameters, plus MyTeamID.
        /// </summary>
        public static void OnSend_SeasonAllStarMatchReStart_Log(string itemUID, PlayType playType, bool isQuick, int roster, int matchlevel, int playseason, int MyTeamID)           //시즌모드 AllStar 경기 일시정지 후 재시작
        {
            
        }

        

        public static void OnSend_VersusStart_Log(int VersusType, string WeekGoalUID)       //대전모드 시작
        {
            
        }

        /// <summary>
        /// Team batting and pitching figures are passed as ints, and the weekly goal fields as
        /// strings.
        /// </summary>
        public static void OnSend_VersusEnd_Log(int VersusType, int VersusRank, int VersusTeamRank, int MaxSuccessive, int TeamAVG, int TeamHomerun, int TeamERA, int TeamSO, string WeekGoalUID, string WeekGoalResult)  //대전모드 종료
        {
            
        }

        /// <summary>
        /// cGameSubMode is an int here.
        /// </summary>
        public static void OnSend_VersusMatchStart_Log(int cGameSubMode, int cBuffSkillCode, int cPlayInning, PlayType playType, int MatchNo, int roster ,int RankingPoint, int actionType, int promotion, string synergyUID)       //대전모드 경기 시작
        {
            
        }

        /// <summary>
        /// Here cGameSubMode and cMatchResult are strings, unlike the versus start hook, which
        /// takes cGameSubMode as an int.
        /// </summary>
        public static void OnSend_VersusMatchEnd_Log(int cPlayTime, int MatchNo, string cGameSubMode, int cPlayInning, PlayType playType, string cMatchResult, int WinStreak, int roster, int Playteam, int RankingPointGet, int RankingPoint, int promotion, int actionType)           //대전모드 경기 종료
        {
            
        }
        public static void OnSend_TutorialStart_Log(int tutorialType)             //튜토리얼 시작
        {
            
        }
        public static void OnSend_TutorialEnd_Log(int tutorialType, int tutorialResult)           //튜토리얼 종료
        {
            
        }
        /// <summary>
        /// The item UID and its count are ints, while the player UID and enchant are strings.
        /// </summary>
        public static void OnSend_PlayerGet_CardPack_Log(int cItemUID, int cItemUIDCount, string cPlayerUID, string cEnchant)      //선수 수급_카드 팩
        {
            
        }

        public static void OnSend_PlayerGet_Trade_Log(int cPlayerUID, int PlayerOverall)        //선수 수급_트레이드
        {
            
        }

        public static void OnSend_PlayerGet_Scout_Log(int cScoutType, int cScoutResult, int cPlayerUID, int cEnchant)      //선수 수급_스카우팅
        {
            
        }

        /// <summary>
        /// Reoffer and the two buff flags are booleans, and BuffArea is an int.
        /// </summary>
        public static void OnSend_PlayerTrade_Log(string cTradeUID, string cTradeEnchant, bool Reoffer, bool BuffVol, bool BuffOverall, int BuffArea)    //선수 수급_트레이드
        {
            
        }
        public static void OnSend_PlayerScout_Log(int cScoutType)  //선수 스카우팅
        {
            
        }
        /// <summary>
        /// Carries source and destination enchant values, a success flag and a Useprot flag.
        /// </summary>
        public static void OnSend_PlayerEnchant_Log(int cPlayerUID, int cDestEnchant, int cSrcEnchant, bool cEnchantResult, int EndEnchant, bool Useprot)        
        {
            
        }

        public static void OnSend_PlayerRelease_Log(string cPlayerUID, string PlayerOverall, string PlayerEnchant)
        {
        }

        /// <summary>
        /// Every field, including the remaining count, is passed as a string.
        /// </summary>
        public static void OnSend_PlayerReCharter_Log(string cPlayerUID, string PlayerOverall, string PlayerEnchant, string PlayerLevel, string RemainRecharter)
        {
        
        }

        public static void OnSend_PlayerSkilChange_Log(int cPlayerUID, int OldSkillUID, int NewSkillUID)
        {
        }

        /// <summary>
        /// bFree marks an item obtained at no cost, alongside the remaining count.
        /// </summary>
        public static void OnSend_ItemBuy_Log(int cItemTyp, string cItemUID, int cRemainCount, bool bFree)             //소모성 아이템 구입
        {
            
        }

        /// <summary>
        /// Takes both the count used and the count left.
        /// </summary>
        public static void OnSend_ItemUse_Log(int cItemType, string cItemUID, int cUseCount, int cRemainCount)              //소모성 아이템 사용
        {
            
        }

        public static void OnSend_ItemDelete_Log(int cItemType, string cItemUID, int cDelCount)           //소모성 아이템 삭제
        {
            
        }

        public static void OnSend_LoginItemDelete_Log(int cItemType, string cItemUID)           //시즌 이용권 삭제
        {
            
        }
        public static void OnSend_ItemGet_Log(string cItemUID)        //아이템 획득 (개별)
        {
            
        }
        /// <summary>
        /// Takes the month and the login count alongside the reward item and its quantity.
        /// </summary>
        public static void OnSend_ItemGet_DailyCheck_Log(int cLoginMonth, int cLoginCount, int cItemUID, int cItemCount)           //아이템 획득_출석체크
        {
            
        }
        public static void OnSend_ItemGet_NewbeDailyCheck_Log(int cLoginCount)           //아이템 획득_새내기 출석체크
        {
            
        }

        public static void OnSend_ItemGet_ReturnDailyCheck_Log(int cLoginCount)           //아이템 획득_복귀 출석체크
        {
        
        }

        /// <summary>
        /// MailLogType and MailType are separate ints next to the reward item and count.
        /// </summary>
        public static void OnSend_ItemGet_MailBox_Log(int MailLogType, int MailType, int cItemUID, int cItemCount)      //아이템 획득_우편함
        {
            
        }

        /// <summary>
        /// cMissionLevel is a string here, but an int in the mission completion hooks below.
        /// </summary>
        public static void OnSend_ItemGet_DailyMission_Log(int cMissionUID, string cMissionLevel, int cItemUID, int cItemCount)              //아이템 획득_데일리 미션
        {
            
        }
        public static void OnSend_MissionComplete_Log(int cMissionUID, int cMissionLevel)           //미션 완료
        {
            
        }
        public static void OnSend_MissionComplete_Newbe_Log(int cMissionUID, int cMissionLevel)        //새내기 미션 완료
        {
            
        }

        public static void OnSend_MissionComplete_Return_Log(int cMissionUID, int cMissionLevel)        //복귀 미션 완료
        {
        
        }

        /// <summary>
        /// Each friend hook takes only the friend identifier, as a string.
        /// </summary>
        public static void OnSend_Friend_Add_Log(string FriendPCSeq)
        {
        }
        public static void OnSend_Friend_Accept_Log(string FriendPCSeq)        
        {

        }

        public static void OnSend_Friend_Delete_Log(string FriendPCSeq)        
        {
        }

        public static void OnSend_Friend_SendMPoint_Log(string FriendPCSeq) 
        {
        }

        public static void OnSend_Friend_RecvMPoint_Log(string FriendPCSeq) 
        {
        }

        /// <summary>
        /// Takes the new and old values of four deck slots side by side, with the roster number.
        /// </summary>
        public static void OnSend_TeamDeck_Change_Log(int cTeamdeckYearUID, int cTeamdeckYearOld, int ClubdeckUID, int ClubdeckOld, int PlayerdeckUID, int PlayerdeckOld, int EnchantdeckUID, int EnchantdeckOld, int RosterNo)                 //팀덱 교체
        {
            
        }

        public static void OnSend_Roster_Add_Log(int roster)                      //로스터 추가
        {
            
        }

        /// <summary>
        /// auctionNo is a long, while the player fields are ints.
        /// </summary>
        public static void OnSend_Auction_PlayerBuy_Log(long auctionNo , int cPlayerUID, int PlayerOverall, int PlayerEnchant, int PlayerRank)            //오토션 선수카드 구매 완료
        {
        
        }

        /// <summary>
        /// Fee amount is a long, and the rate and discount are ints.
        /// </summary>
        public static void OnSend_Auction_PlayerSellRegist_Log(long auctionNo , int cPlayerUID, int PlayerOverall, int PlayerEnchant, int PlayerRank, long FeesGold, int FeesRate, int FeesDiscount)            //오토션 선수카드 경매 등록
        {
        
        }

        public static void OnSend_Auction_PlayerSellReRegist_Log(long auctionNo , int cPlayerUID, int PlayerOverall, int PlayerEnchant, int PlayerRank, long FeesGold, int FeesRate, int FeesDiscount)          //오토션 선수카드 경매 재등록
        {
        
        }
        public static void OnSend_Auction_PlayerSellComplete_Log(long auctionNo , int cPlayerUID, int PlayerOverall, int PlayerEnchant, int PlayerRank, long FeesGold, int FeesRate, int FeesDiscount)           //오토션 선수카드 판매 완료
        {
        
        }

        /// <summary>
        /// The fee parameters default to 0, so an expiry can be reported without fee data.
        /// </summary>
        public static void OnSend_Auction_PlayerExpire_Log(long auctionNo,int cPlayerUID, int PlayerOverall, int PlayerEnchant, int PlayerRank, long FeesGold = 0 , int FeesRate = 0, int FeesDiscount = 0) // 오토션 선수카드 파기
        {
        }

        /// <summary>
        /// Unlike the other auction hooks, player fields are strings and no auction number is
        /// taken.
        /// </summary>
        public static void OnSend_AuctionSystemBuy_Log(string cPlayerUID, string PlayerEnchant, string PlayerRank)    //오토션 시스템 구매
        {
        }



        public static void OnSend_PlayerPiece_Get_Log(string cPlayerUID, string PieceGet) //선수 조각 획득
        {
        
        }

        /// <summary>
        /// PieceUse is a long, while the piece-get hook passes its amount as a string.
        /// </summary>
        public static void OnSend_PlayerPiece_Use_Log(string cPlayerUID, long PieceUse, string PlayerOverall, string PlayerEnchant, string PlayerRank)    //선수 조각 교환
        {
        }

        public static void OnSend_HallOfFame_Log(int HallofFameID, int HallofFameRank)
        {
        }

        public static void OnSend_Collection_Log(int CollectionID)
        {
        }

        public static void OnSend_Roulette_Log(int RouletteID, int UseItemID)
        {
        }
        public static void OnSend_HomerunMatchStart_Log(string cPlayerUID, string PlayerOverall, string PlayerEnchant, string BuffCode)
        {
        }

        /// <summary>
        /// Result figures are ints, and player fields stay strings as in the start hook.
        /// </summary>
        public static void OnSend_HomerunMatchEnd_Log(string cPlayerUID, string PlayerOverall, string PlayerEnchant, int ResultPoint, int ResultHomerun, int ResultCombo, int ResultRange,string cItemUID)
        {
        
        }

        public static void OnSend_HomerunEnd_Log(string cItemUID) //홈런왕 종료
        {
        }

        public static void OnSend_PlayerBoxExtension_Log(string Extension, string ExtensionValue)
        {
        }

        public static void OnSend_Uniform_Log(int UniformUID, string UniformState, string UniformSlot)
        {
        
        }

        public static void OnSend_TeamChange_Log(string cTeamChange, int cTeamUID) //구단 설정 변경
        {
            
        }

        /// <summary>
        /// The start and end hooks for this mode share an identical parameter list.
        /// </summary>
        public static void OnSend_TuneVersusStart_Log(string UserUID,string MatchUserUID,int MatchOverall,int Tune,int TopBottom,int UserScore,int MatchUserScore)
        {
        }

        public static void OnSend_TuneVersusEnd_Log(string UserUID, string MatchUserUID, int MatchOverall,int Tune,int TopBottom,int UserScore,int MatchUserScore)
        {
        }

        /// <summary>
        /// Four material names with their counts, followed by the resulting item and the exchange
        /// counters.
        /// </summary>
        public static void OnSend_ItemChange_Log(string MaterialsA, string MaterialsB, string MaterialsC, string MaterialsD, int MaterialsConutA, int MaterialsConutB, int MaterialsConutC, int MaterialsConutD, string cItemUID, int ExchangeCountMax, int ExchangeCount)
        {
        }

        public static void OnSend_TraningStart_Log(int SlotNo, int cPlayerUID, int EnchantStep, int TrainingStep)
        {
        }

        /// <summary>
        /// Adds a string reduction value to the fields of the training start hook.
        /// </summary>
        public static void OnSend_TraningHourCurtailment_Log(int SlotNo, int cPlayerUID, int EnchantStep, int TrainingStep, string HourCurtailment)
        {
        
        }

        public static void OnSend_TraningEnd_Log(int SlotNo, int cPlayerUID, int EnchantStep, int TrainingStep)
        {
        }

        public static void OnSend_TraningAdd_Log(int SlotNo)
        {
        
        }
        public static void OnSend_Bookmark_Log(int cPlayerUID)
        {
        
        }
        public static void OnSend_Mix_Log(int MaterialsA, int MaterialsB, int MaterialsC, int cItemUID)
        {
        
        }

        public static void OnSend_EquipItem_Log(string Type, int PlayerCardID, string EquipType, int ItemID, string ItemGrade)
        {
        
        }
        /// <summary>
        /// Carries the granted and remaining experience as ints.
        /// </summary>
        public static void OnSend_EquipItemExpUp_Log(int cExpUpItemID, string cItemGrade, string cSrcItemUID, int cRewardExp, int cRemainExp)
        {
        
        }
        /// <summary>
        /// The cost item and the result are strings, while the equipment IDs are ints.
        /// </summary>
        public static void OnSend_EquipItemTransce_Log(int cTransceEquipItem, string cCostItemID, string cResult, int cResultEquipItem)
        {
        
        }

        public static void OnSend_EquipItemRestore_Log(int RestoreEquipItem, int RestoreExp)
        {
        
        }

        public static void OnSend_MissionProduct_Log(int ProductID, string RewardStep, int RewardItemID, int RewardItemCount, int TeamID)
        {

        }

        public static void OnSend_ClubCreate_Log(int ClubIndex)
        {
        }

        public static void OnSend_ClubJoinExit_Log(int ClubIndex,int TargetUserIndex, string Type)
        {
        }


        /// <summary>
        /// The rewards are ints, but the remaining club points and experience are longs.
        /// </summary>
        public static void OnSend_ClubAttendance_Log(int ClubIndex, int RewardCP, int RewardExp, long RemainCP, long RemainExp)
        {
            
        }

        public static void OnSend_ClubMission_Log(int ClubIndex, int MissionID, int RewardCP, int RewardExp, long RemainCP, long RemainExp)
        {
            
        }

        public static void OnSend_ClubDonation_Log(int ClubIndex, int RewardCP, int RewardExp, long RemainCP, long RemainExp)
        {
        }
        
        /// <summary>
        /// Uses a different naming pattern from the other hooks, without the underscores.
        /// </summary>
        public static void OnSendShopBuyLog(int nShopID, int nItemCount)
        {
        }

        /// <summary>
        /// Only play tutorial step 9 triggers anything. teamID is not read.
        /// </summary>
        public static void OnSend_TutorialPlay_Log(int playTutorialStep, int teamID)
        {
            // Steps such as 8 or 10 send nothing. A repeated call with step 9 sends again, because
            // nothing records an earlier send.
            if (playTutorialStep == 9)
                hive.Analytics.sendTutorialComplete();
        }

        /// <summary>
        /// Roster, enchant and training tutorial steps are received but not read.
        /// </summary>
        public static void OnSend_TutorialRoster_Log(int rosterTutorialStep)
        {
        }

        public static void OnSend_TutorialEnchant_Log(int enchantTutorialStep)
        {
        }

        public static void OnSend_TutorialTraining_Log(int trainingTutorialStep)
        {
        }



        /// <summary>
        /// Takes no arguments and does nothing when called.
        /// </summary>
        public static void OnSend__Log()
        {

        }
    }
}
