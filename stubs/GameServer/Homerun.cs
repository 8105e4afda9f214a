// Stands in for the game's server (not part of the game): the homerun mode's R_HOMERUNMODE_INFO,
// R_HOMERUNMODE_TICKET, R_HOMERUNMODE_START and R_HOMERUNMODE_END, answered the way the client's
// GProtocol.OnRecv_A_HOMERUNMODE_* read them. The week's ranking holds the account and the team the
// server keeps (Versus.OPPONENT_NAME), whose record is drawn once, each with the batter of its record
// (the account's batter of its best derby, its lineup's first before any); a derby costs a free
// ticket, else a held ticket item (TBL_ItemTBL's effect category HomerunTicket, as bought in the
// shop), and its end keeps the account's best point and pays the reward of its point's row of the
// client's HomerunGameResult.table.txt (the money item GameMoney into the account's points, Cash into
// its cash).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Homerun
	{
		public const byte OK = 0;
		public const byte NO_CURRENCY = 3;		// the client's GameResultCode.HOMERUN_NO_CURRENCY
		public const int FREE_TICKETS = 3;
		public const int WEEKLY_INDEX = 1;
		const int WEEK_SECONDS = 7 * 24 * 60 * 60;
		const int OPPONENT_TEAM_NO = 1;		// TeamList.txt's team no of Versus.OPPONENT_TEAM (101)
		const int GAME_MONEY_ITEM = 49900001, CASH_ITEM = 49900002;	// TBL_ItemTBL's money items
		const int HOMERUN_TICKET = 19;		// TBL_ItemTBL's effect category of a held ticket (ITEM_EFFECT_CATEGORY.HomerunTicket)

		public class Data
		{
			public int tickets = FREE_TICKETS;
			public int bestPoint;
			public int matchCount;
			public bool playing;
			public int batterUid;		// the card that batted the best point (the lineup's first batter before any)
		}

		static readonly ConditionalWeakTable<Account, Data> datas = new ConditionalWeakTable<Account, Data>();
		static readonly Random random = new Random();
		static int opponentPoint = -1;

		public static Data Of(Account account)
		{
			lock (datas)
				return datas.GetOrCreateValue(account);
		}

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_HOMERUNMODE_INFO] = OnInfo;
			handlers[PROTOCOL_TYPE.R_HOMERUNMODE_TICKET] = OnTicket;
			handlers[PROTOCOL_TYPE.R_HOMERUNMODE_START] = OnStart;
			handlers[PROTOCOL_TYPE.R_HOMERUNMODE_END] = OnEnd;
		}

		/// <summary>The kept team's record this week: drawn once, 100 to 999 points.</summary>
		static int OpponentPoint()
		{
			lock (random)
			{
				if (opponentPoint < 0)
					opponentPoint = random.Next(100, 1000);
				return opponentPoint;
			}
		}

		/// <summary>The account's place: 1 when its best point reaches the kept team's.</summary>
		static int Rank(Data data)
		{
			return data.bestPoint >= OpponentPoint() ? 1 : 2;
		}

		/// <summary>The week: its index and time left, the account's rank and best point, no special
		/// ball event, and the ranking of the account and the kept team.</summary>
		static void OnInfo(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			int myPoint, myRank;
			Team.Card batter;
			lock (data)
			{
				myPoint = data.bestPoint;
				myRank = Rank(data);
				Team.Data team = Team.Of(session.account);
				batter = team.cards.Find(c => c.uid == data.batterUid) ?? team.cards.Find(c => c.uid == team.lineup.Find(s => s.isPitcher == false).uid);
			}
			Answer answer = new Answer();
			answer.Write(WEEKLY_INDEX);
			answer.Write(WEEK_SECONDS);
			answer.Write(myRank);
			answer.Write(myPoint);
			answer.Write(0);
			answer.Write((byte)0);
			answer.Write(0);
			answer.Write(string.Empty);
			answer.Write(0);
			answer.Write((byte)2);
			WriteRank(answer, myRank, myPoint, session.account.teamNo, session.account.teamName, batter.playerID, Upgrade.EnchantOf(batter), Upgrade.RankOf(batter));
			WriteRank(answer, myRank == 1 ? 2 : 1, OpponentPoint(), OPPONENT_TEAM_NO, Versus.OPPONENT_NAME, OpponentPlayer(), 0, 0);
			session.Send(PROTOCOL_TYPE.A_HOMERUNMODE_INFO, answer);
		}

		/// <summary>The kept team's batter: its first fielder of Player.txt (main position below SP, 10).</summary>
		static int OpponentPlayer()
		{
			return Season.TableRows("Player.txt").Find(r => r[3] == OPPONENT_TEAM_NO && r[6] < 10)[0];
		}

		/// <summary>A ranking entry; its team field is the team's number (TeamList.txt's teamNo), as the
		/// client's HomerunRankListItem reads it, and last the batter of the record.</summary>
		static void WriteRank(Answer answer, int rank, int point, int teamNo, string teamName, int playerID, byte enchant, byte rankup)
		{
			answer.Write(rank);
			answer.Write(point);
			answer.Write(point);
			answer.Write((byte)0);
			answer.Write(teamNo);
			answer.Write((byte)0);
			answer.Write(teamName);
			answer.Write((byte)0);
			answer.Write((byte)0);
			answer.Write(playerID);
			answer.Write(enchant);
			answer.Write(rankup);
		}

		static void OnTicket(Session session, PacketRead request)
		{
			Data data = Of(session.account);
			Answer answer = new Answer();
			lock (data)
				answer.Write(data.tickets);
			session.Send(PROTOCOL_TYPE.A_HOMERUNMODE_TICKET, answer);
		}

		/// <summary>Takes a free ticket, else a held ticket item, and turns on the buffs asked for (their
		/// costs paid from the account's points and cash); no ticket or not enough money: NO_CURRENCY.</summary>
		static void OnStart(Session session, PacketRead request)
		{
			byte[] buffs = new byte[4];
			for (int i = 0; i < buffs.Length; i++)
				buffs[i] = request.ReadByte();
			request.ReadInt32();
			int pointCost = request.ReadInt32();
			int cashCost = request.ReadInt32();

			Data data = Of(session.account);
			Account account = session.account;
			Answer answer = new Answer();
			lock (data)
			{
				if (account.point < pointCost || account.cash < cashCost || (data.tickets <= 0 && TakeTicketItem(account) == false))
				{
					answer.Write(NO_CURRENCY);
					session.Send(PROTOCOL_TYPE.A_HOMERUNMODE_START, answer);
					return;
				}
				if (data.tickets > 0)
					data.tickets--;
				data.playing = true;
				account.point -= pointCost;
				account.cash -= cashCost;
			}
			answer.Write(OK);
			foreach (byte buff in buffs)
				answer.Write(buff == 1 ? (byte)1 : (byte)0);
			answer.Write(account.point);
			answer.Write(account.cash);
			session.Send(PROTOCOL_TYPE.A_HOMERUNMODE_START, answer);
		}

		/// <summary>Takes one held ticket item (effect category HomerunTicket); false when the account holds none.</summary>
		static bool TakeTicketItem(Account account)
		{
			List<Upgrade.Item> items = Upgrade.ItemsOf(account);
			lock (items)
			{
				Upgrade.Item ticket = items.Find(i => Ability.Row("TBL_ItemTBL.txt", i.itemID)?[4] == HOMERUN_TICKET);
				if (ticket == null)
					return false;
				if (--ticket.count == 0)
					items.Remove(ticket);
				Console.WriteLine("homerun ticket " + ticket.uid + " used by " + account.userID + ", " + ticket.count + " left");
				return true;
			}
		}

		/// <summary>The derby's record: the best point kept, the rank, the reward of its point's row
		/// (HomerunGameResultRewardTBL, the first whose range holds it). An end without a start: NO_CURRENCY.</summary>
		static void OnEnd(Session session, PacketRead request)
		{
			int point = request.ReadInt32();
			request.ReadInt32();
			request.ReadInt32();
			request.ReadInt32();
			int batterUid = request.ReadInt32();
			byte specialCount = request.ReadByte();
			for (int i = 0; i < specialCount; i++)
				request.ReadInt32();

			Data data = Of(session.account);
			Account account = session.account;
			Answer answer = new Answer();
			lock (data)
			{
				if (data.playing == false)
				{
					answer.Write(NO_CURRENCY);
					session.Send(PROTOCOL_TYPE.A_HOMERUNMODE_END, answer);
					return;
				}
				data.playing = false;
				data.matchCount++;
				if (point >= data.bestPoint)
					data.batterUid = batterUid;
				data.bestPoint = Math.Max(data.bestPoint, point);
				int[] reward = Season.TableRows("HomerunGameResult.table.txt").Find(r => r[0] <= point && point <= r[1]);
				int rewardPoint = reward != null && reward[2] == GAME_MONEY_ITEM ? reward[3] : 0;
				int rewardCash = reward != null && reward[2] == CASH_ITEM ? reward[3] : 0;
				account.point += rewardPoint;
				account.cash += rewardCash;
				Console.WriteLine("homerun end " + account.userID + " point " + point + " reward point " + rewardPoint + " cash " + rewardCash);

				answer.Write(OK);
				answer.Write(data.bestPoint);
				answer.Write(Rank(data));
				answer.Write(point);
				answer.Write(data.matchCount);
				answer.Write(rewardPoint);
				answer.Write(rewardCash);
				answer.Write(account.point);
				answer.Write(account.cash);
				answer.Write((byte)0);
			}
			session.Send(PROTOCOL_TYPE.A_HOMERUNMODE_END, answer);
		}
	}
}
