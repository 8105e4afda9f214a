/// <summary>
/// Five fields numbered 0 to 4; Max is 5, the field count.
/// </summary>
public enum ClubOccupyField
{
	Field_First = 0,  //1타자->2타자
	Field_Second,     //2타자->3타자
	Field_Third,      //3타자->4타자
	Field_Fourth,     //4타자->5타자
	Field_Fifth,      //5타자->6타수
	Max,
}

/// <summary>
/// Values are set explicitly from 0 to 3, so Max is 4.
/// </summary>
public enum ClubOccupyBuffType
{
	Batter_All_Stat = 0, //공격시 전체 능력치 증가
	Pitcher_All_Stat = 1, //수비시 전체 능력치 증가
	All_Condition = 2, //전체 컨디션 증가 -게임 내에서 +5 이런식으로 (최대치가 넘을 수 있으니 체크 필요.)
	Result_Point = 3, //승점결과 보상 증가 -> 5진영 승리 시 1 ~5 + 추가

	Max,
}
