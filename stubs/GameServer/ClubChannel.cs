// Stands in for the game's club server (not part of the game): the requests of a club's life after it is
// made, answered the way the client's GProtocol.OnRecv_* read them: the club channel's own requests
// (PROTOCOL_TYPE_CX: join the club server, community and its notices, quit, expel, grade change, daily gift, buffs), which
// come on the club listener or the game listener, and the club requests of the game channel (my club,
// members, join requests and their accept/refuse, ask to join, buffs, missions, club war). A player who
// joins is told as news (E_CLUB_NEWSFEED) to the club's members on the club server.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class ClubChannel
	{
		// The client's PROTOCOL_TYPE_CX (src/EnumConst.cs), in its order: the codes count up from 11000.
		public enum Cx : ushort
		{
			PROTOCOL_BEGIN = 11000,
			R_CLUB_USERJOIN, A_CLUB_USERJOIN, R_CLUB_INFO, A_CLUB_INFO, R_CLUB_QUIT, A_CLUB_QUIT,
			R_CLUB_JOIN_RECV_INFO, A_CLUB_JOIN_RECV_INFO, R_CLUB_JOIN_RECV_CONFIRM, A_CLUB_JOIN_RECV_CONFIRM,
			R_CLUB_JOIN_RECV_DENY, A_CLUB_JOIN_RECV_DENY, E_CLUB_NEW_MEMBERJOIN, R_CLUB_CHAT, A_CLUB_CHAT,
			R_CLUB_MEMBER_LEVEL_CHANGE, A_CLUB_MEMBER_LEVEL_CHANGE, E_CLUB_LEVEL_UP, R_CLUB_ATTENDANCE_RECV,
			A_CLUB_ATTENDANCE_RECV, R_CLUB_MISSION_INFO, A_CLUB_MISSION_INFO, R_CLUB_MISSION_REWARD,
			A_CLUB_MISSION_REWARD, N_CLUB_DAILY_UPDATE, R_CLUB_MEMBER_EXPEL, A_CLUB_MEMBER_EXPEL,
			E_CLUB_OTHER_MEMBER_EXPEL, R_CLUB_REGIST_NOTICE, A_CLUB_REGIST_NOTICE, R_CLUB_COMMUNITY_INFO,
			A_CLUB_COMMUNITY_INFO, E_CLUB_NEWSFEED, E_CLUB_NOTICE, E_CLUB_CHAT, R_CLUB_NEWSFEED_INFO,
			A_CLUB_NEWSFEED_INFO, R_CLUB_ONLINE_MEMBER, A_CLUB_ONLINE_MEMBER, E_CLUB_REDBEAN_UPDATE,
			R_CLUB_BUFF_CHANGE_CONFIRM, A_CLUB_BUFF_CHANGE_CONFIRM, E_CLUB_BUFF_CHANGE,
		}

		// ClubMemberLevel
		public const byte MANAGER = 1;
		public const byte HEADCOACH = 10;
		public const byte COACH = 20;
		public const byte ATHLETE = 30;

		// Club.JoinType
		public const byte JOIN_SIGNUP = 0;
		public const byte JOIN_AUTO = 1;
		public const byte JOIN_REJECT = 2;

		// SYS_PROTOCOL of E_CLUB_JOIN_FINISH
		const byte JOIN_SENT = 16;				// CLUBNAW_ERR_JOIN_SEND_MAX: the request waits for the club
		const byte JOIN_ALREADY_SENT = 12;		// CLUBNAW_ERR_ALREADY_SEND
		const byte JOIN_NO_CLUB = 13;			// CLUBNAW_SEARCH_NO_EXIST
		const byte JOIN_CLOSED = 14;			// CLUBNAW_SEARCH_CLOSED
		const byte JOIN_IN_A_CLUB = 18;			// CLUBNAW_ERR_ALREADY

		// RES_CODE
		const byte ALREADY_EXIT_CLUB = 1;
		const byte CLUBCHIEF = 5;
		const byte NOT_ENOUGH_MEMBER_LEVEL = 8;

		const byte NO_AUTHORITY = 1;			// join requests, grade change, buff: the grade may not
		const byte ALREADY_TAKEN = 2;			// the daily gift of today; a request already handled

		// A daily gift, as every row of the client's ClubDailyGift.txt gives it: club point and exp for the club,
		public const int GIFT_CLUB_POINT = 100;
		public const int GIFT_ITEM = 72000001;	// an item for the member
		public const int GIFT_ITEM_COUNT = 1;

		const int NATION_COUNT = 84;			// the rows of the client's NationIcon.txt
		static readonly Random nationRandom = new Random();
		static int lastKeptKey = 900000;
		static readonly Dictionary<Account, Session> gameSessions = new Dictionary<Account, Session>();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[(PROTOCOL_TYPE)Cx.R_CLUB_USERJOIN] = OnUserJoin;
			handlers[(PROTOCOL_TYPE)Cx.R_CLUB_COMMUNITY_INFO] = OnCommunity;
			handlers[(PROTOCOL_TYPE)Cx.R_CLUB_REGIST_NOTICE] = OnNotice;
			handlers[(PROTOCOL_TYPE)Cx.R_CLUB_QUIT] = OnQuit;
			handlers[(PROTOCOL_TYPE)Cx.R_CLUB_MEMBER_EXPEL] = OnExpel;
			handlers[(PROTOCOL_TYPE)Cx.R_CLUB_MEMBER_LEVEL_CHANGE] = OnGradeChange;
			handlers[(PROTOCOL_TYPE)Cx.R_CLUB_ATTENDANCE_RECV] = OnGift;
			handlers[(PROTOCOL_TYPE)Cx.R_CLUB_BUFF_CHANGE_CONFIRM] = OnBuffChange;
			handlers[PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO] = OnMyClub;
			handlers[PROTOCOL_TYPE.R_CLUB_MEMBER_LIST] = OnMembers;
			handlers[PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC] = OnMemberSync;
			handlers[PROTOCOL_TYPE.N_CLUB_JOIN_SEND] = OnJoinSend;
			handlers[PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO] = OnRequests;
			handlers[PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM] = OnAccept;
			handlers[PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY] = OnRefuse;
			handlers[PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO] = OnGiftInfo;
			handlers[PROTOCOL_TYPE.R_CLUB_BUFF_INFO] = OnBuffs;
			ClubMissions.Register(handlers);
		}

		/// <summary>A player the server keeps (not logged in): one who asks to join a club, or the master of a kept club.</summary>
		public static Account KeptAccount(string teamName)
		{
			Account account = new Account();
			lock (gameSessions)
				account.userKey = ++lastKeptKey;
			account.userID = "kept-" + account.userKey;
			account.teamName = teamName;
			account.teamNo = 1;
			lock (nationRandom)
				account.nation = (byte)nationRandom.Next(1, NATION_COUNT + 1);
			return account;
		}

		static void Send(Session session, Cx type, Answer answer)
		{
			session.Send((ushort)type, answer, PACKET_ENCRYPT_TYPE.pET_NONE);
		}

		// The club of the session's player; a session of the club listener learns its player at R_CLUB_USERJOIN.
		static ClubEntry ClubOf(Session session)
		{
			if (session.account == null)
				return null;
			lock (gameSessions)
			{
				if (session.server == Club.GameServerOf(session.server))
					gameSessions[session.account] = session;
			}
			return Club.Of(session.account);
		}

		static Session GameSessionOf(Account account)
		{
			lock (gameSessions)
			{
				Session session;
				return gameSessions.TryGetValue(account, out session) && session.server.SessionOf(account) == session ? session : null;
			}
		}

		static void OnUserJoin(Session session, PacketRead request)
		{
			string pID = request.ReadStringA();
			request.ReadStringA();		// version name
			request.ReadByte();			// build market
			int clubKey = request.ReadInt32();

			session.account = Club.GameServerOf(session.server).accounts.FindOrCreate(pID);
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			answer.Write(club != null && club.clubKey == clubKey ? Club.OK : RES_NOT_CLUB_USER);
			Send(session, Cx.A_CLUB_USERJOIN, answer);
		}

		const byte RES_NOT_CLUB_USER = 95;

		const byte FEED_MEMBER = 4;				// the client's Club.NewsFeeds.FeedType.Member, of value 0: joined
		static int lastFeedIndex;

		/// <summary>The club server tells the club's members on it that the player joined.</summary>
		public static void SendJoinNews(Server server, ClubEntry club, Account joined)
		{
			Server clubServer = Club.ClubServerOf(Club.GameServerOf(server));
			if (clubServer == null)
				return;
			Answer news = new Answer();
			news.Write(System.Threading.Interlocked.Increment(ref lastFeedIndex));
			news.Write(FEED_MEMBER);
			news.Write(joined.teamName);
			news.Write(0);				// joined
			news.Write(0);
			news.Write(0);				// seconds ago
			List<Account> members;
			lock (club)
				members = new List<Account>(club.members);
			foreach (Account member in members)
			{
				Session session = clubServer.SessionOf(member);
				if (session != null)
					Send(session, Cx.E_CLUB_NEWSFEED, news);
			}
			Console.WriteLine("club news " + club.clubKey + " joined " + joined.teamName);
		}

		// The notices of the club, by slot; no chat or news kept.
		static void OnCommunity(Session session, PacketRead request)
		{
			request.ReadInt32();		// club key
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			answer.Write(Club.OK);
			if (club == null)
				answer.Write((byte)0);		// notices
			else
			{
				lock (club)
				{
					answer.Write((byte)club.notices.Count);
					foreach (KeyValuePair<byte, string[]> notice in club.notices)
					{
						answer.Write((int)notice.Key);
						answer.Write(notice.Value[0]);		// writer
						answer.Write(notice.Value[1]);
						answer.Write(0);
					}
				}
			}
			answer.Write((byte)0);		// chat lines
			answer.Write((byte)0);		// news feeds
			Send(session, Cx.A_CLUB_COMMUNITY_INFO, answer);
		}

		// A notice written in its slot by a member who may handle the club; the writer sees it at once.
		static void OnNotice(Session session, PacketRead request)
		{
			request.ReadInt32();		// club key
			request.ReadByte();			// the grade the client holds
			byte slot = request.ReadByte();
			string desc = request.ReadString();
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			byte result = club == null ? RES_NOT_CLUB_USER : MayHandleRequests(club, session.account) ? Club.OK : NO_AUTHORITY;
			if (result == Club.OK)
			{
				lock (club)
					club.notices[slot] = new[] { session.account.teamName, desc };
			}
			answer.Write(result);
			Send(session, Cx.A_CLUB_REGIST_NOTICE, answer);
			if (result != Club.OK)
				return;
			Answer notice = new Answer();
			notice.Write(slot);
			notice.Write(session.account.teamName);
			notice.Write(desc);
			Send(session, Cx.E_CLUB_NOTICE, notice);
		}

		static void OnMyClub(Session session, PacketRead request)
		{
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			if (club == null)
			{
				answer.Write((byte)1);		// ERR_CLUB_INVALID
				session.Send(PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO, answer);
				return;
			}
			lock (club)
			{
				answer.Write(Club.OK);
				Club.WriteDetail(answer, club);
				answer.Write(club.clubPoint);
				answer.Write(IsGiftTaken(club, session.account));
				answer.Write((byte)club.requests.Count);
				WriteBuffs(answer, club);
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO, answer);
		}

		static void OnMembers(Session session, PacketRead request)
		{
			int clubKey = request.ReadInt32();
			ClubOf(session);
			ClubEntry club = Club.ByKey(clubKey);
			Answer answer = new Answer();
			if (club == null)
			{
				answer.Write(RES_NOT_EXISTS_CLUB);
				session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_LIST, answer);
				return;
			}
			lock (club)
			{
				answer.Write(Club.OK);
				answer.Write(club.clubKey);
				answer.Write((byte)club.members.Count);
				foreach (Account member in club.members)
				{
					answer.Write(member.userKey);
					answer.Write(member.teamName);
					answer.Write(member.nation);
					answer.Write(member.teamNo);
					answer.Write((byte)1);		// division
					answer.Write(0);			// team power
					answer.Write(club.GradeOf(member));
					answer.Write(GameSessionOf(member) != null);
				}
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_LIST, answer);
		}

		const byte RES_NOT_EXISTS_CLUB = 99;

		static void OnMemberSync(Session session, PacketRead request)
		{
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			if (club == null)
			{
				answer.Write(RES_NOT_CLUB_USER);
				session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_SYNC, answer);
				return;
			}
			lock (club)
			{
				answer.Write(Club.OK);
				answer.Write((byte)club.members.Count);
				foreach (Account member in club.members)
				{
					answer.Write(member.userKey);
					answer.Write(club.GradeOf(member));
				}
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_SYNC, answer);
		}

		// Asks to join: a club that joins at once takes the player in, one that takes requests keeps it for its master.
		static void OnJoinSend(Session session, PacketRead request)
		{
			int clubKey = request.ReadInt32();
			string introduce = request.ReadString();

			ClubEntry mine = ClubOf(session);
			ClubEntry club = Club.ByKey(clubKey);
			byte result;
			if (club == null)
				result = JOIN_NO_CLUB;
			else if (mine != null)
				result = JOIN_IN_A_CLUB;
			else
			{
				lock (club)
				{
					if (club.joinType == JOIN_REJECT)
						result = JOIN_CLOSED;
					else if (club.requests.Exists(x => x.account == session.account))
						result = JOIN_ALREADY_SENT;
					else if (club.joinType == JOIN_AUTO)
					{
						club.members.Add(session.account);
						club.grades[session.account] = ATHLETE;
						result = Club.OK;
					}
					else
					{
						club.requests.Add(new JoinRequest { account = session.account, introduce = introduce });
						result = JOIN_SENT;
					}
				}
			}
			SendJoinFinish(session, result, clubKey);
			if (result == Club.OK)
				SendJoinNews(session.server, club, session.account);
		}

		static void SendJoinFinish(Session session, byte result, int clubKey)
		{
			Answer answer = new Answer();
			answer.Write(result);
			answer.Write(clubKey);
			session.Send(PROTOCOL_TYPE.E_CLUB_JOIN_FINISH, answer);
		}

		static bool MayHandleRequests(ClubEntry club, Account account)
		{
			byte grade = club.GradeOf(account);
			return grade != 0 && grade <= HEADCOACH;
		}

		static void OnRequests(Session session, PacketRead request)
		{
			request.ReadByte();			// the grade the client holds
			byte pageNO = request.ReadByte();
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			if (club == null || MayHandleRequests(club, session.account) == false)
			{
				answer.Write(club == null ? (byte)2 : NO_AUTHORITY);
				session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO, answer);
				return;
			}
			lock (club)
			{
				answer.Write(Club.OK);		// one page
				answer.Write(pageNO);
				answer.Write((byte)club.requests.Count);
				foreach (JoinRequest join in club.requests)
				{
					answer.Write(join.account.userKey);
					answer.Write((byte)1);		// division
					answer.Write(join.account.teamName);
					answer.Write(join.account.nation);
					answer.Write(join.account.teamNo);
					answer.Write(0);			// team power
					answer.Write(join.introduce);
				}
				answer.Write((byte)club.requests.Count);
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO, answer);
		}

		static void OnAccept(Session session, PacketRead request)
		{
			int userKey = request.ReadInt32();
			request.ReadByte();			// the grade the client holds
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			JoinRequest join = null;
			byte result;
			if (club == null)
				result = 4;				// the player left the club
			else
			{
				lock (club)
				{
					join = club.requests.Find(x => x.account.userKey == userKey);
					if (MayHandleRequests(club, session.account) == false)
						result = NO_AUTHORITY;
					else if (join == null)
						result = 2;		// the request was handled already
					else if (club.members.Count >= Club.MAX_MEMBER)
						result = 3;		// the club is full
					else if (Club.Of(join.account) != null)
					{
						club.requests.Remove(join);
						result = 6;		// the player joined another club
					}
					else
					{
						club.requests.Remove(join);
						club.members.Add(join.account);
						club.grades[join.account] = ATHLETE;
						result = Club.OK;
					}
				}
			}
			answer.Write(result);
			answer.Write(userKey);
			if (result == Club.OK)
			{
				answer.Write(join.account.teamName);
				answer.Write(join.account.teamNo);
				answer.Write(join.account.nation);
				answer.Write(ATHLETE);
				Session joined = GameSessionOf(join.account);
				if (joined != null)
					SendJoinFinish(joined, Club.OK, club.clubKey);
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_CONFIRM, answer);
			if (result == Club.OK)
				SendJoinNews(session.server, club, join.account);
		}

		static void OnRefuse(Session session, PacketRead request)
		{
			byte count = request.ReadByte();
			List<int> userKeys = new List<int>(count);
			for (int i = 0; i < count; ++i)
				userKeys.Add(request.ReadInt32());
			request.ReadByte();			// the grade the client holds

			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			if (club == null || MayHandleRequests(club, session.account) == false)
			{
				answer.Write(club == null ? (byte)4 : NO_AUTHORITY);
				session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY, answer);
				return;
			}
			List<int> refused = new List<int>();
			lock (club)
			{
				foreach (int userKey in userKeys)
				{
					if (club.requests.RemoveAll(x => x.account.userKey == userKey) > 0)
						refused.Add(userKey);
				}
			}
			answer.Write(refused.Count == userKeys.Count ? Club.OK : (byte)2);
			answer.Write((byte)refused.Count);
			foreach (int userKey in refused)
				answer.Write(userKey);
			session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY, answer);
		}

		// Leaves the club; its master leaves only when alone, and the club closes.
		static void OnQuit(Session session, PacketRead request)
		{
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			if (club == null)
			{
				answer.Write(ALREADY_EXIT_CLUB);
				Send(session, Cx.A_CLUB_QUIT, answer);
				return;
			}
			lock (club)
			{
				if (club.master == session.account && club.members.Count > 1)
				{
					answer.Write(CLUBCHIEF);
					Send(session, Cx.A_CLUB_QUIT, answer);
					return;
				}
				club.members.Remove(session.account);
				club.grades.Remove(session.account);
			}
			if (club.members.Count == 0)
				Club.Remove(club);
			answer.Write(Club.OK);
			answer.Write(club.clubKey);
			Send(session, Cx.A_CLUB_QUIT, answer);
		}

		static void OnExpel(Session session, PacketRead request)
		{
			int userKey = request.ReadInt32();
			request.ReadByte();			// the grade the client holds
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			Account expelled = null;
			byte result;
			if (club == null)
				result = RES_NOT_CLUB_USER;
			else
			{
				lock (club)
				{
					expelled = club.members.Find(x => x.userKey == userKey);
					if (MayHandleRequests(club, session.account) == false)
						result = NOT_ENOUGH_MEMBER_LEVEL;
					else if (expelled == null)
						result = ALREADY_EXIT_CLUB;
					else if (expelled == club.master)
						result = CLUBCHIEF;
					else if (club.GradeOf(expelled) <= club.GradeOf(session.account))
						result = NOT_ENOUGH_MEMBER_LEVEL;
					else
					{
						club.members.Remove(expelled);
						club.grades.Remove(expelled);
						result = Club.OK;
					}
				}
			}
			answer.Write(result);
			if (result == Club.OK)
			{
				answer.Write(expelled.userKey);
				answer.Write(expelled.teamName);
				Session target = GameSessionOf(expelled);
				if (target != null)
				{
					Answer expel = new Answer();
					expel.Write(club.clubKey);
					target.Send(PROTOCOL_TYPE.E_CLUB_EXPELLED, expel);
				}
			}
			Send(session, Cx.A_CLUB_MEMBER_EXPEL, answer);
		}

		// Only the master gives grades, and not the master's own.
		static void OnGradeChange(Session session, PacketRead request)
		{
			request.ReadByte();			// the grade the client holds
			int userKey = request.ReadInt32();
			byte grade = request.ReadByte();
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			byte result;
			Account member = null;
			if (club == null)
				result = RES_NOT_CLUB_USER;
			else
			{
				lock (club)
				{
					member = club.members.Find(x => x.userKey == userKey);
					if (club.master != session.account)
						result = NO_AUTHORITY;
					else if (member == null)
						result = 3;		// not a member any more
					else if (member == club.master || grade <= MANAGER || grade > ATHLETE)
						result = NO_AUTHORITY;
					else
					{
						club.grades[member] = grade;
						result = Club.OK;
					}
				}
			}
			answer.Write(result);
			if (result == Club.OK)
			{
				answer.Write(userKey);
				answer.Write(grade);
			}
			Send(session, Cx.A_CLUB_MEMBER_LEVEL_CHANGE, answer);
		}

		static bool IsGiftTaken(ClubEntry club, Account account)
		{
			DateTime day;
			return club.attended.TryGetValue(account, out day) && day == DateTime.UtcNow.Date;
		}

		// The members who took today's gift, in the order they took it.
		static List<int> GiftOrder(ClubEntry club)
		{
			List<int> order = new List<int>();
			foreach (KeyValuePair<Account, DateTime> pair in club.attended)
			{
				if (pair.Value == DateTime.UtcNow.Date)
					order.Add(pair.Key.userKey);
			}
			return order;
		}

		static void OnGiftInfo(Session session, PacketRead request)
		{
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			if (club == null)
			{
				answer.Write(RES_NOT_CLUB_USER);
				session.Send(PROTOCOL_TYPE.A_CLUB_ATTENDANCE_INFO, answer);
				return;
			}
			lock (club)
			{
				List<int> order = GiftOrder(club);
				answer.Write(Club.OK);
				answer.Write((byte)order.Count);
				foreach (int seq in order)
					answer.Write(seq);
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_ATTENDANCE_INFO, answer);
		}

		// The daily gift: once a day a member takes it; the club gains club point and exp, the member an item.
		static void OnGift(Session session, PacketRead request)
		{
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			if (club == null)
			{
				answer.Write((byte)1);		// not in a club
				Send(session, Cx.A_CLUB_ATTENDANCE_RECV, answer);
				return;
			}
			lock (club)
			{
				if (IsGiftTaken(club, session.account))
				{
					answer.Write(ALREADY_TAKEN);
					Send(session, Cx.A_CLUB_ATTENDANCE_RECV, answer);
					return;
				}
				club.attended[session.account] = DateTime.UtcNow.Date;
				club.clubPoint += GIFT_CLUB_POINT;
				club.exp += GIFT_CLUB_POINT;
				Mail.Give(session.account, GIFT_ITEM, GIFT_ITEM_COUNT);
				answer.Write(Club.OK);
				answer.Write(GiftOrder(club).Count);
				answer.Write((int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);
				answer.Write(club.clubPoint);
				answer.Write(club.exp);
				answer.Write(session.account.point);
				answer.Write(-1L);		// cash: unchanged
			}
			Send(session, Cx.A_CLUB_ATTENDANCE_RECV, answer);
		}

		static void OnBuffs(Session session, PacketRead request)
		{
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			if (club == null)
			{
				answer.Write(RES_NOT_CLUB_USER);
				session.Send(PROTOCOL_TYPE.A_CLUB_BUFF_INFO, answer);
				return;
			}
			answer.Write(Club.OK);
			lock (club)
			{
				WriteBuffs(answer, club);
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_BUFF_INFO, answer);
		}

		// Each slot's buff and its remaining seconds; a buff whose time ended leaves its slot empty.
		static void WriteBuffs(Answer answer, ClubEntry club)
		{
			for (int i = 0; i < Club.BUFF_COUNT; ++i)
			{
				int seconds = (int)(club.buffEnds[i] - DateTime.UtcNow).TotalSeconds;
				answer.Write(seconds > 0 ? club.buffIDs[i] : 0);
				answer.Write(Math.Max(seconds, 0));
			}
		}

		// Switches a buff on in a slot, paid with club point (ClubBuff.txt: the buff's price).
		static void OnBuffChange(Session session, PacketRead request)
		{
			request.ReadByte();			// the grade the client holds
			byte slotIdx = request.ReadByte();
			int buffID = request.ReadInt32();
			request.ReadByte();			// use count
			ClubEntry club = ClubOf(session);
			Answer answer = new Answer();
			byte result;
			int price = ClubMissions.BuffPrice(buffID);
			if (club == null)
				result = RES_NOT_CLUB_USER;
			else
			{
				lock (club)
				{
					if (MayHandleRequests(club, session.account) == false)
						result = NO_AUTHORITY;
					else if (slotIdx >= Club.BUFF_COUNT || price < 0)
						result = 3;		// no such slot or buff
					else if (club.clubPoint < price)
						result = 4;		// not enough club point
					else
					{
						club.clubPoint -= price;
						club.buffIDs[slotIdx] = buffID;
						club.buffEnds[slotIdx] = DateTime.UtcNow.AddSeconds(ClubMissions.BUFF_SECONDS);
						result = Club.OK;
					}
				}
			}
			answer.Write(result);
			if (result == Club.OK)
			{
				answer.Write(slotIdx);
				answer.Write(buffID);
				answer.Write((int)club.clubPoint);
				answer.Write(1);		// held of this buff
			}
			Send(session, Cx.A_CLUB_BUFF_CHANGE_CONFIRM, answer);
		}
	}
}
