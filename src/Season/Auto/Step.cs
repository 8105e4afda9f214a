/*
 * Steps of the automatic season flow, from Entry through the match stages to NextRound.
 */
using UnityEngine;

namespace Season.Auto
{
	public enum Step
	{
		None	= 0,
		Entry,

		RoundCheck,
		MatchCheck,

		MatchStart,
		MatchDoing,
		MatchResult,

		MatchResultEx,

		NextRound,
	}
}
