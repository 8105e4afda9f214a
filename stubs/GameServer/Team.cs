// Stands in for the game's server (not part of the game): the team's cards and its lineup, sent in
// E_LOAD_CARDINFO, and the team management requests R_MANAGE_LOBBY_INFO and R_TEAMCARD_SWAPLINEUP,
// answered the way TeamManageSceneProtocol's GProtocol.OnRecv_* read them. An account with a team
// and no cards gets the 13 players of src/Resources/Table/Player.txt and a lineup of them by their
// main position; the server keeps the lineup, so a swap is there at the next load.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Team
	{
		// A_TEAMCARD_SWAPLINEUP
		public const byte SWAPPED = 0;
		public const byte SWAP_REFUSED = 1;

		public const byte ROSTER_NO = 1;

		// PlayerPosition: DH 0, P 1, C 2 .. RF 9, SP 10, RP 11, CP 12.
		const byte SP = 10, RP = 11, CP = 12;

		// The players of Player.txt: id and main position.
		static readonly int[,] players = {
			{ 100001, 10 }, { 100002, 10 }, { 100003, 11 }, { 100004, 12 },
			{ 100005, 2 }, { 100006, 3 }, { 100007, 4 }, { 100008, 5 }, { 100009, 6 },
			{ 100010, 7 }, { 100011, 8 }, { 100012, 9 }, { 100013, 0 } };

		public class Card
		{
			public int uid;
			public int playerID;
		}

		/// <summary>A lineup slot: pitchers and batters (with DH) keep their own order.</summary>
		public class Slot
		{
			public int uid;
			public byte position;
			public byte index;
			public bool isPitcher { get { return position == SP || position == RP || position == CP; } }
		}

		public class Data
		{
			public readonly List<Card> cards = new List<Card>();
			public readonly List<Slot> lineup = new List<Slot>();
		}

		static readonly ConditionalWeakTable<Account, Data> teams = new ConditionalWeakTable<Account, Data>();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO] = OnManageLobbyInfo;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP] = OnSwapLineup;
		}

		/// <summary>The account's cards and lineup, made on first use for an account with a team.</summary>
		public static Data Of(Account account)
		{
			lock (teams)
			{
				Data data = teams.GetOrCreateValue(account);
				if (data.cards.Count == 0 && account.hasTeam)
				{
					byte pitchers = 0, batters = 0;
					for (int i = 0; i < players.GetLength(0); ++i)
					{
						Card card = new Card { uid = i + 1, playerID = players[i, 0] };
						data.cards.Add(card);
						byte position = (byte)players[i, 1];
						Slot slot = new Slot { uid = card.uid, position = position };
						slot.index = slot.isPitcher ? pitchers++ : batters++;
						data.lineup.Add(slot);
					}
				}
				return data;
			}
		}

		/// <summary>E_LOAD_CARDINFO: the cards as GProtocol.OnRecv_E_LOAD_CARDINFO reads them, then the roster.</summary>
		public static void WriteCards(Account account, Answer answer)
		{
			Data data = Of(account);
			lock (data)
			{
				answer.Write((short)data.cards.Count);
				foreach (Card card in data.cards)
				{
					answer.Write(card.uid);
					answer.Write(card.playerID);
					answer.Write((byte)0);			// enchant
					answer.Write(0);				// skill uid
					answer.Write(0L);				// price
					answer.Write((byte)0);			// play style
					answer.Write((byte)0);			// lock
				}

				answer.Write((byte)(data.lineup.Count == 0 ? 0 : 1));
				if (data.lineup.Count == 0)
					return;
				answer.Write(ROSTER_NO);
				answer.Write((byte)data.lineup.Count);
				foreach (Slot slot in data.lineup)
				{
					answer.Write(slot.uid);
					answer.Write(slot.position);
					answer.Write(slot.index);
					answer.Write((byte)1);			// the lineup with DH
				}
			}
		}

		static void OnManageLobbyInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			for (int i = 0; i < 8; ++i)
				answer.Write(0);					// no event rates
			session.Send(PROTOCOL_TYPE.A_MANAGE_LOBBY_INFO, answer);
		}

		/// <summary>Two cards of the lineup trade their order and position; both must be pitchers or both batters.</summary>
		static void OnSwapLineup(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_SWAPLINEUP writes them.
			byte rosterNo = request.ReadByte();
			int destUID = request.ReadInt32();
			int destPlayerID = request.ReadInt32();
			int srcUID = request.ReadInt32();
			int srcPlayerID = request.ReadInt32();
			byte dh = request.ReadByte();

			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Slot dest = data.lineup.Find(s => s.uid == destUID);
				Slot src = data.lineup.Find(s => s.uid == srcUID);
				if (rosterNo != ROSTER_NO || dest == null || src == null || dest == src || dest.isPitcher != src.isPitcher)
				{
					Console.WriteLine("swap lineup " + destUID + " " + srcUID + " refused");
					answer.Write(SWAP_REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP, answer);
					return;
				}

				byte position = dest.position, index = dest.index;
				dest.position = src.position;
				dest.index = src.index;
				src.position = position;
				src.index = index;
				Console.WriteLine("swap lineup " + destUID + " " + srcUID);

				answer.Write(SWAPPED);
				answer.Write(rosterNo);
				answer.Write(dest.uid);
				answer.Write(dest.position);
				answer.Write(dest.index);
				answer.Write(src.uid);
				answer.Write(src.position);
				answer.Write(src.index);
				answer.Write(dh);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP, answer);
		}
	}
}
