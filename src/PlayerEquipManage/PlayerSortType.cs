using UnityEngine;

namespace PlayerEquipManage
{
	/// <summary>
	/// The numeric order differs from the TeamManage sort enums of the same name, so values cannot
	/// be cast between them.
	/// </summary>
	public enum PlayerSortType
	{
		HighOverall,        // 오버롤 높은 순
		LowOverall,         // 오버롤 낮은 순
		NewPlayer,          // 최근선수 순
		OldPlayer,          // 옛선수 순
		Power,              // 파워 높은 순
		RContact,           // 우타 높은 순
		LContact,           // 좌타 높은 순
	}
}
