using UnityEngine;

/// <summary>
/// 새로운 플레이어 인벤토리
/// 강화/교육/배치 통합 리스트
/// </summary>
namespace TeamManage.PlayerInven
{
	//리스트 상태타입
	public enum ListState
	{
		/// <summary>
		/// The roster values 1 to 3 match RosterFilterType and Upgrade.Category. Staff adds 4.
		/// </summary>
		RosterA			= 1,	//로스터A
		RosterB			= 2,	//로스터B
		NonRoster		= 3,	//대기
		Staff			= 4,	//스텝
	}

	//스텝 정렬 순서
	public enum StaffSortType
	{
        /// <summary>
        /// None is -1, so it stays outside the 0–8 range of real sort keys.
        /// </summary>
        None = -1,
		Team			= 0,	//팀
		Position		= 1,	//포지션
		Name			= 2,	//이름
		Style			= 3,	//성향
		Grade			= 4,	//등급
		Roster			= 5,	//배치
		Stat			= 6,	//스탯순(카드스텟 레벨)
		TeamEffect		= 7,	//팀이펙트
		Lock			= 8,	//락여부는 리스트 외부에서 해야함 선수 정보쪽에서..야구장 스페셜 능력 효능여부 떄문에 리스트쪽에서 처리못함
		/// <summary>
		/// Max is 9, one past Lock, so it can bound a loop over the keys.
		/// </summary>
		Max				= 9,
	}
	
	//스텝 정보그룹
	public enum CardInfoGroup
	{
		/// <summary>
		/// Starts at 1, and 0 names no group.
		/// </summary>
		TypeA			= 1,		//투수포지션/타자포지션
		TypeB			= 2,		//치기,수비,주루능력 타입
	}
}
