// Stands in for the game's server (not part of the game): the season mode's R_SEASON_INFO,
// R_SEASON_LIST and R_SEASON_START, answered the way the client's GProtocol.OnRecv_A_SEASON_INFO,
// OnRecv_A_SEASON_LIST and OnRecv_A_SEASON_START read them. The seasons on offer are the rows of
// the client's SeasonSpec table; the user plays the first team of the chosen row.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Season
	{
		public const byte OK = 0;
		public const byte NO_SEASON = 1;
		public const byte UNKNOWN_LEVEL = 2;

		/// <summary>One season on offer: its year, level, the user's team, the games of the regular
		/// season and of the post-season.</summary>
		class Offer
		{
			public ushort year;
			public byte level;
			public int userTeam;
			public int normal;
			public int playoff;
		}

		static readonly Offer[] offers =
		{
			new Offer { year = 1, level = 1, userTeam = 901, normal = 6, playoff = 3 },
			new Offer { year = 1, level = 2, userTeam = 901, normal = 6, playoff = 3 },
		};

		/// <summary>The account's season, null until one is created.</summary>
		class Played
		{
			public Offer offer;
			public int seasonCount;
		}

		static readonly ConditionalWeakTable<Account, Played> seasons = new ConditionalWeakTable<Account, Played>();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_SEASON_INFO] = OnInfo;
			handlers[PROTOCOL_TYPE.R_SEASON_LIST] = OnList;
			handlers[PROTOCOL_TYPE.R_SEASON_START] = OnStart;
		}

		/// <summary>Answers NO_SEASON until a season is created; the create screen follows.</summary>
		static void OnInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write(NO_SEASON);
			session.Send(PROTOCOL_TYPE.A_SEASON_INFO, answer);
		}

		static void OnList(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write((byte)offers.Length);
			foreach (Offer offer in offers)
			{
				answer.Write((byte)offer.year);		// read as a byte
				answer.Write(offer.level);
				answer.Write(offer.normal);
				answer.Write(offer.playoff);
				answer.Write((byte)0);				// newly opened
			}
			session.Send(PROTOCOL_TYPE.A_SEASON_LIST, answer);
		}

		/// <summary>Starts the season of the asked year and level; one not on offer is refused.</summary>
		static void OnStart(Session session, PacketRead request)
		{
			ushort year = request.ReadUInt16();
			byte level = request.ReadByte();
			request.ReadInt32();

			Offer chosen = null;
			foreach (Offer offer in offers)
			{
				if (offer.year == year && offer.level == level)
					chosen = offer;
			}

			Answer answer = new Answer();
			if (chosen == null)
			{
				answer.Write(UNKNOWN_LEVEL);
				session.Send(PROTOCOL_TYPE.A_SEASON_START, answer);
				return;
			}

			Played played = seasons.GetValue(session.account, a => new Played());
			played.offer = chosen;
			played.seasonCount++;

			answer.Write(OK);
			answer.Write(chosen.userTeam);			// the user's team
			answer.Write(chosen.year);
			answer.Write(chosen.level);
			answer.Write(0);						// season mission record
			answer.Write((byte)0);					// mission games played
			answer.Write(0);						// mission event
			answer.Write(0);						// mission rank
			for (int i = 0; i < 18 + 18; i++)
				answer.Write(0);					// the team's batting and pitching totals
			answer.Write(0);						// wins
			answer.Write(0);						// losses
			answer.Write(0);						// draws
			session.Send(PROTOCOL_TYPE.A_SEASON_START, answer);
		}
	}
}
