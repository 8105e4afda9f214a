using UnityEngine;

namespace TeamManage.Roster
{
	/// <summary>
	/// DH to CP occupy 0 to 11, so Usable = 12 continues the sequence without a gap. PosPitcher and
	/// PosBatter are 13 and 14.
	/// </summary>
	public enum PositionFilterType
	{
		PosDH				= 0,    // Designed Hitter
		PosC,
		Pos1B,
		Pos2B,
		Pos3B,
		PosSS,
		PosLF,
		PosCF,
		PosRF,
		PosSP,
		PosRP,
		PosCP,        // 불펜투수           
		Usable = 12,	// 출전	가능 포지션 표시
		PosPitcher,		// 투수
		PosBatter,		// 타자
	}

	/// <summary>
	/// forced defaults to true, so callers that omit it always apply the filter.
	/// </summary>
	public delegate void dgOnClickPlayerFilter(PositionFilterType type, bool forced=true);
}
