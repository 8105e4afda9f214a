// Stands in for the game's server (not part of the game): the tutorials, R_TUTORIAL_COMPLETE,
// answered the way the client's GProtocol.OnRecv_A_TUTORIAL_COMPLETE reads it. A tutorial played to
// its end is recorded as complete for the account; the first time, its reward (the row of the client's
// tutorial table, TutorialInfo.txt) goes to the mail box.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Tutorial
	{
		public const byte OK = 0;
		public const byte UNKNOWN = 1;

		/// <summary>The client's tutorial table: type, reward item, reward count, auto complete, title.</summary>
		const string INFO_TABLE = "TutorialInfo.txt";

		public class Data
		{
			public readonly HashSet<int> completed = new HashSet<int>();
		}

		static readonly ConditionalWeakTable<Account, Data> datas = new ConditionalWeakTable<Account, Data>();

		public static Data Of(Account account)
		{
			lock (datas)
				return datas.GetOrCreateValue(account);
		}

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_TUTORIAL_COMPLETE] = OnComplete;
		}

		static void OnComplete(Session session, PacketRead request)
		{
			byte type = request.ReadByte();
			int[] row = Ability.Row(INFO_TABLE, type);	// its reward item and count; null for a type it has not
			Answer answer = new Answer();
			if (row == null)
			{
				answer.Write(UNKNOWN);
				session.Send(PROTOCOL_TYPE.A_TUTORIAL_COMPLETE, answer);
				return;
			}

			Data data = Of(session.account);
			bool first;
			lock (data)
				first = data.completed.Add(type);
			if (first)
				Mail.Give(session.account, row[1], row[2]);
			Console.WriteLine("tutorial complete " + session.account.userID + " " + type + (first ? " reward " + row[1] + " x" + row[2] : " again"));

			answer.Write(OK);
			answer.Write(type);
			session.Send(PROTOCOL_TYPE.A_TUTORIAL_COMPLETE, answer);
		}
	}
}
