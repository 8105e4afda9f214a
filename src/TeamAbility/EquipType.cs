/*
 * Equip or Select mode; Max equals two and closes the list.
 */
using UnityEngine;

namespace TeamAbility
{
	public enum EquipType
	{
		Equip	= 0,
		Select,
		Max,
	}
}
