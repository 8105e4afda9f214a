/*
 * Trade subject kinds: Player at zero, then Manager and Coach.
 */
using UnityEngine;

namespace Trade
{
	public enum StateType
	{
		Player				= 0,
		Manager,
		Coach
	}
}
