using System;
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	//=============================================
	//Private Action
	//=============================================

	private void UpdateThrow()
	{
		if (this.CurAction == DEFENSE_ACTION.eDR_THROW_BALL)
		{
			if (this.m_Manager.CurTime >= this.ReachTime)
			{
				this.DoInstantThrow();
			}
			// A plain throw returns even when not yet due.
			return;
		}
		if (this.CurAction != DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP || this.m_Manager.CurTime < this.ReachTime)
		{
			return;
		}
		// Fielders without a base of their own (none, relay or cut man) go back to watching the
		// ball instead of roaming.
		if (this.MyBase == DEFENSE_ACTION_BASE.None || this.MyBase == DEFENSE_ACTION_BASE.Relay || this.MyBase == DEFENSE_ACTION_BASE.CutMan)
		{
			this.SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
			return;
		}
		this.ActionBase = this.MyBase;
		this.SetAction(DEFENSE_ACTION.eDR_BASE_ROAMING, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
	}
}
