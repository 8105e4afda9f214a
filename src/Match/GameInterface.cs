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
		/// <summary> What a screen attaches: it gets the notification's arguments. </summary>
		public delegate void InterfaceHandler(params object[] args);

		/// <summary> Key of a time-out reserved from the game menu. </summary>
		public const string INTERFACE_MENU_RESER = "OnMenuReserve";

		private readonly Dictionary<object, InterfaceHandler> handlers = new Dictionary<object, InterfaceHandler>();
		private readonly List<IGameStateUI> stateUIs = new List<IGameStateUI>();

		/// <summary> Penalty shown for the last pause: 0 none, 1 or 2 a penalty kind. </summary>
		public int paneltyType { get; set; }

		private GameManager gameMgr { get { return Instance.gameMgr; } }

		#region handlers
		/// <summary> Replaces the handler under key. </summary>
		public void AttachDelegate(object key, InterfaceHandler handler)
		{
			handlers[key] = handler;
		}

		/// <summary> Adds a handler under key beside those already there. </summary>
		public void AddDelegate(object key, InterfaceHandler handler)
		{
			InterfaceHandler cur;
			handlers.TryGetValue(key, out cur);
			handlers[key] = cur + handler;
		}

		private void Notify(object key, params object[] args)
		{
			InterfaceHandler handler;
			if (handlers.TryGetValue(key, out handler) && handler != null)
				handler(args);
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

		/// <summary> Home run mode: a hit's result kind, its points, a sub value (combo) and the multiplier. </summary>
		public void OnHRResult(HRGameResult type, int value, int subValue = 0, int rate = 1)
		{
			Notify("OnGameHRHitResult", type, value, subValue, rate);
		}

		/// <summary> Home run mode: which stadium targets (left, center, right) are lit. </summary>
		public void OnStadiumHR(bool left, bool center, bool right) { Notify("OnStadiumHR", left, center, right); }
		public void OnBullsEye(bool left, bool center, bool right) { Notify("OnBullsEye", left, center, right); }
		public void OnSpecialBall(int specialBallID) { Notify(InterfaceToken.AttackHit, specialBallID); }
		public void OnBurningStart() { Notify("OnGameHRModeBurning"); }
		public void OnStartTime(float time) { Notify("OnStartTime", time); }

		/// <summary> The result of a turn, and the runner it concerns (null for the batter). </summary>
		public void OnTurnResult(TurnResult result, Player player)
		{
			Debug.LogFormat("TurnResult {0} {1}", result, player != null ? player.playerID : 0);
			Notify("OnTurnResult", result, player);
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

		/// <summary>
		/// The user takes over his team's play from the AI; asked from the match menu (notify), the
		/// played module is reserved too, at once during a local game's pitch, else for the next batter.
		/// </summary>
		public void OnManualMode(bool notify = true)
		{
			Team team = gameMgr.homeTeam.isMyTeam ? gameMgr.homeTeam : gameMgr.awayTeam;
			team.controlType = ControlType.Player;
			if (notify)
			{
				ReserveModule(gameMgr.isNetworkGame ? PlayModuleType.Network : PlayModuleType.Single, gameMgr.isLocalGame && gameMgr.GetGameState() == StateType.PitchAndSteal);
				Notify("OnManualMode");
			}
		}

		/// <summary>
		/// The user hands his team's play to the AI; asked from the match menu (notify), the simulated
		/// module is reserved too, at once while a batter comes up, else for the next batter.
		/// </summary>
		public void OnSimulataionMode(bool notify = true)
		{
			Team team = gameMgr.homeTeam.isMyTeam ? gameMgr.homeTeam : gameMgr.awayTeam;
			team.controlType = ControlType.AI;
			if (notify)
			{
				ReserveModule(gameMgr.isNetworkGame ? PlayModuleType.NetworkAI : PlayModuleType.SingleAI, gameMgr.GetGameState() == StateType.BatterAdmission);
				Notify("OnSimulataionMode");
			}
		}

		/// <summary>
		/// The module that takes over from the current one: at once, or as the next batter comes up
		/// (GameManager.SetGameState).
		/// </summary>
		private void ReserveModule(PlayModuleType type, bool atOnce)
		{
			gameMgr.gameModule.SetNextModule(type);
			if (atOnce)
				gameMgr.ChangeReservedModule();
		}

		/// <summary> A reserved module has taken over (the menu clears its reservation). </summary>
		public void OnChangeSimulModule() { Notify("onChangeSimulModule"); }

		/// <summary> Runner commands: the runner toward baseType goes (true) or goes back (false). </summary>
		public void OnRun(BaseType baseType, bool run) { Notify("OnRun", baseType, run); }
		public void OnRunAll(bool run) { Notify("OnRunAll", run); }

		/// <summary> Fielder command: throw to a base (Max: back to the pitcher). </summary>
		public void OnThrow(BaseType baseType) { Notify("OnThrow", baseType); }
		public void OnStealThrow() { Notify("OnStealThrow"); }

		public void OnBatterReady() { Notify("OnBatterReady"); }

		public void OnSwitchDefenseFormation(int formationID)
		{
			gameMgr.defenseTeam.defenseForm.formationId = formationID;
			if (gameMgr.defenseAIMgr != null)
				gameMgr.defenseAIMgr.SetFormation(formationID, false);
			Notify("RefreshShift");
		}

		/// <summary> Substitutions chosen on the change screen. </summary>
		public void OnPlayerChange(List<ChangeData> datas) { Notify("OnPlayerChange", datas); }
		public void OnChangePlayer() { Notify("OnChangePlayer"); }
		public void OnChangePlayerCancel() { Notify("OnChangePlayerCancel"); }

		/// <summary> The reservation is taken back: the current module plays on, the user's side as it plays. </summary>
		public void OnCancleModuleChange()
		{
			gameMgr.gameModule.SetNextModule(gameMgr.curModuleType);
			Team team = gameMgr.homeTeam.isMyTeam ? gameMgr.homeTeam : gameMgr.awayTeam;
			team.controlType = gameMgr.isManualGame ? ControlType.Player : ControlType.AI;
			Notify("OnCancleModuleChange");
		}

		/// <summary> The user only watches: the watched module is reserved, at once during a local game's pitch, else for the next batter. </summary>
		public void OnViewMode(bool penalty = false)
		{
			ReserveModule(gameMgr.isNetworkGame ? PlayModuleType.NetworkView : PlayModuleType.SingleView, gameMgr.isLocalGame && gameMgr.GetGameState() == StateType.PitchAndSteal);
			Notify("OnViewMode", penalty);
		}
		public void OnViewCamChange() { Notify("OnViewCamChange"); }
		public void OnGameExit(GameMode mode, PlayModuleType moduleType) { Notify("OnGameExit", mode, moduleType); }

		/// <summary> The time-out button: the game stops until it is pressed again. </summary>
		public void OnTime()
		{
			gameMgr.gameInfo.isMyPause = !gameMgr.gameInfo.isMyPause;
			Notify("OnTime");
		}

		/// <summary> A screen stops the game (true) or lets it go on (false); decrease is passed to the server as the pause's count flag. </summary>
		public void OnTime(bool pause, bool decrease = false)
		{
			gameMgr.gameInfo.isMyPause = pause;
			if (gameMgr.isNetworkGame)
				Instance.matchProtocol.OnSend_N_MATCH_PAUSE(pause, decrease);
		}
		#endregion
	}
}
