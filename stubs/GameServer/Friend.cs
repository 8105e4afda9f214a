// Stands in for the game's server (not part of the game): friends, R_FRIEND_LIST, R_FRIEND_SEARCH,
// R_FRIEND_REQUEST, R_FRIEND_CONFIRM, R_FRIEND_REQUEST_CANCEL, R_FRIEND_REQUEST_DENY,
// R_FRIEND_DELETE, R_FRIEND_SEND_MILEAGE and R_FRIEND_RECV_MILEAGE, answered the way the client's
// GProtocol.OnRecv_A_FRIEND_* read them. The users that can be found are a few teams of the
// server's own and every team that has opened its friend list; a new player finds one friendship
// request waiting, from the first of the server's teams. A friend may be sent one gift of
// friendship points a day; a server's team sends its gift as soon as the friendship is made. A gift
// taken puts its points in the taker's mailbox, and a player takes at most RECV_MAX a day.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class Friend
	{
		public const byte OK = 0;
		public const byte NOT_FOUND = 1;		// the client's first friend request message, 961015
		public const byte ALREADY = 2;			// already a friend or already asked
		public const byte SELF = 3;
		public const byte NO_RELATION = 4;		// nothing to accept, cancel, deny or delete
		public const byte GIFT_DONE = 5;		// already sent today, nothing to receive, or no receives left

		public static int RECV_MAX { get { return GameCommon.Get(GameCommonData.FriendGiftGiveMax); } }
		public const int FRIEND_POINT_ITEM = 49900009;	// the client's item of ITEM_EFFECT_CATEGORY.FriendPoint, among its money items (4990000N)
		public const int FRIEND_POINT_GIFT = 10;

		class Relations
		{
			public readonly List<Account> friends = new List<Account>();
			public readonly List<Account> requested = new List<Account>();		// asked by this player
			public readonly List<Account> requesting = new List<Account>();		// asking this player
			public readonly List<Account> sentToday = new List<Account>();		// friends sent a gift today
			public readonly List<Account> giftsFrom = new List<Account>();		// friends whose gift waits
			public int receivedToday;
			public DateTime day = DateTime.Today;
		}

		static readonly List<Account> users = new List<Account>();
		static readonly Dictionary<Account, Relations> relations = new Dictionary<Account, Relations>();

		static Friend()
		{
			string[] names = { "Rookies", "Blue Hawks", "Iron Bats" };
			for (int i = 0; i < names.Length; ++i)
			{
				Account team = new Account();
				team.userKey = 100001 + i;
				team.userID = "server-team-" + (i + 1);
				team.teamName = names[i];
				team.teamNo = (byte)(i + 1);
				users.Add(team);
			}
		}

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_FRIEND_LIST] = OnList;
			handlers[PROTOCOL_TYPE.R_FRIEND_SEARCH] = OnSearch;
			handlers[PROTOCOL_TYPE.R_FRIEND_REQUEST] = OnRequest;
			handlers[PROTOCOL_TYPE.R_FRIEND_CONFIRM] = OnConfirm;
			handlers[PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL] = OnCancel;
			handlers[PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY] = OnDeny;
			handlers[PROTOCOL_TYPE.R_FRIEND_DELETE] = OnDelete;
			handlers[PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE] = OnSendGift;
			handlers[PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE] = OnRecvGift;
		}

		static Relations Of(Account account)
		{
			Relations mine;
			if (relations.TryGetValue(account, out mine) == false)
			{
				mine = new Relations();
				relations.Add(account, mine);
				if (users.Contains(account) == false)
				{
					users.Add(account);
					Relations first = Of(users[0]);
					first.requested.Add(account);
					mine.requesting.Add(users[0]);
				}
			}
			if (mine.day != DateTime.Today)
			{
				mine.day = DateTime.Today;
				mine.sentToday.Clear();
				mine.receivedToday = 0;
			}
			return mine;
		}

		static Account Find(string teamName)
		{
			return users.Find(x => string.Equals(x.teamName, teamName, StringComparison.OrdinalIgnoreCase));
		}

		static Account FindByKey(int userKey)
		{
			return users.Find(x => x.userKey == userKey);
		}

		/// <summary>The account's friend of that key, or null when they are not friends.</summary>
		public static Account FriendOf(Account account, int userKey)
		{
			lock (users)
				return Of(account).friends.Find(x => x.userKey == userKey);
		}

		static void WriteEntry(Answer answer, Account user)
		{
			answer.Write(user.teamNo);
			answer.Write(user.userKey);
			answer.Write((byte)1);				// division
			answer.Write(user.teamName);
			answer.Write(user.nation);
		}

		static void OnList(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			lock (users)
			{
				Relations mine = Of(session.account);
				answer.Write((byte)mine.requested.Count);
				foreach (Account user in mine.requested)
					WriteEntry(answer, user);
				answer.Write((byte)mine.requesting.Count);
				foreach (Account user in mine.requesting)
					WriteEntry(answer, user);
				answer.Write((byte)mine.friends.Count);
				foreach (Account user in mine.friends)
				{
					answer.Write(user.userKey);		// registration
					WriteEntry(answer, user);
					answer.Write((byte)0);			// not online
					answer.Write(0);				// no club
					answer.Write((byte)(mine.sentToday.Contains(user) ? 0 : 1));	// a gift may be sent
					answer.Write((byte)(mine.giftsFrom.Contains(user) ? 1 : 0));	// a gift to receive
					answer.Write(0);				// elapsed login time
				}
				List<Account> recommend = users.FindAll(x => x != session.account && mine.friends.Contains(x) == false
					&& mine.requested.Contains(x) == false && mine.requesting.Contains(x) == false);
				answer.Write((byte)recommend.Count);
				foreach (Account user in recommend)
					WriteEntry(answer, user);
				Console.WriteLine("friend list " + session.account.userID + " " + mine.friends.Count + " friends " + mine.requesting.Count + " asking");
			}
			session.Send(PROTOCOL_TYPE.A_FRIEND_LIST, answer);
		}

		static byte Check(Account account, Account other)
		{
			if (other == null)
				return NOT_FOUND;
			if (other == account)
				return SELF;
			Relations mine = Of(account);
			if (mine.friends.Contains(other) || mine.requested.Contains(other) || mine.requesting.Contains(other))
				return ALREADY;
			return OK;
		}

		static void OnSearch(Session session, PacketRead request)
		{
			string name = request.ReadString();
			Answer answer = new Answer();
			lock (users)
			{
				Account other = Find(name);
				byte result = Check(session.account, other);
				answer.Write(result);
				if (result == OK)
					answer.Write(other.teamName);
				Console.WriteLine("friend search " + name + " " + result);
			}
			session.Send(PROTOCOL_TYPE.A_FRIEND_SEARCH, answer);
		}

		static void OnRequest(Session session, PacketRead request)
		{
			string name = request.ReadString();
			Answer answer = new Answer();
			lock (users)
			{
				Account other = Find(name);
				byte result = Check(session.account, other);
				answer.Write(result);
				if (result == OK)
				{
					Of(session.account).requested.Add(other);
					Of(other).requesting.Add(session.account);
					answer.Write(other.teamNo);
					answer.Write(other.userKey);
					answer.Write((byte)1);
					answer.Write(other.teamName);
				}
				Console.WriteLine("friend request " + name + " " + result);
			}
			session.Send(PROTOCOL_TYPE.A_FRIEND_REQUEST, answer);
		}

		static void OnConfirm(Session session, PacketRead request)
		{
			request.ReadByte();					// division
			int userKey = request.ReadInt32();
			Answer answer = new Answer();
			lock (users)
			{
				Relations mine = Of(session.account);
				Account other = FindByKey(userKey);
				if (other == null || mine.requesting.Contains(other) == false)
				{
					answer.Write(NO_RELATION);
				}
				else
				{
					mine.requesting.Remove(other);
					Of(other).requested.Remove(session.account);
					mine.friends.Add(other);
					Of(other).friends.Add(session.account);
					if (other.userID.StartsWith("server-team-"))
						mine.giftsFrom.Add(other);
					answer.Write(OK);
					WriteEntry(answer, other);
					answer.Write(0);				// no club
					answer.Write((byte)0);			// not online
					answer.Write(other.userKey);	// registration
					answer.Write(0);				// elapsed login time
				}
				Console.WriteLine("friend accept " + userKey);
			}
			session.Send(PROTOCOL_TYPE.A_FRIEND_CONFIRM, answer);
		}

		/// <summary>Cancel, deny and delete each drop one relation and answer with the other's key.</summary>
		static void Drop(Session session, PacketRead request, PROTOCOL_TYPE type, Func<Relations, List<Account>> mineList, Func<Relations, List<Account>> otherList)
		{
			request.ReadByte();
			int userKey = request.ReadInt32();
			Answer answer = new Answer();
			lock (users)
			{
				Account other = FindByKey(userKey);
				if (other == null || mineList(Of(session.account)).Remove(other) == false)
				{
					answer.Write(NO_RELATION);
				}
				else
				{
					otherList(Of(other)).Remove(session.account);
					answer.Write(OK);
					answer.Write(userKey);
				}
				Console.WriteLine(type + " " + userKey);
			}
			session.Send(type, answer);
		}

		static void OnCancel(Session session, PacketRead request)
		{
			Drop(session, request, PROTOCOL_TYPE.A_FRIEND_REQUEST_CANCEL, x => x.requested, x => x.requesting);
		}

		static void OnDeny(Session session, PacketRead request)
		{
			Drop(session, request, PROTOCOL_TYPE.A_FRIEND_REQUEST_DENY, x => x.requesting, x => x.requested);
		}

		static void OnDelete(Session session, PacketRead request)
		{
			Drop(session, request, PROTOCOL_TYPE.A_FRIEND_DELETE, x => x.friends, x => x.friends);
		}

		static List<int> ReadFriends(PacketRead request)
		{
			byte count = request.ReadByte();
			List<int> userKeys = new List<int>();
			for (int i = 0; i < count; ++i)
			{
				userKeys.Add(request.ReadInt32());
				request.ReadByte();				// division
			}
			return userKeys;
		}

		/// <summary>Each friend's gift: result 0 when sent, else GIFT_DONE; then the gifts left today.</summary>
		static void OnSendGift(Session session, PacketRead request)
		{
			List<int> userKeys = ReadFriends(request);
			Answer answer = new Answer();
			lock (users)
			{
				Relations mine = Of(session.account);
				List<byte> results = new List<byte>();
				foreach (int userKey in userKeys)
				{
					Account other = FindByKey(userKey);
					bool sent = other != null && mine.friends.Contains(other) && mine.sentToday.Contains(other) == false;
					if (sent)
					{
						mine.sentToday.Add(other);
						if (Of(other).giftsFrom.Contains(session.account) == false)
							Of(other).giftsFrom.Add(session.account);
					}
					results.Add(sent ? OK : GIFT_DONE);
				}
				answer.Write(OK);
				answer.Write((byte)userKeys.Count);
				answer.Write((byte)(mine.friends.Count - mine.sentToday.Count));
				for (int i = 0; i < userKeys.Count; ++i)
				{
					answer.Write(results[i]);
					answer.Write(userKeys[i]);
				}
				Console.WriteLine("friend gift send " + session.account.userID + " " + mine.sentToday.Count + " today");
			}
			session.Send(PROTOCOL_TYPE.A_FRIEND_SEND_MILEAGE, answer);
		}

		/// <summary>Each waiting gift taken puts FRIEND_POINT_GIFT points in the mailbox; then the receives left today.</summary>
		static void OnRecvGift(Session session, PacketRead request)
		{
			List<int> userKeys = ReadFriends(request);
			Answer answer = new Answer();
			lock (users)
			{
				Relations mine = Of(session.account);
				List<byte> results = new List<byte>();
				foreach (int userKey in userKeys)
				{
					Account other = FindByKey(userKey);
					bool taken = other != null && mine.receivedToday < RECV_MAX && mine.giftsFrom.Remove(other);
					if (taken)
					{
						++mine.receivedToday;
						Mail.Give(session.account, FRIEND_POINT_ITEM, FRIEND_POINT_GIFT);
					}
					results.Add(taken ? OK : GIFT_DONE);
				}
				answer.Write(OK);
				answer.Write((byte)userKeys.Count);
				answer.Write((byte)(RECV_MAX - mine.receivedToday));
				for (int i = 0; i < userKeys.Count; ++i)
				{
					answer.Write(results[i]);
					answer.Write(userKeys[i]);
				}
				Console.WriteLine("friend gift receive " + session.account.userID + " " + mine.receivedToday + " today");
			}
			session.Send(PROTOCOL_TYPE.A_FRIEND_RECV_MILEAGE, answer);
		}
	}
}
