/*
 * A two-way position filter, with Pitcher at zero and Batter at one.
 */
using UnityEngine;

namespace PlayerEquipManage
{
	public enum PositionFilterType
	{
		Pitcher,
		Batter,
	}
}
