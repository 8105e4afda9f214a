/*
 * Builds a match's end-of-turn reports and sends them through static callbacks that the scene
 * sets. The static sends find the current keeper through Instance.gameMgr. At turn end and game
 * end they first run Collect, which compares each batter and pitcher record with the copy in
 * reported and puts only the non-zero differences into homeTeamData and awayTeamData. Reset makes
 * the present records the new base and clears the team data and queued plays; ResetSimul empties
 * the base and queues every play. The other sends just call their callback when one is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// Keeps what the server has to hear at the end of each turn of a match: the count, the
	/// runners, the records that changed since the last report and the plays that happened. The
	/// sends go through the callbacks the scene sets for its game mode.
	/// </summary>
	public class GameKeeper
	{
		/// <summary> One side's changes of the turn. </summary>
		public class TeamData
		{
			public List<xPlayerRecord> pitcherRecords = new List<xPlayerRecord>();
			public List<xPlayerRecord> batterRecords = new List<xPlayerRecord>();
			public List<xStreakRecord> streakRecords = new List<xStreakRecord>();
			/// <summary>
			/// Not emptied by Clear; AddPitcherStamina keeps one entry per pitcher and updates it
			/// in place.
			/// </summary>
			public List<xPlayerValue> pitcherStamina = new List<xPlayerValue>();

			public void Clear()
			{
				pitcherRecords.Clear();
				batterRecords.Clear();
				streakRecords.Clear();
			}
		}

		/// <summary>
		/// When a callback is null its send is skipped; turn end and game end then call Reset
		/// instead.
		/// </summary>
		public static Func<GameKeeper, Net.Result> onSendInningChange;
		public static Func<bool, List<ChangeData>, Net.Result> onSendPlayerChange;
		public static Func<GameKeeper, Net.Result> onSendTurnEnd;
		public static Func<GameKeeper, Net.Result> onSendGameEnd;
		public static Func<PlayType, Net.Result> onSendPlayType;
		public static Func<Net.Result> onSendHrDerbyMatchStart;
		public static Func<int, int, Net.Result> onSendHrDerbyThrow;
		public static Func<bool, int, int, float, int, Net.Result> onSendHrDerbyHitResult;
		public static Func<Net.Result> onSendHrDerbyMatchEnd;
		public static Func<int, bool, int, int, Net.Result> onSendHrModeData;

		/// <summary> True while an inning change waits for the server's answer. </summary>
		public static bool isPauseInningChange { get; private set; }

		public GameManager gameMgr { get { return Instance.gameMgr; } }
		private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
		/// <summary>
		/// Null when no game manager exists, which makes every static send that needs a keeper
		/// return early.
		/// </summary>
		private static GameKeeper current { get { return Instance.gameMgr == null ? null : Instance.gameMgr.gameKeeper; } }

		public TeamData homeTeamData { get; private set; }
		public TeamData awayTeamData { get; private set; }
		/// <summary>
		/// The home side when the home team is the user's, and the away side otherwise.
		/// </summary>
		public TeamData userTeamData { get { return gameMgr.homeTeam.isMyTeam ? homeTeamData : awayTeamData; } }

		public int gameNo { get { return gameMgr.dataMgr.gameNo; } }
		public int playInning { get { return gameInfo.inning; } }
		public InningType playInningType { get { return gameInfo.inningType; } }
		public int playInningScore { get { return gameInfo.inningScore; } }
		public int homeTeamScore { get { return gameInfo.homeScore; } }
		public int awayTeamScore { get { return gameInfo.awayScore; } }
		public int outCount { get { return gameInfo.outCount; } }
		public int strikeCount { get { return gameInfo.strikeCount; } }
		public int ballCount { get { return gameInfo.ballCount; } }
		public int batterIndex { get { return gameMgr.attackTeam.curBattingOrder; } }
		/// <summary>
		/// The stamina value is truncated to an int.
		/// </summary>
		public int pitcherStamina { get { return (int)gameMgr.defenseTeam.pitcher.StaminaValue; } }
		public int pitchCount { get { return gameMgr.defenseTeam.pitcher.playerBase.pitchCount; } }

		public xRunnerData runner_01Base { get { return GetRunner(0); } }
		public xRunnerData runner_02Base { get { return GetRunner(1); } }
		public xRunnerData runner_03Base { get { return GetRunner(2); } }

		/// <summary>
		/// The recorder keeps unique ids; these turn them into player ids, giving 0 when none is
		/// set or no pitcher matches.
		/// </summary>
		public int winPitcherID { get { return FindPlayerID(gameMgr.gameRecorder.winPitcherUID); } }
		public int losePitcherID { get { return FindPlayerID(gameMgr.gameRecorder.losePitcherUID); } }
		public int savePitcherID { get { return FindPlayerID(gameMgr.gameRecorder.savePitcherUID); } }

		public int situationCount { get { return gameMgr.sendSituation.Count; } }

		/// <summary> The record values already reported, by record object. </summary>
		private readonly Dictionary<object, int[]> reported = new Dictionary<object, int[]>();

		public GameKeeper()
		{
			homeTeamData = new TeamData();
			awayTeamData = new TeamData();
		}

		public GameSituationInfo GetSituation(int index)
		{
			// An index out of range gives null instead of throwing.
			if (index < 0 || gameMgr.sendSituation.Count <= index)
				return null;
			return gameMgr.sendSituation[index];
		}

		/// <summary> The runner on base (0 first, 1 second, 2 third) and the pitcher charged with him. </summary>
		private xRunnerData GetRunner(int index)
		{
			Player runner = null;
			// A running simulator is asked first; otherwise the runner is the player at position
			// ePP_RUNNER_1B plus the index.
			if (Instance.matchSimulator != null)
				runner = Instance.matchSimulator.GetRunner(index);
			else if (gameMgr.playerMgr != null)
				runner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + index);
			if (runner == null)
				return new xRunnerData(0, 0);
			PlayerRecorder pitcher = runner.recorder == null ? null : runner.recorder.opponentPitcher;
			// The second value is the subID of the pitcher charged with the runner, or 0 when the
			// runner has no recorder or no opponent pitcher.
			return new xRunnerData(runner.playerID, pitcher == null ? 0 : pitcher.pitcherRecord.subID);
		}

		private int FindPlayerID(int uniqueID)
		{
			if (uniqueID == 0)
				return 0;
			// Only the pitchers of both teams are searched, so only a pitcher's unique id can
			// match.
			foreach (Team team in new Team[] { gameMgr.homeTeam, gameMgr.awayTeam })
			{
				foreach (Player player in team.pitchers)
				{
					if (player.uniqueId == uniqueID)
						return player.playerID;
				}
			}
			return 0;
		}

		/// <summary> Gathers the record changes since the last report into the team data. </summary>
		private void Collect()
		{
			Collect(gameMgr.homeTeam, homeTeamData);
			Collect(gameMgr.awayTeam, awayTeamData);
		}

		private void Collect(Team team, TeamData data)
		{
			// Emptied first, so the team data holds only this call's differences.
			data.Clear();
			TeamRecord record = (team == gameMgr.homeTeam ? gameMgr.gameRecorder.homeTeam : gameMgr.gameRecorder.awayTeam).GetTeamRecord();
			foreach (BatterRecord rec in record.batterRecords)
				AddChanges(rec, rec.subID, rec.record, data.batterRecords);
			foreach (PitcherRecord rec in record.pitcherRecords)
				AddChanges(rec, rec.subID, rec.record, data.pitcherRecords);
		}

		private void AddChanges(object key, int playerID, int[] values, List<xPlayerRecord> list)
		{
			int[] last;
			// A record that was never reported has no entry and counts from zero.
			reported.TryGetValue(key, out last);
			for (int type = 0; type < values.Length; ++type)
			{
				// The position in the record array is the record type. Example: a value of 3 last
				// reported as 1 adds a delta of 2 for that type; an unchanged value adds nothing.
				int delta = values[type] - (last == null ? 0 : last[type]);
				if (delta != 0)
					list.Add(new xPlayerRecord(playerID, type, delta));
			}
		}

		public void AddPitcherStamina(int teamID, int playerID, int stamina)
		{
			// Any teamID other than the home team's is put on the away side.
			TeamData data = gameMgr.homeTeam.teamInfo.teamID == teamID ? homeTeamData : awayTeamData;
			xPlayerValue value = data.pitcherStamina.Find(v => v.playerID == playerID);
			if (value == null)
			{
				value = new xPlayerValue();
				value.playerID = playerID;
				data.pitcherStamina.Add(value);
			}
			// A second call for the same pitcher overwrites the value instead of adding another
			// entry.
			value.statValue = stamina;
		}

		/// <summary> The turn was reported: what was sent is the new base, and the sent plays are dropped. </summary>
		public void Reset()
		{
			// The base is rebuilt from scratch with copies of the arrays, so later changes to the
			// live records do not alter it.
			reported.Clear();
			foreach (GameRecorder.TeamRecorder team in new GameRecorder.TeamRecorder[] { gameMgr.gameRecorder.homeTeam, gameMgr.gameRecorder.awayTeam })
			{
				TeamRecord record = team.GetTeamRecord();
				foreach (BatterRecord rec in record.batterRecords)
					reported[rec] = (int[])rec.record.Clone();
				foreach (PitcherRecord rec in record.pitcherRecords)
					reported[rec] = (int[])rec.record.Clone();
			}
			homeTeamData.Clear();
			awayTeamData.Clear();
			// Clearing the queue means the next report starts with no plays.
			gameMgr.sendSituation.Clear();
		}

		/// <summary> A simulated match is reported whole: nothing counts as sent and every play goes out. </summary>
		public void ResetSimul()
		{
			reported.Clear();
			homeTeamData.Clear();
			awayTeamData.Clear();
			gameMgr.sendSituation.Clear();
			// Copies every play in gameSituation into the send queue, so the next report carries
			// the whole game.
			for (int i = 0; i < gameMgr.gameSituation.count; ++i)
				gameMgr.sendSituation.Add(gameMgr.gameSituation[i]);
		}

		public static void UnPauseInningChange()
		{
			isPauseInningChange = false;
		}

		public void LOG_GameTurnEnd()
		{
			Debug.LogFormat("[GameKeeper] turn end {0} {1}: score {2}-{3} out {4} S{5} B{6} batter {7}", playInning, playInningType, awayTeamScore, homeTeamScore, outCount, strikeCount, ballCount, batterIndex);
		}

		public void LOG_GameRecords()
		{
			Debug.LogFormat("[GameKeeper] records home {0}/{1} away {2}/{3}", homeTeamData.batterRecords.Count, homeTeamData.pitcherRecords.Count, awayTeamData.batterRecords.Count, awayTeamData.pitcherRecords.Count);
		}

		public void LOG_GameSituations()
		{
			for (int i = 0; i < situationCount; ++i)
				Debug.Log(GetSituation(i).ToString());
		}

		public void LOG_GameInningChange()
		{
			Debug.LogFormat("[GameKeeper] inning change {0} {1}", playInning, playInningType);
		}

		////////////////////////////////////////////////////////////////////////////// sends

		public static void OnSend_INGAME_TURNEND()
		{
			GameKeeper keeper = current;
			if (keeper == null)
				return;
			// Collect runs before the callback so the team data holds this turn's changes; with no
			// callback set, Reset takes them as reported at once.
			keeper.Collect();
			if (onSendTurnEnd != null)
				onSendTurnEnd(keeper);
			else
				keeper.Reset();
		}

		public static void OnSend_INGAME_GAMEEND()
		{
			GameKeeper keeper = current;
			if (keeper == null)
				return;
			keeper.Collect();
			if (onSendGameEnd != null)
				onSendGameEnd(keeper);
			else
				keeper.Reset();
		}

		/// <summary> Asks the server for the inning change; play waits for its answer when one is sent. </summary>
		public static void OnSend_INGAME_INNINGCHANGE()
		{
			GameKeeper keeper = current;
			if (keeper == null || onSendInningChange == null)
				return;
			// True only when the send returns OK, and it then stays true until
			// UnPauseInningChange.
			isPauseInningChange = onSendInningChange(keeper).isOK;
		}

		public static void OnSend_INGAME_PLAYER_CHANGE(bool isAway, List<ChangeData> changeList)
		{
			if (onSendPlayerChange != null)
				onSendPlayerChange(isAway, changeList);
		}

		public static void OnSend_INGAME_PLAYTYPE(PlayType type)
		{
			if (onSendPlayType != null)
				onSendPlayType(type);
		}

		public static void OnSend_R_SEASON_HRDERBY_MATCHSTART()
		{
			if (onSendHrDerbyMatchStart != null)
				onSendHrDerbyMatchStart();
		}

		public static void OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
		{
			if (onSendHrDerbyThrow != null)
				onSendHrDerbyThrow(remainSecond, concentrate);
		}

		public static void OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
		{
			if (onSendHrDerbyHitResult != null)
				onSendHrDerbyHitResult(isHome, remainSecond, concentrate, distance, homerunCount);
		}

		public static void OnSend_R_SEASON_HRDERBY_MATCHEND()
		{
			if (onSendHrDerbyMatchEnd != null)
				onSendHrDerbyMatchEnd();
		}

		public static void OnSend_N_HOMERUNMODE_DATA(int point, bool isHomerun, int combo, int distance)
		{
			if (onSendHrModeData != null)
				onSendHrModeData(point, isHomerun, combo, distance);
		}
	}
}
