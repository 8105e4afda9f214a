using UnityEngine;
using System.Collections.Generic;

namespace Match
{
	/// <summary>
	/// Where the tournament stands: round, number of rounds, round state, pitchers per round, the
	/// clock and concentration of the match being played, and the user's home runs so far.
	/// </summary>
	public class HRDerbyInfo
	{
		// Round state 1: the match was drawn and is played again.
		public const int ROUND_STATE_REMATCH = 1;

		public int roundNo;
		public int noMaxRound;
		public int roundState;
		public int pitcherCount;
		public int reward;
		/// <summary> The user's last match end, a SeasonHomerunResult. </summary>
		public int resultRound;
		public HRDerbyStatus status;

		/// <summary> Seconds left on the clock of the match being played. </summary>
		public float playTime;
		public int concentrate;
		/// <summary> Home runs the user hit in the matches already finished. </summary>
		public int homerunCount;
		public bool isDrawRound;

		public bool isWaiting { get { return status == HRDerbyStatus.Waiting; } }
		public bool isPlaying { get { return status == HRDerbyStatus.Playing; } }
		public bool isEnding { get { return status == HRDerbyStatus.Ending || (0 < noMaxRound && noMaxRound < roundNo); } }

		public float GetRoundPlayTime()
		{
			return isDrawRound ? SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime_Rematch)
							   : SeasonHomerunDefineTBL.GetData(SeasonHomerunDefine.PlayTime);
		}
	}

	/// <summary>
	/// The home run tournament: its players (the home run rankers), its matches round by round,
	/// and the home run mode state (buffs, burning) of the match being played.
	/// </summary>
	public class HRDerby
	{
		public HRDerbyInfo info { get; private set; }
		public HRDerbyRounds rounds { get; private set; }
		public HRDerbyPlayers players { get; private set; }
		public HRModeInfo hrInfo { get; private set; }

		public int roundNumber { get { return GetRoundNumber(); } }

		public HRDerby()
		{
			info = new HRDerbyInfo();
			rounds = new HRDerbyRounds();
			players = new HRDerbyPlayers();
			hrInfo = new HRModeInfo();
		}

		/// <summary>
		/// Builds the matches from the tournament schedule, in round and index order.
		/// </summary>
		public bool ApplyRounds(List<SeasonHomerunTournament> list)
		{
			if (list == null || list.Count <= 0)
				return false;

			List<SeasonHomerunTournament> sorted = new List<SeasonHomerunTournament>(list);
			sorted.Sort(SeasonHomerunTournament.Compare);

			rounds.Clear();
			foreach (SeasonHomerunTournament data in sorted)
				rounds.Add(new HRDerbyRound(data));

			info.noMaxRound = rounds.noMaxRound;
			foreach (HRDerbyPlayer player in players)
				SeatPlayer(player);
			return true;
		}

		/// <summary>
		/// Enters a ranker as the player of number rank and seats him in his first-round match.
		/// </summary>
		public void ApplyRanker(PlayerBase player, int rank, int teamID, bool isUser)
		{
			players.RemoveAll(p => p.number == rank);
			HRDerbyPlayer derbyPlayer = new HRDerbyPlayer(player, rank, teamID, isUser);
			players.Add(derbyPlayer);
			players.Sort((l, r) => l.number.CompareTo(r.number));
			SeatPlayer(derbyPlayer);
		}

		private void SeatPlayer(HRDerbyPlayer player)
		{
			foreach (HRDerbyRound round in rounds.GetRounds(1))
			{
				if (round.source01 == player.number)
					round.homePlayer = new HRDerbyPlayerEx(player);
				else if (round.source02 == player.number)
					round.awayPlayer = new HRDerbyPlayerEx(player);
			}
		}

		public void ApplyInfo(int roundNo, int roundCount, int roundState, int pitcherCount)
		{
			info.roundNo = roundNo;
			info.noMaxRound = roundCount;
			info.roundState = roundState;
			info.pitcherCount = pitcherCount;
			info.isDrawRound = roundState == HRDerbyInfo.ROUND_STATE_REMATCH;
			info.playTime = info.GetRoundPlayTime();
		}

		public void ApplyStatus(HRDerbyStatus status)
		{
			info.status = status;
		}

		/// <summary>
		/// The server's word on the user's match (a SeasonHomerunResult): Continue is a draw played
		/// again, otherwise the match is over and the round's winners move on: Ongoing takes the user
		/// to the next round, a loss or the won final ends his derby.
		/// </summary>
		public void ApplyMatchEnd(int playResult, int homeNumber, int awayNumber, int reward)
		{
			info.reward = reward;
			info.resultRound = playResult;
			HRDerbyRound round = rounds.FindRound(info.roundNo, awayNumber, homeNumber);
			if (round == null)
				return;

			if (playResult == (int)SeasonHomerunResult.Continue)
			{
				info.isDrawRound = true;
				info.playTime = info.GetRoundPlayTime();
				return;
			}

			info.isDrawRound = false;
			HRDerbyPlayerEx user = round.GetUserPlayer();
			if (user != null)
				info.homerunCount += user.totalCount;
			round.OnResult();
			rounds.SetPlayer(round);
			info.status = HRDerbyStatus.Waiting;

			foreach (HRDerbyRound other in rounds.GetRounds(info.roundNo))
				rounds.SetPlayer(other);
			if (playResult == (int)SeasonHomerunResult.Ongoing)
			{
				info.roundNo++;
				info.playTime = info.GetRoundPlayTime();
			}
			else
				info.status = HRDerbyStatus.Ending;
		}

		public int GetRoundNumber()
		{
			return info.roundNo;
		}

		/// <summary>
		/// The user's match in the current round (or in the round given).
		/// </summary>
		public HRDerbyRound GetPlayerRound()
		{
			return GetPlayerRound(info.roundNo);
		}

		public HRDerbyRound GetPlayerRound(int noRound)
		{
			return rounds.GetRounds(noRound).Find(r => r.isUserCtrl);
		}

		/// <summary>
		/// The current round's matches; isPlayRound keeps only those with both players.
		/// </summary>
		public List<HRDerbyRound> GetPlayRounds(bool isPlayRound)
		{
			List<HRDerbyRound> list = rounds.GetRounds(info.roundNo);
			if (isPlayRound)
				list.RemoveAll(r => !r.isValid);
			return list;
		}

		/// <summary>
		/// The current round's matches the user does not play.
		/// </summary>
		public List<HRDerbyRound> GetOhterRounds()
		{
			List<HRDerbyRound> list = rounds.GetRounds(info.roundNo);
			list.RemoveAll(r => r.isUserCtrl);
			return list;
		}

		/// <summary>
		/// Before a match of the round starts: unless it is resumed, the opponent starts from
		/// nothing and both players get the round's clock.
		/// </summary>
		public void AdjustAIPlayer(GameManager gameMgr, int noRound)
		{
			HRDerbyRound round = GetPlayerRound(noRound);
			if (round == null || round.isPlaying)
				return;

			HRDerbyPlayerEx ai = round.GetAIPlayer();
			HRDerbyPlayerEx user = round.GetUserPlayer();
			if (ai != null)
			{
				ai.Reset();
				ai.remainTime = info.GetRoundPlayTime();
			}
			if (user != null)
				user.remainTime = info.GetRoundPlayTime();
		}
	}
}
