using UnityEngine;

namespace TeamManage.Roster
{
	// 라인업의 필터 종류
	public enum FilterContents
	{
		/// <summary>
		/// Pitcher is 0 and is the default lineup filter.
		/// </summary>
		Pitcher = 0,
		Batter,
		Usable,
	}
}
