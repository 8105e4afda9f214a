using UnityEngine;

//라인업및 인벤토리 상단 탭 설정
namespace TeamManage.Roster
{
	//로스터 리스트
	public enum LineupType
	{
		/// <summary>
		/// Manager_Coach comes after the single roles, as a combined tab.
		/// </summary>
		Pitcher,		//투수
		Batter,			//타자
		Manager,		//감독
		Coach_Pitcher,	//투수코치
		Coach_Batter,	//타자코치
		Manager_Coach,	//감독/코치
	}
	
	//액션 진행 단계
	public enum StepType
	{
		/// <summary>
		/// Wait is 0, the idle step. Max is listed as data management but also marks the end.
		/// </summary>
		Wait = 0,		//없음
		Select,			//선수선택
		Change,			//교체
		Staff,			//스텝
		Max,			//데이터관리
	}
}
