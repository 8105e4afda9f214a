// Stands in for the game's server (not part of the game): the accounts it keeps in memory, one per
// user id, made on first login with no team and no goods.
using System.Collections.Generic;

namespace GameServer
{
	public class Account
	{
		public int userKey;
		public string userID;
		public string teamName;		// null until a team is created
		public byte teamNo;
		public byte nation;
		public long point;
		public long cash;
		public long mileage;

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
	}
}
