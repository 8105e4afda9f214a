// Stands in for the game's server (not part of the game): the lobby load, the E_LOAD_* packets
// that follow a login answered 0 (and a team creation), each written the way the client's
// GProtocol.OnRecv_E_LOAD_* reads it, from the session's account (the club info is the account's
// club, if any). The game info carries the server's direct banner event, as
// OnRecv_LOAD_DirectBannerEvent reads it: one of the client's lobby banner rows (MainBannerTBL.txt,
// type 1) drawn at random, shown in the lobby until the day ends, its buy button moving to the row's link.
using System;
using System.IO;
namespace GameServer
{
	public static class Lobby
	{
		/// <summary>E_LOAD_ITEMINFO goes last: the client takes it as the end of the load.</summary>
		public static void SendLoad(Session session, bool withClub)
		{
			Account account = session.account;

			Answer game = new Answer();
			game.Write(account.userKey);
			game.Write(account.teamName);
			game.Write(account.teamNo);
			game.Write(account.nation);
			game.Write(account.point);
			game.Write(account.cash);
			game.Write(account.mileage);
			game.Write(account.trainingPoint);
			WriteDirectBanners(game);
			session.Send(PROTOCOL_TYPE.E_LOAD_GAMEINFO, game);

			Answer cards = new Answer();
			Team.WriteCards(account, cards);	// player cards and the lineup
			session.Send(PROTOCOL_TYPE.E_LOAD_CARDINFO, cards);

			Answer staffs = new Answer();
			Team.WriteStaffs(account, staffs);	// staff cards and the three staff slots
			session.Send(PROTOCOL_TYPE.E_LOAD_CARDINFO_EX, staffs);

			if (withClub)
			{
				// The account's club, as GProtocol.OnRead_ClubDetail reads it; none: 0.
				Answer club = new Answer();
				ClubEntry mine = Club.Of(account);
				club.Write(mine != null);
				if (mine != null)
				{
					lock (mine)
						Club.WriteDetail(club, mine);
				}
				session.Send(PROTOCOL_TYPE.E_LOAD_CLUBINFO, club);
			}

			Answer items = new Answer();
			Upgrade.WriteItems(account, items);	// items
			Upgrade.WriteEquips(account, items);	// equips, equips worn
			session.Send(PROTOCOL_TYPE.E_LOAD_ITEMINFO, items);
		}

		const string BANNER_TABLE = "MainBannerTBL.txt";
		const int LOBBY_BANNER = 1;
		const short LOBBY_LINK = 5;				// the client's link (appmovetbl) to the lobby

		static readonly Random random = new Random();

		static void WriteDirectBanners(Answer game)
		{
			string[] banner = null;
			int rows = 0;
			foreach (string line in File.ReadAllLines(Attendance.FindTable(BANNER_TABLE)))
			{
				string[] fields = line.Split('\t');
				if (line.StartsWith("#") || fields.Length < 6 || fields[0] != LOBBY_BANNER.ToString())
					continue;
				lock (random)
				{
					if (random.Next(++rows) == 0)
						banner = fields;
				}
			}
			if (banner == null)
			{
				game.Write((byte)0);			// no direct banner
				return;
			}
			game.Write((byte)1);
			game.Write(int.Parse(banner[1]));				// uIDx
			game.Write(banner[2]);							// image name
			game.Write(LOBBY_LINK);							// opens in the lobby
			game.Write((short)0);
			game.Write(short.Parse(banner[4]));				// its buy button moves to the row's link
			game.Write(short.Parse(banner[5]));
			game.Write((int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds);
		}
	}
}
