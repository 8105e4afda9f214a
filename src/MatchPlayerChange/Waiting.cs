using System;

namespace MatchPlayerChange
{
	/// <summary>
	/// Change popup state: nothing to do until the pause ends or the user opens the swap screen;
	/// no timer runs down.
	/// </summary>
	[Serializable]
	public class Waiting : IState
	{
		private MatchPlayerChangeUI owner;

		public Waiting(MatchPlayerChangeUI owner)
		{
			this.owner = owner;
		}

		public void Enter()
		{
		}

		public void Execute()
		{
		}

		public void Exit()
		{
		}
	}
}
