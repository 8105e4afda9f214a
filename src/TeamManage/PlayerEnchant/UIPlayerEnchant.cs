using UnityEngine;

/// <summary>
/// 강화 관련 선수리스트 필터&정렬
/// </summary>
namespace TeamManage.PlayerEnchant
{
	/// <summary>
	/// OldPlayer comes before NewPlayer here, the reverse of the Roster enum of the same name.
	/// </summary>
	public enum PlayerSortType
	{
		HighOverall = 0,   		//오버롤 높은 순
		LowOverall,    			//오버롤 낮은 순
		OldPlayer,     			//옛선수 순
		NewPlayer,     			//최근선수 순
    } 

	/// <summary>
	/// PosAll is 0, so the default shows everyone.
	/// </summary>
	public enum PositionFilterType
	{
		PosAll		= 0,   		//모두 보기
		PosPitcher,    			//투수만 보기
		PosBatter,    			//타자만 보기
	}
}
