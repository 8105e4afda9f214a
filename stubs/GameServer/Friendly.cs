// Stands in for the game's server (not part of the game): the friendly match (exercise) seen from the
// invited side. A player's invitation (R_EXERCISE_INVITE_SEND, Versus.cs) reaches the invited friend's
// session with E_EXERCISE_INVITE; so does, once a session, one from a friend the server keeps, who sees
// the player open a versus mode. R_EXERCISE_INVITE_JOIN joins the inviter's room with the roster the
// player picked (A_EXERCISE_INVITE_JOIN, then E_EXERCISE_INFO with the inviter as host, the home team,
// and the player's roster; the inviting player gets its own) and
// N_EXERCISE_INVITE_DENY declines it (the inviting player is told), answered the way the client's
// GProtocol.OnRecv_* read them. In the room, N_EXERCISE_READY (the guest; the host is told, a kept
// friend hosting starts at once) or N_EXERCISE_START (the host) starts the match for both, which the
// match server (MatchServer.cs) plays from one draw.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace GameServer
{
	public static class Friendly
	{
		// A_EXERCISE_INVITE_JOIN's code: no such invitation waits (declined, run out or never sent).
		public const byte NO_INVITATION = 1;
		// How long an invitation waits for its answer (the inviter's box counts thirty seconds).
		public const int INVITE_SECS = 30;
		const byte AWAY = 0;					// eVSTeam

		/// <summary>An invitation from a kept friend that waits for the player's answer.</summary>
		public class Invitation
		{
			public uint id;
			public Account friend;
			public DateTime until;
			public Session host;		// the inviting player's session; null: a kept friend invites
		}

		/// <summary>A friendly room of the player and a friend: who hosts (plays home).</summary>
		public class Room
		{
			public Account friend;
			public bool userHome;
			public Session friendSession;	// the friend's session when the friend is a player; null: a kept friend
			public Versus.Game game;		// the match's draw, the same in both players' rooms
		}

		// E_EXERCISE_START's code: no room to start.
		public const byte NO_ROOM = 1;
		const byte READY = 1;
		const byte FRIENDLY_VERSUS_TYPE = 0;	// the room's versus type (E_EXERCISE_INFO)

		static readonly Dictionary<Account, Invitation> invitations = new Dictionary<Account, Invitation>();
		static readonly Dictionary<Account, Room> rooms = new Dictionary<Account, Room>();
		static readonly ConditionalWeakTable<Session, object> invitedSessions = new ConditionalWeakTable<Session, object>();
		static int lastID;

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN] = OnJoin;
			handlers[PROTOCOL_TYPE.N_EXERCISE_INVITE_DENY] = OnDeny;
			handlers[PROTOCOL_TYPE.N_EXERCISE_READY] = OnReady;
			handlers[PROTOCOL_TYPE.N_EXERCISE_START] = OnStart;
		}

		/// <summary>The player and the friend are in one room now.</summary>
		public static void Open(Account account, Account friend, bool userHome, Session friendSession = null)
		{
			lock (rooms)
				rooms[account] = new Room { friend = friend, userHome = userHome, friendSession = friendSession };
		}

		/// <summary>The player (the guest) is ready: a hosting player is told, a kept friend hosting
		/// starts at once.</summary>
		static void OnReady(Session session, PacketRead request)
		{
			byte ready = request.ReadByte();
			Answer answer = new Answer();
			answer.Write(ready);
			session.Send(PROTOCOL_TYPE.E_EXERCISE_READY, answer);
			Room room;
			lock (rooms)
				rooms.TryGetValue(session.account, out room);
			if (room != null && room.friendSession != null)
				room.friendSession.Send(PROTOCOL_TYPE.E_EXERCISE_READY, answer);
			else if (ready == READY)
				Start(session);
		}

		/// <summary>The player (the host) starts the match.</summary>
		static void OnStart(Session session, PacketRead request)
		{
			Start(session);
		}

		// The room's match starts, for the friend too when it is a player in the room: one draw for both.
		static void Start(Session session)
		{
			Room room = TakeRoom(session.account);
			if (room != null && room.friendSession != null)
			{
				Room friendRoom = TakeRoom(room.friend);
				room.game = Versus.Draw();
				if (friendRoom != null)
				{
					friendRoom.game = room.game;
					Start(room.friendSession, friendRoom);
				}
			}
			Start(session, room);
		}

		static Room TakeRoom(Account account)
		{
			lock (rooms)
			{
				Room room;
				if (rooms.TryGetValue(account, out room))
					rooms.Remove(account);
				return room;
			}
		}

		// E_EXERCISE_START, E_EXERCISE_MATCHSTART (no card rests), then the match found on the match
		// server (MatchServer.cs), as a versus join finds it.
		static void Start(Session session, Room room)
		{
			Answer start = new Answer();
			start.Write(room != null ? Versus.OK : NO_ROOM);
			session.Send(PROTOCOL_TYPE.E_EXERCISE_START, start);
			if (room == null)
				return;

			Answer matchStart = new Answer();
			matchStart.Write((byte)0);
			session.Send(PROTOCOL_TYPE.E_EXERCISE_MATCHSTART, matchStart);

			int matchID = Interlocked.Increment(ref lastID);
			Answer matching = new Answer();
			matching.Write(FRIENDLY_VERSUS_TYPE);
			matching.Write(matchID);
			matching.WriteA(session.LocalEndPoint.Address.ToString());
			matching.Write((ushort)MatchServer.Open(session, matchID, FRIENDLY_VERSUS_TYPE, 0, room));
			session.Send(PROTOCOL_TYPE.E_VERSUS_MATCHING, matching);
		}

		/// <summary>The invitation that waits for the account, or null.</summary>
		public static Invitation Of(Account account)
		{
			lock (invitations)
			{
				Invitation invitation;
				return invitations.TryGetValue(account, out invitation) ? invitation : null;
			}
		}

		/// <summary>The inviting player's invitation goes to the invited friend's session.</summary>
		public static void Invite(Session host, Session guest)
		{
			Invitation invitation = new Invitation();
			invitation.id = (uint)Interlocked.Increment(ref lastID);
			invitation.friend = host.account;
			invitation.until = DateTime.Now.AddSeconds(INVITE_SECS);
			invitation.host = host;
			lock (invitations)
				invitations[guest.account] = invitation;

			Answer answer = new Answer();
			answer.Write((int)invitation.id);
			answer.Write(host.account.teamName);
			answer.Write(INVITE_SECS);
			guest.Send(PROTOCOL_TYPE.E_EXERCISE_INVITE, answer);
		}

		/// <summary>The player's first kept friend invites it, once a session.</summary>
		public static void InviteFromFriend(Session session)
		{
			Account friend = null;
			for (int key = 100001; key <= 100003 && friend == null; key++)
				friend = Friend.FriendOf(session.account, key);
			if (friend == null)
				return;
			lock (invitedSessions)
			{
				object seen;
				if (invitedSessions.TryGetValue(session, out seen))
					return;
				invitedSessions.Add(session, null);
			}

			Invitation invitation = new Invitation();
			invitation.id = (uint)Interlocked.Increment(ref lastID);
			invitation.friend = friend;
			invitation.until = DateTime.Now.AddSeconds(INVITE_SECS);
			lock (invitations)
				invitations[session.account] = invitation;

			Answer answer = new Answer();
			answer.Write((int)invitation.id);
			answer.Write(friend.teamName);
			answer.Write(INVITE_SECS);
			session.Send(PROTOCOL_TYPE.E_EXERCISE_INVITE, answer);
		}

		/// <summary>Takes the account's invitation of that id if it is still waiting.</summary>
		static Invitation Take(Account account, uint id)
		{
			lock (invitations)
			{
				Invitation invitation;
				if (invitations.TryGetValue(account, out invitation) == false || invitation.id != id)
					return null;
				invitations.Remove(account);
				return invitation.until > DateTime.Now ? invitation : null;
			}
		}

		/// <summary>The player joins the friend's room with its roster: the friend hosts (home), the player
		/// is away. An inviting player is answered too, unless it stopped waiting.</summary>
		static void OnJoin(Session session, PacketRead request)
		{
			uint id = request.ReadUInt32();
			byte roster = request.ReadByte();
			Invitation invitation = Take(session.account, id);
			if (invitation != null && invitation.host != null && Versus.AnswerInvite(invitation.host, session, true, roster) == false)
				invitation = null;

			Answer answer = new Answer();
			answer.Write(invitation != null ? Versus.OK : NO_INVITATION);
			session.Send(PROTOCOL_TYPE.A_EXERCISE_INVITE_JOIN, answer);
			if (invitation == null)
				return;

			Answer info = new Answer();
			info.Write(AWAY);						// the player's side
			info.Write((byte)0);					// not an open match
			info.Write((byte)0);					// versus type
			info.Write((byte)0);					// action type
			info.Write((byte)Versus.TURN_INNINGS);
			info.Write(0);							// stadium: the home team's own
			Versus.WriteExerciseTeam(info, session.account, Versus.StartingPitcher(session.account), roster);
			Versus.WriteExerciseTeam(info, invitation.friend, Versus.StartingPitcher(invitation.friend));
			Open(session.account, invitation.friend, false, invitation.host);
			session.Send(PROTOCOL_TYPE.E_EXERCISE_INFO, info);
		}

		/// <summary>The player declines: the invitation goes (a notice, no answer); an inviting player
		/// is told.</summary>
		static void OnDeny(Session session, PacketRead request)
		{
			uint id = request.ReadUInt32();
			Invitation invitation = Take(session.account, id);
			if (invitation != null && invitation.host != null)
				Versus.AnswerInvite(invitation.host, session, false);
		}
	}
}
