/*
 * Equipment steps: player selection comes first, then equipment; Max equals two.
 */
using UnityEngine;

namespace PlayerEquipManage
{
	public enum StepType
	{
		PlayerSelect = 0,
		EquipSelect,
		Max
	}
}
