using UnityEngine;


/// <summary>
/// Each entry is a zero-based position running up to Max, so a new key belongs just before Max, and
/// reordering changes the value behind every later name.
/// </summary>
public enum ClubOccupyDefine
{
	Occupy_On = 0,//버튼을 숨겨놔도 기능은 동작
	Apply_CP,//신청 가능 CP
	Apply_Level,//신청 가능 레벨
	TeamMemberMin,//신청 최소 인원
	TeamMemberMax,//신청 최대 인원
	TeamShiftTime,//40-1이 오면 41-1
	PlayStartPoint,
	PlayCount,//기본 플레이 횟수

	PlayActionCount,//기본 액션 수

	NewMatchTime,//일정시간 마다 랜덤으로 다른 클럽 전에서 발견

	NewMatchPlayCount,//랜덤으로 발견한 상대는 LG기준이 아니다 -> 플레이 횟수가 따로 잡혀 있다.

	MatchPlayerInfoOpenMoneyType,

	MatchPlayerInfoOpenMoney,

	Max,
}

/// <summary>
/// Main is 0 and the entries follow the menu flow through the territory contest screens; Max is 8.
/// </summary>
public enum  ClubSceneState
{
	Main = 0,// 메인메뉴
	Search,// 검색
	Ranking,// 랭킹
	OccupyMain,// 점령전메뉴
	OccupyField,// 점령전 진영
	OccupyMatchStart,// 점령전 대진화면(미리보기)
	OccupySimul,// 점령전 시뮬레이션
	OccupyMatchResult,// 점령전 결과 리스트
	Max,
}
