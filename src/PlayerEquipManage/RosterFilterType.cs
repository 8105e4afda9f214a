/*
 * Roster filter values start at one, so zero matches no member.
 */
using UnityEngine;

namespace PlayerEquipManage
{
	public enum RosterFilterType
	{
		RosterA	= 1,
		RosterB	= 2,
		RosterNone	= 3,
	}
}
