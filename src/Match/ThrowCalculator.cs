using UnityEngine;

namespace Match
{
	public static class ThrowCalculator
	{
		/// <summary>
		/// Whether a throw to the base makes a close play: a live runner is heading there and the
		/// throw beats him by no more than Throw_Defense_Offset_Max seconds (or loses by no more
		/// than Throw_Defense_Offset_Min). Only such hurried throws may go astray.
		/// </summary>
		public static bool Calc_TightThrow(DefenseAI thrower, DEFENSE_ACTION_BASE targetBase)
		{
			if (thrower == null || thrower.m_Manager == null)
				return false;
			DefenseAIManager mgr = thrower.m_Manager;
			PlayerAIAttack runner = mgr.GetBaseAheadRunner(targetBase, false);
			if (runner == null)
				return false;

			Vector3 basePos = Utility.GetBasePos((int)targetBase);
			float throwTime = Utility.GetExpectedThrowTimeNew(thrower.Position, basePos, thrower.fThrowSpeed, 0f, true);
			float runTime = mgr.playerMgr.runnerMgr.GetExpectedRunTime(runner, runner.m_Player.GetFootStepPos_YZero(), basePos);
			float margin = runTime - throwTime;
			return -AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Defense_Offset_Min) <= margin
				&& margin <= AIDefenseConstTBL.GetData(AIDefenseConstantsType.Throw_Defense_Offset_Max);
		}
	}
}
