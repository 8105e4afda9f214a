// Stands in for the game's server (not part of the game): the season match's own requests while it
// is played, R_SEASON_INGAME_INNING_CHANGE and R_SEASON_INGAME_PLAYER_CHANGE, answered the way the
// client's GamePlaySceneProtocol (GProtocol.OnRecv_A_SEASON_INGAME_INNING_CHANGE and
// OnRecv_A_SEASON_INGAME_PLAYER_CHANGE) reads them. The inning asked for is the one played next; a
// substitution is taken as asked (the client pauses the match until it is answered). The turn
// reports (N_SEASON_INGAME_TURNEND, N_SEASON_PLAYTYPE) are notifications and get no answer; the
// match's result comes with the season's match end (Season.cs).
using System.Collections.Generic;

namespace GameServer
{
	public static class Match
	{
		public const byte OK = 0;
		public const byte INVALID = 1;

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE] = OnInningChange;
			handlers[PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE] = OnPlayerChange;
		}

		/// <summary>The half inning (0 top, 1 bottom) and the inning played next, as asked.</summary>
		static void OnInningChange(Session session, PacketRead request)
		{
			byte inningType = request.ReadByte();
			byte inning = request.ReadByte();

			Answer answer = new Answer();
			answer.Write(OK);
			answer.Write(inningType);
			answer.Write(inning);
			session.Send(PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE, answer);
		}

		/// <summary>The side (0 away, 1 home) and its changes, out and in; answered in and out.</summary>
		static void OnPlayerChange(Session session, PacketRead request)
		{
			byte side = request.ReadByte();
			byte count = request.ReadByte();
			int[] outIDs = new int[count];
			int[] inIDs = new int[count];
			for (int i = 0; i < count; i++)
			{
				outIDs[i] = request.ReadInt32();
				inIDs[i] = request.ReadInt32();
			}

			Answer answer = new Answer();
			if (side > 1)
			{
				answer.Write(INVALID);
				session.Send(PROTOCOL_TYPE.A_SEASON_INGAME_PLAYER_CHANGE, answer);
				return;
			}
			answer.Write(OK);
			answer.Write(side);						// read as the client's FieldType: Away 0, Home 1
			answer.Write(count);
			for (int i = 0; i < count; i++)
			{
				answer.Write(inIDs[i]);
				answer.Write(outIDs[i]);
			}
			session.Send(PROTOCOL_TYPE.A_SEASON_INGAME_PLAYER_CHANGE, answer);
		}
	}
}
