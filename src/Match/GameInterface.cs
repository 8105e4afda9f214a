using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// The match's meeting point with its screens. The engine tells the screens what happened
	/// (each notification calls the handlers attached under its name, and every registered state
	/// UI follows the game state); the screens' buttons come back here as commands, which
	/// this class carries out on the game manager.
	/// </summary>
	public class GameInterface
	{
		private readonly Dictionary<object, Action> handlers = new Dictionary<object, Action>();
		private readonly List<IGameStateUI> stateUIs = new List<IGameStateUI>();

		/// <summary> Penalty shown for the last pause: 0 none, 1 or 2 a penalty kind. </summary>
		public int paneltyType { get; set; }

		private GameManager gameMgr { get { return Instance.gameMgr; } }

		#region handlers
		/// <summary> Replaces the handler under key. </summary>
		public void AttachDelegate(object key, Action handler)
		{
			handlers[key] = handler;
		}

		/// <summary> Adds a handler under key beside those already there. </summary>
		public void AddDelegate(object key, Action handler)
		{
			Action cur;
			handlers.TryGetValue(key, out cur);
			handlers[key] = cur + handler;
		}

		private void Notify(object key)
		{
			Action handler;
			if (handlers.TryGetValue(key, out handler) && handler != null)
				handler();
		}

		public void AddStateUI(IGameStateUI ui)
		{
			if (ui != null && stateUIs.Contains(ui) == false)
				stateUIs.Add(ui);
		}
		#endregion

		#region game state
		public void OnEnter(StateType state)
		{
			foreach (IGameStateUI ui in stateUIs)
				ui.OnEnter(state);
		}

		public void OnUpdate(StateType state)
		{
			foreach (IGameStateUI ui in stateUIs)
			{
				if (ui.isActive)
					ui.OnUpdate(state);
			}
		}

		public void OnExit(StateType state)
		{
			foreach (IGameStateUI ui in stateUIs)
				ui.OnExit(state);
		}
		#endregion

		#region engine to screens
		public void OnReset() { Notify("OnReset"); }
		public void RefreshPlayerStatus() { Notify("RefreshPlayerStatus"); }
		public void RefreshPlayerRecord() { Notify("RefreshPlayerRecord"); }
		public void OnRefreshScoreBoard() { Notify("OnRefreshScoreBoard"); }
		public void OnRefreshFormShift() { Notify("OnRefreshFormShift"); }
		public void OnShield() { Notify("OnShield"); }

		/// <summary> The result of a turn, and the runner it concerns (null for the batter). </summary>
		public void OnTurnResult(TurnResult result, Player player)
		{
			Debug.LogFormat("TurnResult {0} {1}", result, player != null ? player.playerID : 0);
			Notify("OnTurnResult");
		}

		public void OnShowEmoticon(int emoticonID, bool isAttackTeam) { Notify("OnShowEmoticon"); }
		public void OnShowExclamationError(Player player, bool show) { Notify("OnShowExclamationError"); }
		#endregion

		#region screens to engine
		/// <summary> The batter swings: local play swings at once, network play waits for the server. </summary>
		public void OnSwing(bool isAI = false)
		{
			gameMgr.gameInfo.isSwing = true;
			if (gameMgr.isLocalGame)
				gameMgr.OnSwing();
		}

		public void OnBunt(bool isAI = false)
		{
			if (gameMgr.isLocalGame)
				gameMgr.OnBunt();
		}

		public void OnPressBunt(BuntType type)
		{
			gameMgr.gameInfo.isBuntReady = true;
			gameMgr.gameInfo.buntType = type;
		}

		public void OnReleaseBunt(BuntType type, bool isAI = false)
		{
			gameMgr.gameInfo.isBuntReady = false;
			gameMgr.gameInfo.buntType = type;
		}

		public void OnSteal(E_PLAYER_POSITION position, bool steal)
		{
			gameMgr.SetStealToggle(position, steal);
		}

		public void OnHold(BaseType baseType)
		{
			gameMgr.gameInfo.holdBase = baseType;
		}

		/// <summary> The user takes over his team's play from the AI. </summary>
		public void OnManualMode(bool notify)
		{
			Team team = gameMgr.homeTeam.isMyTeam ? gameMgr.homeTeam : gameMgr.awayTeam;
			team.controlType = ControlType.Player;
			if (notify)
				Notify("OnManualMode");
		}

		/// <summary> The user hands his team's play to the AI. </summary>
		public void OnSimulataionMode(bool notify)
		{
			Team team = gameMgr.homeTeam.isMyTeam ? gameMgr.homeTeam : gameMgr.awayTeam;
			team.controlType = ControlType.AI;
			if (notify)
				Notify("OnSimulataionMode");
		}

		/// <summary> The time-out button: the game stops until it is pressed again. </summary>
		public void OnTime()
		{
			gameMgr.gameInfo.isMyPause = !gameMgr.gameInfo.isMyPause;
			Notify("OnTime");
		}
		#endregion
	}
}
