using System;
using UnityEngine;

namespace MatchPlayerChange
{
	/// <summary>
	/// Change popup state: the popup shows the other side's pause as a notice for a set time,
	/// then waits (Waiting).
	/// </summary>
	[Serializable]
	public class Notifying : IState
	{
		private const float NOTIFY_TIME = 3.0f;

		private MatchPlayerChangeUI owner;
		private float endTime;

		public Notifying(MatchPlayerChangeUI owner)
		{
			this.owner = owner;
		}

		public void Enter()
		{
			endTime = Time.time + NOTIFY_TIME;
		}

		public void Execute()
		{
			if (Time.time < endTime)
				return;

			owner.ChangeState(MatchPlayerChangeUI.PopupState.Waiting);
		}

		public void Exit()
		{
		}
	}
}
