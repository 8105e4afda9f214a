using UnityEngine;
using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// A screen's list of state UIs: each follows the game state (enter, update while active, exit).
	/// </summary>
	public class GameStateUI
	{
		private List<IGameStateUI> list = new List<IGameStateUI>();

		public void Add(IGameStateUI ui)
		{
			if (ui != null && !list.Contains(ui))
				list.Add(ui);
		}

		public void Del(IGameStateUI ui)
		{
			list.Remove(ui);
		}

		public void Clear()
		{
			list.Clear();
		}

		public void OnEnter(StateType state)
		{
			for (int i = 0; i < list.Count; ++i)
				list[i].OnEnter(state);
		}

		public void OnUpdate(StateType state)
		{
			for (int i = 0; i < list.Count; ++i)
			{
				if (list[i].isActive)
					list[i].OnUpdate(state);
			}
		}

		public void OnExit(StateType state)
		{
			for (int i = 0; i < list.Count; ++i)
				list[i].OnExit(state);
		}
	}
}
