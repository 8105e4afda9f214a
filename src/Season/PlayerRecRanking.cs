/*
 * Gathers batting and pitching records from a TeamManager's teams into two flat lists, then
 * answers ranking requests by filtering those lists for one record type and sorting the result
 * with that type's comparer. Init must run before any refresh, since refreshing and the qualifying
 * thresholds read teams through the stored manager. RefreshPlayerRecRanking rebuilds both lists
 * and then lets RecordTopRankers update its own state from this object; while the top rankers
 * report valid, the rebuild is skipped unless forced. Ranking queries read the kept lists, so they
 * reflect the last refresh, except for one pitcher overload that can regather first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	/// <summary>
	/// Holds record lists for one league filter and builds ranked, filtered copies of them on
	/// request; the kept lists themselves are never reordered by a ranking query.
	/// </summary>
	public class PlayerRecRanking
	{
		public PlayerRecRanking(int league)
		{
			// Stays null until Init, so a refresh or a qualifying-threshold query before Init
			// throws a NullReferenceException on teamMgr.
			this.teamMgr = null;
			// A league of 0 or less means no filter, so every team's records are gathered; a
			// positive value keeps only teams whose league equals it.
			this.league = league;
			// 256 is only the starting capacity; the lists grow past it as needed.
			this.batterRecords = new List<BatterRecord>(256);
			this.pitcherRecords = new List<PitcherRecord>(256);
			this.topRankers = new RecordTopRankers();
		}

		public int league { get; private set; }

		public RecordTopRankers recTopRankers
		{
			get
			{
				return this.topRankers;
			}
		}

		/// <summary>
		/// Validity comes from the top rankers alone, and RefreshPlayerRecRanking uses it to decide
		/// whether rebuilding is needed.
		/// </summary>
		public bool isValid
		{
			get
			{
				return this.topRankers.isValid;
			}
		}

		/// <summary>
		/// Empties both lists, so rankings are empty until the next refresh; topRanking is passed
		/// straight on to the top rankers.
		/// </summary>
		public void Init(TeamManager tMgr, int topRanking)
		{
			this.teamMgr = tMgr;
			this.batterRecords.Clear();
			this.pitcherRecords.Clear();
			this.recTopRankers.Init(topRanking);
		}

		/// <summary>
		/// Unlike ClearPlayerRecRanking, this also drops the team manager, so Init must be called
		/// again before the next refresh.
		/// </summary>
		public void Clear()
		{
			this.teamMgr = null;
			this.batterRecords.Clear();
			this.pitcherRecords.Clear();
			this.recTopRankers.Clear();
		}

		/// <summary>
		/// Keeps the team manager, so a later RefreshPlayerRecRanking can rebuild without calling
		/// Init again.
		/// </summary>
		public void ClearPlayerRecRanking()
		{
			this.batterRecords.Clear();
			this.pitcherRecords.Clear();
			this.recTopRankers.ClearTopRankers();
		}

		/// <summary>
		/// The record lists are rebuilt before RefreshTopRankers runs, because it is given this
		/// object and the lists must already hold the new data by then.
		/// </summary>
		public void RefreshPlayerRecRanking(int userTeamID, bool isForce = false)
		{
			// With isForce false, a valid state skips all three steps and keeps the existing lists
			// and top rankers.
			if (!this.isValid || isForce)
			{
				this.RefreshBatterRecords();
				this.RefreshPitcherRecords();
				this.recTopRankers.RefreshTopRankers(this, userTeamID);
			}
		}

		private void RefreshBatterRecords()
		{
			this.batterRecords.Clear();
			using (List<Team>.Enumerator enumerator = this.teamMgr.teams.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Team team = enumerator.Current;
					// Skips a team only when a positive league is set and the team belongs to a
					// different one; with league 0, every team passes.
					if (0 < this.league && this.league != team.league)
					{
						continue;
					}
					using (List<BatterRecord>.Enumerator recordEnumerator = team.recordInfo.batterRecords.GetEnumerator())
					{
						while (recordEnumerator.MoveNext())
						{
							BatterRecord batterRecord = recordEnumerator.Current;
							this.batterRecords.Add(batterRecord);
						}
					}
				}
			}
			// The ranking methods look a team up again only when teamID differs from the previous
			// record's, so grouping records by team keeps that to one lookup per run of records.
			this.batterRecords.Sort(BatterRecord.CompareByTeam);
		}

		private bool IsValidBatterRecord(UnitEnum.PlayerRecord type, BatterRecord record)
		{
			// A player with zero games is excluded for every record type, including ones whose own
			// count is positive.
			if (0 >= record.GetRecord(BatterRecord.Type.Game))
			{
				return false;
			}
			switch (type)
			{
				case UnitEnum.PlayerRecord.B_Game:
					return true;
				// Count and rate types such as B_AVG and B_OPS need a positive Bat count instead
				// of their own value, so a player with games but no Bat entries is left out of
				// them.
				case UnitEnum.PlayerRecord.B_Bat:
				case UnitEnum.PlayerRecord.B_AVG:
				case UnitEnum.PlayerRecord.B_OPS:
					return 0 < record.GetRecord(BatterRecord.Type.Bat);
				case UnitEnum.PlayerRecord.B_SacrificeHit:
					return 0 < record.GetRecord(BatterRecord.Type.SacrificeHit);
				case UnitEnum.PlayerRecord.B_Hit1:
					return 0 < record.GetRecord(BatterRecord.Type.Hit1);
				case UnitEnum.PlayerRecord.B_Hit2:
					return 0 < record.GetRecord(BatterRecord.Type.Hit2);
				case UnitEnum.PlayerRecord.B_Hit3:
					return 0 < record.GetRecord(BatterRecord.Type.Hit3);
				case UnitEnum.PlayerRecord.B_Homerun:
					return 0 < record.GetRecord(BatterRecord.Type.Homerun);
				case UnitEnum.PlayerRecord.B_RBI:
				case UnitEnum.PlayerRecord.B_SLG:
					return 0 < record.GetRecord(BatterRecord.Type.Bat);
				case UnitEnum.PlayerRecord.B_Runs:
					return 0 < record.GetRecord(BatterRecord.Type.Runs);
				case UnitEnum.PlayerRecord.B_StrikeOut:
					return 0 < record.GetRecord(BatterRecord.Type.StrikeOut);
				case UnitEnum.PlayerRecord.B_Balls:
					return 0 < record.GetRecord(BatterRecord.Type.Balls);
				case UnitEnum.PlayerRecord.B_BallD:
					return 0 < record.GetRecord(BatterRecord.Type.BallD);
				case UnitEnum.PlayerRecord.B_StealTry:
					return 0 < record.GetRecord(BatterRecord.Type.StealTry);
				case UnitEnum.PlayerRecord.B_StealSuccess:
					return 0 < record.GetRecord(BatterRecord.Type.StealSuccess);
				// AB and HIT are read from record properties rather than through GetRecord.
				case UnitEnum.PlayerRecord.B_AB:
					return 0 < record.AB;
				case UnitEnum.PlayerRecord.B_HIT:
					return 0 < record.HIT;
				case UnitEnum.PlayerRecord.B_OBP:
					return 0 < record.GetRecord(BatterRecord.Type.Bat);
			}
			// Any type not listed, including every pitcher type, gives false, so nothing passes
			// unless the validity check is skipped.
			return false;
		}

		/// <summary>
		/// Filters the kept batter list by type (and optionally by a qualifying Bat count), then
		/// sorts the new list with the matching comparer. Returns false when the type has no
		/// comparer or when no record qualifies; records is never null.
		/// </summary>
		public bool GetBatterRecordRanking(UnitEnum.PlayerRecord type, bool isRequireBats, bool isSkipValidCheck, out List<BatterRecord> records)
		{
			records = new List<BatterRecord>();
			if (isRequireBats)
			{
				Team team = null;
				float batsThreshold = 3.1f;
				using (List<BatterRecord>.Enumerator enumerator = this.batterRecords.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						BatterRecord batterRecord = enumerator.Current;
						if (team == null || team.teamID != batterRecord.teamID)
						{
							team = this.teamMgr.FindTeam(batterRecord.teamID);
							// The threshold scales with the team's game count: with 20 games and a
							// factor of 3, a batter needs more than 60 Bat to qualify.
							batsThreshold = team.rankInfo.gameCount * Utility.regulationsBats;
						}
						// The comparison is strict, so a Bat count equal to the threshold does not
						// qualify; isSkipValidCheck bypasses only the validity check, never the
						// threshold.
						if ((isSkipValidCheck || this.IsValidBatterRecord(type, batterRecord)) && batsThreshold < batterRecord.GetRecord(BatterRecord.Type.Bat))
						{
							records.Add(batterRecord);
						}
					}
				}
			}
			else
			{
				// Without the Bat requirement, no team lookup is done, so this path works without
				// FindTeam.
				foreach (BatterRecord batterRecord in this.batterRecords)
				{
					if (isSkipValidCheck || this.IsValidBatterRecord(type, batterRecord))
					{
						records.Add(batterRecord);
					}
				}
			}
			// Only the copied list is sorted; batterRecords keeps its team order for later calls.
			switch (type)
			{
				case UnitEnum.PlayerRecord.B_Game:
					records.Sort(BatterRecord.CompareByGame);
					break;
				case UnitEnum.PlayerRecord.B_Bat:
					records.Sort(BatterRecord.CompareByBat);
					break;
				case UnitEnum.PlayerRecord.B_SacrificeHit:
					records.Sort(BatterRecord.CompareBySacrificeHit);
					break;
				case UnitEnum.PlayerRecord.B_Hit1:
					records.Sort(BatterRecord.CompareByHit1);
					break;
				case UnitEnum.PlayerRecord.B_Hit2:
					records.Sort(BatterRecord.CompareByHit2);
					break;
				case UnitEnum.PlayerRecord.B_Hit3:
					records.Sort(BatterRecord.CompareByHit3);
					break;
				case UnitEnum.PlayerRecord.B_Homerun:
					records.Sort(BatterRecord.CompareByHomerun);
					break;
				case UnitEnum.PlayerRecord.B_RBI:
					records.Sort(BatterRecord.CompareByRBI);
					break;
				case UnitEnum.PlayerRecord.B_Runs:
					records.Sort(BatterRecord.CompareByRuns);
					break;
				case UnitEnum.PlayerRecord.B_StrikeOut:
					records.Sort(BatterRecord.CompareByStrikeOut);
					break;
				case UnitEnum.PlayerRecord.B_Balls:
					records.Sort(BatterRecord.CompareByBalls);
					break;
				case UnitEnum.PlayerRecord.B_BallD:
					records.Sort(BatterRecord.CompareByBallD);
					break;
				case UnitEnum.PlayerRecord.B_StealTry:
					records.Sort(BatterRecord.CompareByStealTry);
					break;
				case UnitEnum.PlayerRecord.B_StealSuccess:
					records.Sort(BatterRecord.CompareByStealSuccess);
					break;
				case UnitEnum.PlayerRecord.B_AB:
					records.Sort(BatterRecord.CompareByAB);
					break;
				case UnitEnum.PlayerRecord.B_HIT:
					records.Sort(BatterRecord.CompareByHIT);
					break;
				case UnitEnum.PlayerRecord.B_AVG:
					records.Sort(BatterRecord.CompareByAVG);
					break;
				case UnitEnum.PlayerRecord.B_OBP:
					records.Sort(BatterRecord.CompareByOBP);
					break;
				case UnitEnum.PlayerRecord.B_SLG:
					records.Sort(BatterRecord.CompareBySLG);
					break;
				case UnitEnum.PlayerRecord.B_OPS:
					records.Sort(BatterRecord.CompareByOPS);
					break;
				default:
					// The unsorted filtered list is still returned through records, alongside
					// false.
					return false;
			}
			// A supported type with no qualifying players also returns false.
			return records.Count > 0;
		}

		/// <summary>
		/// Logs a warning whenever the out-parameter overload returns false, which includes a
		/// supported type with an empty result, not only an unknown type.
		/// </summary>
		public List<BatterRecord> GetBatterRecordRanking(UnitEnum.PlayerRecord type, bool isRequireBats, bool isSkipValidCheck)
		{
			List<BatterRecord> result;
			if (!this.GetBatterRecordRanking(type, isRequireBats, isSkipValidCheck, out result))
			{
				Debug.LogWarningFormat("Invalid PlayerRecord [{0}]", type);
			}
			return result;
		}

		/// <summary>
		/// Uses the same league rule as RefreshBatterRecords, written as an inclusion test instead
		/// of a skip.
		/// </summary>
		private void RefreshPitcherRecords()
		{
			this.pitcherRecords.Clear();
			using (List<Team>.Enumerator enumerator = this.teamMgr.teams.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Team team = enumerator.Current;
					if (0 >= this.league || this.league == team.league)
					{
						using (List<PitcherRecord>.Enumerator recordEnumerator = team.recordInfo.pitcherRecords.GetEnumerator())
						{
							while (recordEnumerator.MoveNext())
							{
								PitcherRecord pitcherRecord = recordEnumerator.Current;
								this.pitcherRecords.Add(pitcherRecord);
							}
						}
					}
				}
			}
			// Grouped by team for the same reason as the batter list: fewer team lookups in the
			// qualifying loop.
			this.pitcherRecords.Sort(PitcherRecord.CompareByTeam);
		}

		private bool IsValidPitcherRecord(UnitEnum.PlayerRecord type, PitcherRecord record)
		{
			// As for batters, zero games excludes a pitcher from every record type.
			if (0 >= record.GetRecord(PitcherRecord.Type.Game))
			{
				return false;
			}
			switch (type)
			{
				case UnitEnum.PlayerRecord.P_Game:
					return true;
				case UnitEnum.PlayerRecord.P_Outs:
				case UnitEnum.PlayerRecord.P_SacrificeHit:
				case UnitEnum.PlayerRecord.P_PHomerun:
				case UnitEnum.PlayerRecord.P_PStrikeOut:
				case UnitEnum.PlayerRecord.P_Balls:
				case UnitEnum.PlayerRecord.P_BallD:
				case UnitEnum.PlayerRecord.P_Inning:
				case UnitEnum.PlayerRecord.P_BSD:
				case UnitEnum.PlayerRecord.P_ERA:
				case UnitEnum.PlayerRecord.P_OBA:
				case UnitEnum.PlayerRecord.P_WHIP:
					// Rate and count types based on innings need a positive Outs count; P_PHit and
					// P_PRuns below use the same Outs rule.
					return 0 < record.GetRecord(PitcherRecord.Type.Outs);
				case UnitEnum.PlayerRecord.P_Win:
					return 0 < record.GetRecord(PitcherRecord.Type.Win);
				case UnitEnum.PlayerRecord.P_Lose:
					return 0 < record.GetRecord(PitcherRecord.Type.Lose);
				case UnitEnum.PlayerRecord.P_Save:
					return 0 < record.GetRecord(PitcherRecord.Type.Save);
				case UnitEnum.PlayerRecord.P_OpponentBat:
					return 0 < record.GetRecord(PitcherRecord.Type.OpponentBat);
				case UnitEnum.PlayerRecord.P_PHit:
					return 0 < record.GetRecord(PitcherRecord.Type.Outs);
				case UnitEnum.PlayerRecord.P_PRuns:
					return 0 < record.GetRecord(PitcherRecord.Type.Outs);
				case UnitEnum.PlayerRecord.P_QS:
					return 0 < record.GetRecord(PitcherRecord.Type.QS);
				case UnitEnum.PlayerRecord.P_CG:
					return 0 < record.GetRecord(PitcherRecord.Type.CG);
				case UnitEnum.PlayerRecord.P_SHO:
					return 0 < record.GetRecord(PitcherRecord.Type.SHO);
				case UnitEnum.PlayerRecord.P_Hold:
					return 0 < record.GetRecord(PitcherRecord.Type.Hold);
			}
			return false;
		}

		/// <summary>
		/// Mirrors the batter ranking: filters by type and optionally by a per-team Outs threshold,
		/// sorts the copy, and returns false for an unsupported type or an empty result.
		/// </summary>
		public bool GetPitcherRecordRanking(UnitEnum.PlayerRecord type, bool isRequireInning, bool isSkipValidCheck, out List<PitcherRecord> records)
		{
			records = new List<PitcherRecord>();
			if (isRequireInning)
			{
				Team team = null;
				float outsThreshold = 3f;
				using (List<PitcherRecord>.Enumerator enumerator = this.pitcherRecords.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						PitcherRecord pitcherRecord = enumerator.Current;
						if (team == null || team.teamID != pitcherRecord.teamID)
						{
							team = this.teamMgr.FindTeam(pitcherRecord.teamID);
							// With 20 games and a factor of 3, a pitcher needs more than 60 Outs
							// to qualify.
							outsThreshold = team.rankInfo.gameCount * Utility.regulationsOuts;
						}
						// Strictly greater than the threshold, so an Outs count exactly equal to
						// it is excluded.
						if ((isSkipValidCheck || this.IsValidPitcherRecord(type, pitcherRecord)) && outsThreshold < pitcherRecord.GetRecord(PitcherRecord.Type.Outs))
						{
							records.Add(pitcherRecord);
						}
					}
				}
			}
			else
			{
				foreach (PitcherRecord pitcherRecord in this.pitcherRecords)
				{
					if (isSkipValidCheck || this.IsValidPitcherRecord(type, pitcherRecord))
					{
						records.Add(pitcherRecord);
					}
				}
			}
			switch (type)
			{
				case UnitEnum.PlayerRecord.P_Game:
					records.Sort(PitcherRecord.CompareByGame);
					break;
				case UnitEnum.PlayerRecord.P_Outs:
					records.Sort(PitcherRecord.CompareByOuts);
					break;
				case UnitEnum.PlayerRecord.P_Win:
					records.Sort(PitcherRecord.CompareByWin);
					break;
				case UnitEnum.PlayerRecord.P_Lose:
					records.Sort(PitcherRecord.CompareByLose);
					break;
				case UnitEnum.PlayerRecord.P_Save:
					records.Sort(PitcherRecord.CompareBySave);
					break;
				case UnitEnum.PlayerRecord.P_OpponentBat:
					records.Sort(PitcherRecord.CompareByOpponentBat);
					break;
				case UnitEnum.PlayerRecord.P_SacrificeHit:
					records.Sort(PitcherRecord.CompareBySacrificeHit);
					break;
				case UnitEnum.PlayerRecord.P_PHit:
					records.Sort(PitcherRecord.CompareByPHit);
					break;
				case UnitEnum.PlayerRecord.P_PHomerun:
					records.Sort(PitcherRecord.CompareByPHomerun);
					break;
				case UnitEnum.PlayerRecord.P_PRuns:
					records.Sort(PitcherRecord.CompareByPRuns);
					break;
				case UnitEnum.PlayerRecord.P_PStrikeOut:
					records.Sort(PitcherRecord.CompareByPStrikeOut);
					break;
				case UnitEnum.PlayerRecord.P_Balls:
					records.Sort(PitcherRecord.CompareByBalls);
					break;
				case UnitEnum.PlayerRecord.P_BallD:
					records.Sort(PitcherRecord.CompareByBallD);
					break;
				case UnitEnum.PlayerRecord.P_QS:
					records.Sort(PitcherRecord.CompareByQS);
					break;
				case UnitEnum.PlayerRecord.P_CG:
					records.Sort(PitcherRecord.CompareByCG);
					break;
				case UnitEnum.PlayerRecord.P_SHO:
					records.Sort(PitcherRecord.CompareBySHO);
					break;
				case UnitEnum.PlayerRecord.P_Inning:
					records.Sort(PitcherRecord.CompareByInning);
					break;
				case UnitEnum.PlayerRecord.P_BSD:
					records.Sort(PitcherRecord.CompareByBSD);
					break;
				case UnitEnum.PlayerRecord.P_ERA:
					records.Sort(PitcherRecord.CompareByERA);
					break;
				case UnitEnum.PlayerRecord.P_OBA:
					records.Sort(PitcherRecord.CompareByOBA);
					break;
				case UnitEnum.PlayerRecord.P_WHIP:
					records.Sort(PitcherRecord.CompareByWHIP);
					break;
				case UnitEnum.PlayerRecord.P_Hold:
					records.Sort(PitcherRecord.CompareByHold);
					break;
				default:
					// As with batters, false comes back with the filtered but unsorted list.
					return false;
			}
			return records.Count > 0;
		}

		/// <summary>
		/// Unless the kept record list is to be used, the pitchers' records are gathered again first.
		/// </summary>
		public List<PitcherRecord> GetPitcherRecordRanking(UnitEnum.PlayerRecord type, bool isRequireInning, bool isSkipValidCheck, bool isUsePrevRankRecord)
		{
			if (!isUsePrevRankRecord)
			{
				// The regathered list replaces pitcherRecords for every later call as well, while
				// the top rankers are left as they were.
				this.RefreshPitcherRecords();
			}
			return this.GetPitcherRecordRanking(type, isRequireInning, isSkipValidCheck);
		}

		public List<PitcherRecord> GetPitcherRecordRanking(UnitEnum.PlayerRecord type, bool isRequireInning, bool isSkipValidCheck)
		{
			List<PitcherRecord> result;
			if (!this.GetPitcherRecordRanking(type, isRequireInning, isSkipValidCheck, out result))
			{
				// The warning also fires when the type is supported but no pitcher qualifies.
				Debug.LogWarningFormat("Invalid PlayerRecord [{0}]", type);
			}
			return result;
		}

		/// <summary>
		/// Reads from the top rankers, so the answer reflects the last refresh, not the current
		/// record lists.
		/// </summary>
		public TopRankerInfo GetTopPlayer(UnitEnum.PlayerRecord recType, bool isBatter)
		{
			if (isBatter)
			{
				return this.recTopRankers.GetFirstRankBatter(recType);
			}
			return this.recTopRankers.GetFirstRankPitcher(recType);
		}

		/// <summary>
		/// rankerCount is passed on unchanged; how many entries come back depends on
		/// RecordTopRankers.
		/// </summary>
		public List<TopRankerInfo> GetTopPlayers(UnitEnum.PlayerRecord recType, bool isBatter, int rankerCount)
		{
			if (isBatter)
			{
				return this.recTopRankers.GetTopRankBattersOfType(recType, rankerCount);
			}
			return this.recTopRankers.GetTopRankPitchersOfType(recType, rankerCount);
		}

		/// <summary>
		/// Set only by Init and cleared by Clear; every refresh and every threshold query depends
		/// on it.
		/// </summary>
		private TeamManager teamMgr;

		/// <summary>
		/// Filled by RefreshBatterRecords in team order and shared by every batter ranking query
		/// until the next refresh.
		/// </summary>
		private List<BatterRecord> batterRecords;

		/// <summary>
		/// Filled by RefreshPitcherRecords, which also runs from the pitcher overload whenever
		/// isUsePrevRankRecord is false.
		/// </summary>
		private List<PitcherRecord> pitcherRecords;

		private RecordTopRankers topRankers;
	}
}
