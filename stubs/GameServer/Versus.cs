// Stands in for the game's server (not part of the game): the versus mode's R_VERSUS_HISTORY (the
// client's versus info request), R_VERSUS_TICKET and R_VERSUS_AI_JOIN, answered the way the client's
// GProtocol.OnRecv_A_VERSUS_HISTORY, OnRecv_A_VERSUS_TICKET, OnRecv_A_VERSUS_AI_JOIN,
// OnRecv_E_VERSUS_MATCHING and OnRecv_E_VERSUS_MATCHSTART read them. The server plays the
// opponent's side from a team it keeps: team 101 of the client's Player table.
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
	public static class Versus
	{
		public const byte OK = 0;
		public const byte NO_TICKET = 1;
		public const int MAX_TICKET = 5;

		/// <summary>The opponent team the server keeps: the Player table's team 101.</summary>
		public const int OPPONENT_TEAM = 101;
		public const string OPPONENT_NAME = "Team 101";

		static int lastResultNo;

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_VERSUS_HISTORY] = OnHistory;
			handlers[PROTOCOL_TYPE.R_VERSUS_TICKET] = OnTicket;
			handlers[PROTOCOL_TYPE.R_VERSUS_AI_JOIN] = OnAiJoin;
		}

		/// <summary>The mode's history: the last games against the kept team and the day's points.</summary>
		static void OnHistory(Session session, PacketRead request)
		{
			byte versusType = request.ReadByte();
			Answer answer = new Answer();
			answer.Write(versusType);
			answer.Write(20240101);
			answer.Write(2);
			answer.Write((byte)2);
			WriteMatchPoint(answer, 3, 1, 1, 1020);
			WriteMatchPoint(answer, 2, 4, 2, 1000);
			answer.Write((byte)1);
			answer.Write(20240101);
			answer.Write(1020);
			session.Send(PROTOCOL_TYPE.A_VERSUS_HISTORY, answer);
		}

		static void WriteMatchPoint(Answer answer, short home, short away, byte result, int rankPoint)
		{
			answer.Write(OPPONENT_TEAM);
			answer.Write(OPPONENT_NAME);
			answer.Write((byte)0);
			answer.Write(home);
			answer.Write(away);
			answer.Write(result);
			answer.Write(rankPoint);
			answer.Write((byte)0);
		}

		/// <summary>Takes the client's refilled count, up to the maximum.</summary>
		static void OnTicket(Session session, PacketRead request)
		{
			int count = request.ReadInt32();
			Answer answer = new Answer();
			answer.Write(OK);
			answer.Write(MAX_TICKET);
			answer.Write(count > MAX_TICKET ? MAX_TICKET : count);
			session.Send(PROTOCOL_TYPE.A_VERSUS_TICKET, answer);
		}

		/// <summary>Joins the computer opponent at once: the join's answer, the match found against the
		/// kept team, then the match start with the tickets left.</summary>
		static void OnAiJoin(Session session, PacketRead request)
		{
			byte roster = request.ReadByte();
			byte versusType = request.ReadByte();
			byte rule = request.ReadByte();
			byte inning = request.ReadByte();

			Answer join = new Answer();
			join.Write(OK);
			session.Send(PROTOCOL_TYPE.A_VERSUS_AI_JOIN, join);

			Answer matching = new Answer();
			matching.Write(versusType);
			matching.Write(Interlocked.Increment(ref lastResultNo));
			matching.WriteA(OPPONENT_NAME);
			matching.Write((ushort)rule);
			session.Send(PROTOCOL_TYPE.E_VERSUS_MATCHING, matching);

			Answer start = new Answer();
			start.Write(MAX_TICKET - 1);
			start.Write(0);
			session.Send(PROTOCOL_TYPE.E_VERSUS_MATCHSTART, start);
		}
	}
}
