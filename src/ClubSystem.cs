/// <summary>
/// Numbered from 0 with no gaps, so each name stands for its position up to Max at 18; adding or
/// removing an entry above Max shifts every later value.
/// </summary>
public enum ClubDefine
{
	Found_Cash = 0,
	Found_Gold,
	Min_Members,
	Max_Members,
	Reentrance_Time,
	Buff_ChangeTIme,
	Buff_ChangeCash,
	Buff_ChangeGold,
	Buff_ChangeClubGold,

	Donate_CashMax,
	Donate_GoldMax,
	MaxSignUp,
	MaxSignUpTime,

	DonateWaitTime,
	LeaveWaitTime,
	ApplyJoinMax,

	DailyKickMax,
	DailyKick_CP,

	Max,
}

/// <summary>
/// Values are grouped in tens by feature (season 10, versus 20, team versus 30, homerun 40 and so
/// on), so a new buff goes into its feature's block. There is no Max, so the values cannot size an
/// array.
/// </summary>
public enum ClubBuffType
{
	None = 0, // 사용하지 않음.

	Season_WinGold = 10,   //시즌승리골드
	Season_RewardGold = 11,//시즌참가골드
	Season_MVPGold = 12,//시즌MVP골드
	Season_EXP = 13,

	Versus_WinGold = 20,//대전승리 골드(1승당)
	Versus_RewardGold =21,//대전참가 골드
	Versus_TicketCount = 22,//대전 티켓지급량
	Versus_TicketMax = 23,//대전 티켓 최대량
	Versus_EXP = 24,//대전 경험치 증가

	TVersus_RewardGold = 30,//팀대전 참가 골드

	Homerun_RewardGold = 40,//홈런 참가 골드
	Homerun_TicketCount = 41,//홈런 티켓 지급량
	Homerun_TicketMax = 42, //홈런 티켓 최대량
	Homerun_BuffSaleGold = 43,//홈런 버프 구매 골드 할인
	Homerun_BuffSaleCash = 44,//홈런 버프 구매 캐쉬 할인

	Skill_Change = 50,//스킬변경 FREE 확률 증가

	Enchant_Success = 60, //강화 성공확률 증가
	Enchant_Satfy = 61,   //강화 세이프가드확률 증가
	Enchant_Point = 62,//강화 획득 재료포인트 증가



	/// <summary>
	/// Training runs over two blocks, 70 to 71 and 80 to 82.
	/// </summary>
	Training_Gold = 70,//수련소 시간당 골드증가
	Training_Time = 71,//수련 최대시간 +1시간 추가
	Training_AddOp = 80,//수련 추가옵션 획득 확률 증가
	Training_LeagueOp = 81,//수련 리그 수준 옵션 획득 확률 증가
	Training_DivisionOp = 82,//수련 팀 강도 옵션 획득 확률 증가


	Auction_Fees = 90,//옥션등록 수수료 할인

	Scout_Discount = 100,//영입-뽑기 할인
	Scout_PlayerOp = 101,//영입-선수 옵션등급 향상
	Scout_LeagueOp = 102,
	Scout_DivisionOp = 103,

}
