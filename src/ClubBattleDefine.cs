using UnityEngine;

/// <summary>
/// Default_Reword_Point and Join_Members are fixed at 0 and 1; the later entries follow as 2 and 3,
/// so inserting above them shifts their values.
/// </summary>
public enum ClubBattleDefine
{
	Default_Reword_Point = 0,//초기값
	Join_Members = 1,//참가를 위한 최소 클럽 인원
	RankingPage_CountMax,//한페이지에서 보여줄 랭킹의 수
	RankingPage_TopMax,//상위랭킹을 몇번째 등수 까지만 보여줄 것인가
	Max,
}
