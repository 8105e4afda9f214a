using UnityEngine;

namespace TeamManage.Roster 
{
	/// <summary>
	/// None is 0, meaning no card is selected.
	/// </summary>
	public enum SelectCardType
	{
		None = 0,
		Lineup,
		Inven,
	}
	
	/// <summary>
	/// Same order as PlayerEquipManage.PlayerSortType, but a distinct type.
	/// </summary>
	public enum PlayerSortType
	{
		HighOverall = 0,   // 오버롤 높은 순
		LowOverall,    // 오버롤 낮은 순
		NewPlayer,     // 최근선수 순
		OldPlayer,     // 옛선수 순
		Power,         // 파워 높은 순
		RContact,      // 우타 높은 순
		LContact,      // 좌타 높은 순
	}
	
	//open type
	public enum SortFilterOpenType
	{
		SortType = 0,
		FilterType,
	}
	
	/// <summary>
	/// forced defaults to true, as in the filter delegate.
	/// </summary>
	public delegate void dgOnClickPlayerSort(PlayerSortType type, bool forced = true);
	public delegate void dgOnSortFilterOpen(SortFilterOpenType type);
}
