// Stands in for the game's server (not part of the game): the lobby load, the E_LOAD_* packets
// that follow a login answered 0 (and a team creation), each written the way the client's
// GProtocol.OnRecv_E_LOAD_* reads it, from the session's account.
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
			game.Write((byte)0);				// direct banners
			session.Send(PROTOCOL_TYPE.E_LOAD_GAMEINFO, game);

			Answer cards = new Answer();
			Team.WriteCards(account, cards);	// player cards and the lineup
			session.Send(PROTOCOL_TYPE.E_LOAD_CARDINFO, cards);

			Answer staffs = new Answer();
			for (int i = 0; i < 3; ++i)			// three staff slots, empty
			{
				staffs.Write(0);				// unique id
				staffs.Write((byte)0);			// play style
				staffs.Write(0);				// staff id
			}
			session.Send(PROTOCOL_TYPE.E_LOAD_CARDINFO_EX, staffs);

			if (withClub)
			{
				Answer club = new Answer();
				club.Write((byte)0);			// no club
				session.Send(PROTOCOL_TYPE.E_LOAD_CLUBINFO, club);
			}

			Answer items = new Answer();
			items.Write((short)0);				// items
			items.Write((short)0);				// equips
			items.Write((short)0);				// equips worn
			session.Send(PROTOCOL_TYPE.E_LOAD_ITEMINFO, items);
		}
	}
}
