/*
 * Declares the states Default, Refresh and Complete, and a calculation type that adds or
 * subtracts.
 */
using UnityEngine;

namespace TodayPlayer
{
	public enum State
	{
		Default				= 0,
		Refresh,
		Complete
	}
	
	public enum CalcType
	{
		Add					= 0,
		Sub
	}
}
