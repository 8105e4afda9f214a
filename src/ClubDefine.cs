/// <summary>
/// Gaps of ten leave room to add ranks between existing ones without renumbering stored values, and
/// a smaller value is a higher rank.
/// </summary>
public enum ClubMemberLevel
{
	None = 0,
	Manager = 1,
	HeadCoach = 10,
	Coach = 20,
	Athlete = 30,
}

/// <summary>
/// The values run from 0 to 9 with no gaps, so Max is 10 and can size an array or bit set of
/// permissions; a new entry belongs before Max.
/// </summary>
public enum ClubAuthority
{
	IsJoinCondition = 0,//가입조건 변경
	isJoinConfirm,		//가입 승인
	isWithdraw,			//강제탈퇴
	isNotice,			//공지사항 수정
	isUseBoard,			//수다방 수정
	isDescription,		//클럽설명, 슬로건 수정
	isModifyAuth,		//권한 설정
	isModifyName,		//클럽명 변경
	isModifyEmblem,		//엠블럼 변경
	isModifyBuff,		//클럽 버프 변경
	Max,
}

public enum ClubNoticeType
{
	/// <summary>
	/// None is -1, so ClubWeeklyMission is 0 and Max is 1.
	/// </summary>
	None = -1,
	ClubWeeklyMission,
	Max,
	FIRST = ClubWeeklyMission,
	END = Max,
}
