using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// One side of the match in play: its line-up turned into match players, the batting order,
	/// the fielders by position, who controls it and its substitutions.
	/// </summary>
	public class Team
	{
		public const int BATTER_COUNT = 9;

		public TeamInfo teamInfo { get; private set; }
		public StaffBase[] staffs { get { return teamInfo.staffs; } }

		public ControlType controlType { get; set; }
		public bool isAI { get { return controlType == ControlType.AI; } }
		public bool isControl { get { return controlType == ControlType.Player; } }
		public bool isMyTeam { get { return teamInfo.isUserTeam; } }
		public bool autoBaseRun { get; set; }
		public bool autoDefThrow { get; set; }
		public int pauseCount { get; set; }
		public MatchPlayerStatus matchPlayerState { get; set; }
		public DefenseFormationData defenseForm { get; private set; }

		/// <summary> The nine batters in batting order. </summary>
		public Player[] batters { get; private set; }
		/// <summary> The pitching staff, the starter first. </summary>
		public Player[] pitchers { get; private set; }
		/// <summary> Who fields each position now. </summary>
		public Dictionary<PlayerPosition, Player> defender { get; private set; }
		public Player pitcher { get { return GetDefender(PlayerPosition.P); } }
		public Player catcher { get { return GetDefender(PlayerPosition.C); } }

		public int curBattingOrder { get; private set; }
		public Player curBatter { get { return batters[curBattingOrder]; } }

		public List<ChangeViewData> changeList { get; private set; }
		public E_PLAYER_POSITION changePlayerRole { get; set; }
		public bool isPitcherChange { get; private set; }

		private readonly List<Player> allPlayers = new List<Player>();
		private readonly int lineupCount;

		public Team(TeamInfo info)
		{
			teamInfo = info;
			controlType = info.isUserTeam ? ControlType.Player : ControlType.AI;
			matchPlayerState = MatchPlayerStatus.Init;
			defenseForm = new DefenseFormationData();
			changeList = new List<ChangeViewData>();
			changePlayerRole = E_PLAYER_POSITION.ePP_NONE;
			defender = new Dictionary<PlayerPosition, Player>();

			var battingOrder = new List<Player>();
			var bench = new List<Player>();
			var staff = new List<Player>();
			foreach (PlayerBase playerBase in info.players)
			{
				if (playerBase == null)
					continue;
				Player player = new Player(playerBase);
				allPlayers.Add(player);
				if (0 <= player.batterIdx && player.batterIdx < BATTER_COUNT && player.batterPos != PlayerPosition.None && player.batterPos != PlayerPosition.Max)
					battingOrder.Add(player);
				else if (player.lineupData.IsSubPosition())
					bench.Add(player);
				if (player.pitcherPos == PlayerPosition.SP || player.pitcherPos == PlayerPosition.RP || player.pitcherPos == PlayerPosition.CP)
					staff.Add(player);
			}
			battingOrder.Sort((a, b) => a.batterIdx.CompareTo(b.batterIdx));
			staff.Sort((a, b) => a.pitcherIdx.CompareTo(b.pitcherIdx));
			lineupCount = battingOrder.Count;
			// The bench follows the batting order: a pinch hitter or fielder comes from there.
			battingOrder.AddRange(bench);
			batters = battingOrder.ToArray();
			pitchers = staff.ToArray();

			// Keyed by every line-up position, the designated hitter's too (the defence line-up screen
			// shows position 0 to the last).
			for (int i = 0; i < lineupCount; ++i)
				defender[batters[i].batterPos] = batters[i];
			// With a designated hitter the starting pitcher fields but does not bat; without one the DH key is there, empty.
			if (defender.ContainsKey(PlayerPosition.P) == false && pitchers.Length > 0)
				defender[PlayerPosition.P] = pitchers[0];
			if (defender.ContainsKey(PlayerPosition.DH) == false)
				defender[PlayerPosition.DH] = null;
		}

		/// <summary>
		/// A line-up plays when it has nine batters and a player at each of the nine fielding
		/// positions, the pitcher included.
		/// </summary>
		public bool IsValidLineup()
		{
			if (lineupCount != BATTER_COUNT)
				return false;
			for (PlayerPosition pos = PlayerPosition.P; pos <= PlayerPosition.RF; ++pos)
			{
				if (GetDefender(pos) == null)
					return false;
			}
			return true;
		}

		public Player GetDefender(PlayerPosition position)
		{
			Player player;
			return defender.TryGetValue(position, out player) ? player : null;
		}

		public void SetBattingOrder(int order)
		{
			curBattingOrder = order % BATTER_COUNT;
		}

		/// <summary> The next batter comes up; after the ninth the order starts again. </summary>
		public void IncBattingOrder()
		{
			SetBattingOrder(curBattingOrder + 1);
		}

		public Player FindPlayer(int playerID)
		{
			return allPlayers.Find(p => p.playerID == playerID);
		}

		/// <summary>
		/// The incoming player takes the outgoing one's batting slot and field position; one who
		/// came from the bench leaves his bench place to the outgoing one. False when either is
		/// not on this team, or the incoming one is already in the game.
		/// </summary>
		public bool ChangePlayer(int outPlayerID, int inPlayerID)
		{
			Player outPlayer = FindPlayer(outPlayerID);
			Player inPlayer = FindPlayer(inPlayerID);
			int benchSlot = System.Array.IndexOf(batters, inPlayer);
			if (outPlayer == null || inPlayer == null || (0 <= benchSlot && benchSlot < BATTER_COUNT) || defender.ContainsValue(inPlayer))
				return false;

			isPitcherChange = outPlayer == pitcher;
			int slot = System.Array.IndexOf(batters, outPlayer);
			if (slot >= 0)
			{
				batters[slot] = inPlayer;
				inPlayer.batterIdx = slot;
				inPlayer.batterPos = outPlayer.batterPos;
				if (benchSlot >= 0)
					batters[benchSlot] = outPlayer;
			}
			foreach (PlayerPosition pos in new List<PlayerPosition>(defender.Keys))
			{
				if (defender[pos] == outPlayer)
				{
					defender[pos] = inPlayer;
					inPlayer.batterPos = pos;
				}
			}
			changeList.Add(new ChangeViewData(inPlayer, outPlayer, ChangeViewData.ChangeType.PlayerChange));
			return true;
		}

		/// <summary> Puts a player who takes the field at the position of his line-up slot. </summary>
		public void LocatePosition(Player player)
		{
			if (player == null)
				return;
			PlayerPosition pos = player.isPitcher ? PlayerPosition.P : player.batterPos;
			if (pos != PlayerPosition.None && pos != PlayerPosition.DH)
				defender[pos] = player;
		}

		/// <summary> Takes the team's players off the field (their models are hidden). </summary>
		public void ClearPlayer()
		{
			foreach (Player player in allPlayers)
			{
				if (player.playerObject != null)
					player.SetActive(false);
			}
		}
	}
}
