// Stands in for the game's server (not part of the game): the accounts it keeps in memory, one per
// user id, made on first login with no team and no goods.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class Account
	{
		public int userKey;
		public string userID;
		public string teamName;		// null until a team is created
		public byte teamNo = 1;		// the team chosen at the team creation (the first until then)
		public byte nation;
		public long point;
		public long cash;
		public long mileage;
		public int trainingPoint;			// training points (ITEM_EFFECT_CATEGORY.TrainingPoint), earned by match results
		public byte attendanceCount;		// days attended
		public DateTime lastAttendance;		// the day the last attendance reward was taken
		public byte weeklyCount;			// days attended in the weekly (7-day) event
		public DateTime lastWeekly;			// the day the last weekly event reward was taken

		public bool hasTeam { get { return string.IsNullOrEmpty(teamName) == false; } }
	}

	public class Accounts
	{
		readonly Dictionary<string, Account> byUserID = new Dictionary<string, Account>();

		public Account FindOrCreate(string userID)
		{
			lock (byUserID)
			{
				Account account;
				if (byUserID.TryGetValue(userID, out account) == false)
				{
					account = new Account();
					account.userKey = byUserID.Count + 1;
					account.userID = userID;
					byUserID.Add(userID, account);
				}
				return account;
			}
		}

		/// <summary>True for an account of these (not of another server's).</summary>
		public bool Holds(Account account)
		{
			lock (byUserID)
			{
				Account held;
				return byUserID.TryGetValue(account.userID, out held) && held == account;
			}
		}

		/// <summary>Team names are told apart without regard to case.</summary>
		public bool IsTeamNameTaken(string teamName, Account asking)
		{
			lock (byUserID)
			{
				foreach (Account account in byUserID.Values)
				{
					if (account != asking && string.Equals(account.teamName, teamName, StringComparison.OrdinalIgnoreCase))
						return true;
				}
				return false;
			}
		}
	}
}
