using UnityEngine;

/// <summary>
/// 트레이드 관련 선수리스트 필터&정렬
/// </summary>
namespace TeamManage.PlayerTrade
{
	/// <summary>
	/// 리그
	/// </summary>
    public enum LeagueOption
    {
        /// <summary>
        /// All is 0 and applies no league restriction.
        /// </summary>
        All = 0,
        AL,
        NL,
    }

	/// <summary>
	/// 지역
	/// </summary>
    public enum DivisionOption
    {
        /// <summary>
        /// All is 0 and applies no division restriction.
        /// </summary>
        All = 0,
        East,
        Central,
        West,
    }

	/// <summary>
	/// 필터의 종류
	/// </summary>
    public enum OptionGroup
    {
        /// <summary>
        /// Starts at 1, so 0 names no group.
        /// </summary>
        League = 1,
        Division,
    }
	
	/// <summary>
	/// 정렬 종류
	/// </summary>
	public enum PlayerSortType
	{
		/// <summary>
		/// LowOverall is 0, the reverse of the other enums of the same name, so the default sort
		/// here is ascending.
		/// </summary>
		LowOverall = 0,
		HighOverall = 1,
		NewPlayer = 2,
		OldPlayer = 3,
	}
	
	/// <summary>
	/// 포지션 종류
	/// </summary>
	public enum PositionFilterType
	{
		/// <summary>
		/// PosAll is 0 and is the unfiltered default.
		/// </summary>
		PosAll = 0,   		//모두
		PosPitcher,    		//투수만
		PosBatter,    		//타자만
	}
}
