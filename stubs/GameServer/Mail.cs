// Stands in for the game's server (not part of the game): the mailbox, R_MAIL_LIST, R_MAIL_RECV and
// R_MAIL_DELETE, answered the way the client's GProtocol.OnRecv_A_MAIL_LIST, OnRecv_A_MAIL_RECV and
// OnRecv_A_MAIL_DELETE read them. An account starts with a few mails, each carrying an item; a mail
// whose time has run out is no longer listed, and taking it is refused as expired. A mail taken gives
// its item to the account (Upgrade.GiveItem): a money item as its goods, any other into the inventory.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class MailEntry
	{
		public int mailUID;
		public int mailType;
		public int itemUID;
		public int itemCount;
		public DateTime expires;
	}

	public static class Mail
	{
		public const byte OK = 0;
		public const byte EXPIRED = 42;		// the client's SERVER_ERRCODE.MAIL_EXPIRATION_ERROR

		public const int PAGE_COUNT = 50;

		static readonly Dictionary<Account, List<MailEntry>> mailboxes = new Dictionary<Account, List<MailEntry>>();
		static int lastMailUID;
		static int lastInvenUID;

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_MAIL_LIST] = OnMailList;
			handlers[PROTOCOL_TYPE.R_MAIL_RECV] = OnMailRecv;
			handlers[PROTOCOL_TYPE.R_MAIL_DELETE] = OnMailDelete;
		}

		/// <summary>The account's mails; a new account's box holds two items and a notice that lasts a minute.</summary>
		public static List<MailEntry> Of(Account account)
		{
			lock (mailboxes)
			{
				List<MailEntry> mails;
				if (mailboxes.TryGetValue(account, out mails) == false)
				{
					mails = new List<MailEntry>();
					mails.Add(New(72000001, 2, DateTime.Now.AddDays(7)));
					mails.Add(New(71000001, 1, DateTime.Now.AddDays(3)));
					mails.Add(New(72000001, 1, DateTime.Now.AddMinutes(1)));
					mailboxes.Add(account, mails);
				}
				return mails;
			}
		}

		static MailEntry New(int itemUID, int itemCount, DateTime expires)
		{
			MailEntry mail = new MailEntry();
			mail.mailUID = ++lastMailUID;
			mail.mailType = 1;
			mail.itemUID = itemUID;
			mail.itemCount = itemCount;
			mail.expires = expires;
			return mail;
		}

		/// <summary>A week's mail carrying an item, given by another part of the server (a friend's gift, a reward).</summary>
		public static void Give(Account account, int itemUID, int itemCount)
		{
			List<MailEntry> mails = Of(account);
			lock (mailboxes)
				mails.Add(New(itemUID, itemCount, DateTime.Now.AddDays(7)));
		}

		/// <summary>A new inventory slot id for an item given to an account.</summary>
		public static int NewInvenUID()
		{
			lock (mailboxes)
				return ++lastInvenUID;
		}

		static List<MailEntry> Live(Account account)
		{
			List<MailEntry> mails = Of(account);
			lock (mailboxes)
			{
				mails.RemoveAll(x => x.expires <= DateTime.Now);
				return new List<MailEntry>(mails);
			}
		}

		static void OnMailList(Session session, PacketRead request)
		{
			int page = Math.Max(1, (int)request.ReadByte());
			List<MailEntry> mails = Live(session.account);
			int first = (page - 1) * PAGE_COUNT;
			int count = Math.Max(0, Math.Min(PAGE_COUNT, mails.Count - first));

			Answer answer = new Answer();
			answer.Write(mails.Count);
			answer.Write((byte)count);
			for (int i = first; i < first + count; ++i)
			{
				MailEntry mail = mails[i];
				answer.Write(mail.mailUID);
				answer.Write(mail.mailType);
				answer.Write((byte)0);									// condition
				answer.Write(0);										// condition 2
				answer.Write(mail.itemUID);
				answer.Write(mail.itemCount);
				answer.Write((short)(mail.expires - DateTime.Now).TotalHours);
				answer.Write(0);										// no player piece event
			}
			Console.WriteLine("mail list " + session.account.userID + " " + mails.Count);
			session.Send(PROTOCOL_TYPE.A_MAIL_LIST, answer);
		}

		/// <summary>Takes the asked mails into the inventory; one that has run out refuses the whole take.</summary>
		static void OnMailRecv(Session session, PacketRead request)
		{
			byte asked = request.ReadByte();
			List<int> uids = new List<int>();
			for (int i = 0; i < asked; ++i)
			{
				request.ReadInt32();			// type
				request.ReadInt32();			// item
				request.ReadInt32();			// count
				uids.Add(request.ReadInt32());
				request.ReadByte();				// condition
				request.ReadInt32();			// condition 2
			}

			Account account = session.account;
			List<MailEntry> mails = Of(account);
			List<MailEntry> taken = new List<MailEntry>();
			Answer answer = new Answer();
			lock (mailboxes)
			{
				foreach (MailEntry mail in mails)
				{
					if (uids.Contains(mail.mailUID))
						taken.Add(mail);
				}
				if (taken.Exists(x => x.expires <= DateTime.Now))
				{
					mails.RemoveAll(x => x.expires <= DateTime.Now);
					Console.WriteLine("mail take " + account.userID + " expired");
					answer.Write(EXPIRED);
					session.Send(PROTOCOL_TYPE.A_MAIL_RECV, answer);
					return;
				}
				mails.RemoveAll(x => taken.Contains(x));
			}

			int[] obtained = new int[Upgrade.MILEAGE + 1];
			List<Upgrade.Item> stacks = new List<Upgrade.Item>();
			foreach (MailEntry mail in taken)
			{
				int goodsType = Upgrade.GoodsTypeOf(mail.itemUID);
				if (goodsType >= 0)
					obtained[goodsType] += mail.itemCount;
				stacks.Add(Upgrade.GiveItem(account, mail.itemUID, mail.itemCount));
			}

			answer.Write(OK);
			answer.Write(obtained[Upgrade.POINT]);		// money obtained: points, cash, mileage, training
			answer.Write(obtained[Upgrade.CASH]);
			answer.Write(obtained[Upgrade.MILEAGE]);
			answer.Write(0);
			answer.Write(account.point);
			answer.Write(account.cash);
			answer.Write(account.mileage);
			answer.Write(account.trainingPoint);	// training points
			answer.Write((byte)taken.Count);	// opened mails
			foreach (MailEntry mail in taken)
			{
				answer.Write(mail.mailUID);
				answer.Write(mail.itemUID);
				answer.Write(mail.itemCount);
				answer.Write((byte)0);			// background
				answer.Write(0);				// play style
			}
			answer.Write((byte)stacks.FindAll(x => x != null).Count);	// items, on the stacks they joined
			for (int i = 0; i < taken.Count; ++i)
			{
				if (stacks[i] == null)
					continue;
				answer.Write(stacks[i].uid);
				answer.Write(taken[i].itemUID);
				answer.Write(taken[i].itemCount);
				answer.Write((byte)0);			// not a period item
			}
			answer.Write((byte)0);				// players
			answer.Write((byte)0);				// equips
			answer.Write((byte)0);				// staffs
			answer.Write((byte)0);				// staff stats
			Console.WriteLine("mail take " + account.userID + " " + taken.Count);
			session.Send(PROTOCOL_TYPE.A_MAIL_RECV, answer);
		}

		static void OnMailDelete(Session session, PacketRead request)
		{
			int mailUID = request.ReadInt32();
			List<MailEntry> mails = Of(session.account);
			lock (mailboxes)
				mails.RemoveAll(x => x.mailUID == mailUID);
			Answer answer = new Answer();
			answer.Write(OK);
			answer.Write(mailUID);
			session.Send(PROTOCOL_TYPE.A_MAIL_DELETE, answer);
		}
	}
}
