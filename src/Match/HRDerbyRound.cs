using UnityEngine;
using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// One match of the tournament: round number, its index in the round and the two players.
	/// </summary>
	public class HRDerbyRound
	{
		public int noRound { get; private set; }
		public int playIndex { get; private set; }
		// Round 1: the players' numbers. Later rounds: the play indexes of the previous round
		// whose winners meet here.
		public int source01 { get; private set; }
		public int source02 { get; private set; }

		public HRDerbyPlayerEx homePlayer { get; set; }
		public HRDerbyPlayerEx awayPlayer { get; set; }

		public bool isPlaying { get; private set; }
		public bool isResult { get; private set; }

		public bool isValid { get { return homePlayer != null && awayPlayer != null; } }
		public bool isUserCtrl { get { return isValid && (homePlayer.isUser || awayPlayer.isUser); } }

		public HRDerbyRound(SeasonHomerunTournament data)
		{
			noRound = data.round;
			playIndex = data.index;
			source01 = data.player01;
			source02 = data.player02;
		}

		public void OnPlaying()
		{
			isPlaying = true;
		}

		public void OnResult()
		{
			isPlaying = false;
			isResult = true;
		}

		public HRDerbyPlayerEx GetUserPlayer()
		{
			if (homePlayer != null && homePlayer.isUser)
				return homePlayer;
			if (awayPlayer != null && awayPlayer.isUser)
				return awayPlayer;
			return null;
		}

		/// <summary>
		/// The player the user does not control (the away one when neither is the user's).
		/// </summary>
		public HRDerbyPlayerEx GetAIPlayer()
		{
			if (homePlayer != null && homePlayer.isUser)
				return awayPlayer;
			return (awayPlayer != null && awayPlayer.isUser) ? homePlayer : awayPlayer;
		}

		/// <summary>
		/// The winner once the round has a result: more home runs, then the longer distance, then home.
		/// </summary>
		public HRDerbyPlayerEx GetWinner()
		{
			if (!isResult || !isValid)
				return null;
			if (homePlayer.totalCount != awayPlayer.totalCount)
				return homePlayer.totalCount > awayPlayer.totalCount ? homePlayer : awayPlayer;
			return awayPlayer.maxDistance > homePlayer.maxDistance ? awayPlayer : homePlayer;
		}
	}

	/// <summary>
	/// A round's result as the server sends it.
	/// </summary>
	public class HRDerbyRoundResult
	{
		public int roundNumber;
		public int homeNoPlayer;
		public int awayNoPlayer;
		public int homeHRCount;
		public int awayHRCount;

		/// <summary>
		/// Earlier rounds first, so that winners move on before the next round's results.
		/// </summary>
		public static int Compare(HRDerbyRoundResult left, HRDerbyRoundResult right)
		{
			return left.roundNumber.CompareTo(right.roundNumber);
		}
	}

	/// <summary>
	/// All matches of the tournament.
	/// </summary>
	public class HRDerbyRounds
	{
		private List<HRDerbyRound> list = new List<HRDerbyRound>();

		public List<HRDerbyRound> rounds { get { return list; } }

		public int noMaxRound
		{
			get
			{
				int max = 0;
				foreach (HRDerbyRound r in list)
					max = Mathf.Max(max, r.noRound);
				return max;
			}
		}

		public void Clear()
		{
			list.Clear();
		}

		public void Add(HRDerbyRound round)
		{
			list.Add(round);
		}

		public HRDerbyRound GetRound(int noRound, int playIndex)
		{
			return list.Find(r => r.noRound == noRound && r.playIndex == playIndex);
		}

		public List<HRDerbyRound> GetRounds(int noRound)
		{
			return list.FindAll(r => r.noRound == noRound);
		}

		public HRDerbyRound FindRound(int noRound, int awayNumber, int homeNumber)
		{
			return list.Find(r => r.noRound == noRound && r.isValid && r.awayPlayer.number == awayNumber && r.homePlayer.number == homeNumber);
		}

		/// <summary>
		/// A round ends when every one of its matches has a result.
		/// </summary>
		public bool IsRoundEnd(int noRound)
		{
			List<HRDerbyRound> rounds = GetRounds(noRound);
			return rounds.Count > 0 && rounds.TrueForAll(r => r.isResult);
		}

		/// <summary>
		/// Marks every match of a round as played.
		/// </summary>
		public void RoundFinish(int noRound)
		{
			foreach (HRDerbyRound r in GetRounds(noRound))
			{
				if (!r.isResult)
					r.OnResult();
			}
		}

		/// <summary>
		/// Moves the winner of a finished match into the match of the next round that waits for it.
		/// </summary>
		public void SetPlayer(HRDerbyRound round)
		{
			HRDerbyPlayerEx winner = round.GetWinner();
			if (winner == null)
				return;

			foreach (HRDerbyRound next in GetRounds(round.noRound + 1))
			{
				if (next.source01 == round.playIndex)
					next.homePlayer = new HRDerbyPlayerEx(winner.derbyPlayer);
				else if (next.source02 == round.playIndex)
					next.awayPlayer = new HRDerbyPlayerEx(winner.derbyPlayer);
			}
		}
	}

	/// <summary>
	/// The tournament's players by number.
	/// </summary>
	public class HRDerbyPlayers : List<HRDerbyPlayer>
	{
		public HRDerbyPlayer GetPlayer(int number)
		{
			return Find(p => p.number == number);
		}
	}
}
