// Stands in for the game's server (not part of the game): a card's new skill, R_TEAMCARD_SKILL_REGRANT,
// and new play style, R_TEAMCARD_PLAYSTYLE_REGRANT, and the team ability deck, R_TEAM_ABILITY_INFO and
// R_TEAM_ABILITY_REGIST, answered the way GProtocol.OnRecv_A_TEAMCARD_SKILL_REGRANT,
// OnRecv_A_TEAMCARD_PLAYSTYLE_REGRANT, OnRecv_A_TEAM_ABILITY_INFO and OnRecv_A_TEAM_ABILITY_REGIST read
// them. A new skill costs the cash of the card kind's row of src/Resources/Table/SkillChangeCostTBL.txt
// and is drawn by the server from the other rows of SkillList.txt; a new play style takes one play style
// change item (TBL_ItemTBL.txt's effect category 30) from the inventory and is drawn from the other
// styles. The card keeps both (E_LOAD_CARDINFO sends them). A deck ability (the rows of
// src/Resources/Table/TeamAbility.txt) sits in the slot of its effect category and is taken only when the
// lineup earns it: as many players of the deck's team, or at the deck's enchant and rank, as it asks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Ability
	{
		public const byte OK = 0;
		public const byte REFUSED = 1;

		// A_TEAM_ABILITY_REGIST: the lineup does not earn the deck.
		public const byte NOT_EARNED = 2;

		// SERVER_ERRCODE.NOT_ENOUGH_ITEM
		const byte NOT_ENOUGH_ITEM = 47;

		// ITEM_EFFECT_CATEGORY.PlayStyleChangeItem
		const int PLAYSTYLE_ITEM_CATEGORY = 30;

		// PlayStyle.RED to YELLOW.
		const byte STYLE_MIN = 1, STYLE_MAX = 4;

		// The ability ids a roster holds, one a TEAM_ABILITY_EFFECT_CATEGORY.
		const int DECK_SLOTS = 5;

		// TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Team, Pentagon_Enchant
		const int DECK_TEAM = 4, DECK_ENCHANT = 5;

		/// <summary>A card's skill and play style, 0 until changed.</summary>
		class Look
		{
			public int skill;
			public byte style;
		}

		/// <summary>A row of TeamAbility.txt: the fields the deck rule reads.</summary>
		class AbilityRow
		{
			public int effCategory;
			public int deckTeamNo;
			public int deckEnchant;
			public int deckRank;
			public int deckPlayerCount;
		}

		static readonly ConditionalWeakTable<Team.Card, Look> looks = new ConditionalWeakTable<Team.Card, Look>();
		static readonly ConditionalWeakTable<Account, Dictionary<byte, int[]>> decks = new ConditionalWeakTable<Account, Dictionary<byte, int[]>>();
		static readonly Random random = new Random();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT] = OnSkillRegrant;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_PLAYSTYLE_REGRANT] = OnPlayStyleRegrant;
			handlers[PROTOCOL_TYPE.R_TEAM_ABILITY_INFO] = OnTeamAbilityInfo;
			handlers[PROTOCOL_TYPE.R_TEAM_ABILITY_REGIST] = OnTeamAbilityRegist;
		}

		public static int SkillOf(Team.Card card)
		{
			return looks.GetOrCreateValue(card).skill;
		}

		public static byte StyleOf(Team.Card card)
		{
			return looks.GetOrCreateValue(card).style;
		}

		/// <summary>The ability ids the account's roster holds (all 0 until one is registered).</summary>
		public static int[] DeckOf(Account account, byte rosterNo)
		{
			Dictionary<byte, int[]> rosters = decks.GetOrCreateValue(account);
			lock (rosters)
			{
				int[] ids;
				if (rosters.TryGetValue(rosterNo, out ids) == false)
					rosters.Add(rosterNo, ids = new int[DECK_SLOTS]);
				return ids;
			}
		}

		static void OnSkillRegrant(Session session, PacketRead request)
		{
			// The field GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT writes.
			int uid = request.ReadInt32();

			Account account = session.account;
			Team.Data team = Team.Of(account);
			Answer answer = new Answer();
			lock (team)
			{
				Team.Card card = team.cards.Find(c => c.uid == uid);
				int[] cost = card == null ? null : Row("SkillChangeCostTBL.txt", PlayerRow(card.playerID)[4]);
				if (card == null || cost == null || account.cash < cost[1] || account.point < cost[2])
				{
					Console.WriteLine("skill regrant " + uid + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT, answer);
					return;
				}

				Look look = looks.GetOrCreateValue(card);
				List<int> skills = FirstColumn("SkillList.txt").FindAll(id => id != look.skill);
				look.skill = skills[random.Next(skills.Count)];
				account.cash -= cost[1];
				account.point -= cost[2];
				Console.WriteLine("skill regrant " + uid + ": skill " + look.skill);

				answer.Write(OK);
				answer.Write(uid);
				answer.Write(look.skill);
				answer.Write(account.cash);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT, answer);
		}

		static void OnPlayStyleRegrant(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_PLAYSTYLE_REGRANT writes them.
			int uid = request.ReadInt32();
			int itemInvenUID = request.ReadInt32();
			int itemID = request.ReadInt32();

			Team.Data team = Team.Of(session.account);
			List<Upgrade.Item> items = Upgrade.ItemsOf(session.account);
			Answer answer = new Answer();
			lock (team)
			lock (items)
			{
				Team.Card card = team.cards.Find(c => c.uid == uid);
				Upgrade.Item item = items.Find(x => x.uid == itemInvenUID && x.itemID == itemID);
				int[] itemRow = Row("TBL_ItemTBL.txt", itemID);
				if (card == null || item == null || itemRow == null || itemRow[4] != PLAYSTYLE_ITEM_CATEGORY)
				{
					Console.WriteLine("play style regrant " + uid + " with item " + itemInvenUID + " refused");
					answer.Write(card == null ? REFUSED : NOT_ENOUGH_ITEM);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_PLAYSTYLE_REGRANT, answer);
					return;
				}

				Look look = looks.GetOrCreateValue(card);
				byte style;
				do
					style = (byte)random.Next(STYLE_MIN, STYLE_MAX + 1);
				while (style == look.style);
				look.style = style;
				item.count -= 1;
				if (item.count == 0)
					items.Remove(item);
				Console.WriteLine("play style regrant " + uid + ": style " + style);

				answer.Write(OK);
				answer.Write(uid);
				answer.Write(style);
				answer.Write(itemInvenUID);
				answer.Write(1);			// the items used (ItemManager.UseItem's count)
				answer.Write(0);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_PLAYSTYLE_REGRANT, answer);
		}

		/// <summary>The abilities the account made (state, timer, materials): none are made here.</summary>
		static void OnTeamAbilityInfo(Session session, PacketRead request)
		{
			Answer answer = new Answer();
			answer.Write((byte)0);
			session.Send(PROTOCOL_TYPE.A_TEAM_ABILITY_INFO, answer);
		}

		static void OnTeamAbilityRegist(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAM_ABILITY_REGIST writes them.
			byte rosterNo = request.ReadByte();
			int[] ids = new int[DECK_SLOTS];
			for (int i = 0; i < ids.Length; ++i)
				ids[i] = request.ReadInt32();

			byte result = rosterNo == Team.ROSTER_NO ? OK : REFUSED;
			for (int i = 0; i < ids.Length && result == OK; ++i)
			{
				if (ids[i] == 0)
					continue;
				AbilityRow row = AbilityOf(ids[i]);
				if (row == null || row.effCategory != i + 1)
					result = REFUSED;
				else if (Earns(session.account, row) == false)
					result = NOT_EARNED;
			}

			Answer answer = new Answer();
			answer.Write(result);
			if (result == OK)
			{
				int[] deck = DeckOf(session.account, rosterNo);
				lock (deck)
				{
					Array.Copy(ids, deck, ids.Length);
					answer.Write(rosterNo);
					foreach (int id in deck)
						answer.Write(id);
				}
			}
			Console.WriteLine("team ability regist " + rosterNo + " [" + string.Join(",", ids) + "]: " + result);
			session.Send(PROTOCOL_TYPE.A_TEAM_ABILITY_REGIST, answer);
		}

		/// <summary>Whether the lineup has the players the deck asks: of its team, or at its enchant and rank.</summary>
		static bool Earns(Account account, AbilityRow row)
		{
			if (row.effCategory != DECK_TEAM && row.effCategory != DECK_ENCHANT)
				return true;

			Team.Data team = Team.Of(account);
			int count = 0;
			lock (team)
			{
				foreach (Team.Slot slot in team.lineup)
				{
					Team.Card card = team.cards.Find(c => c.uid == slot.uid);
					if (card == null)
						continue;
					int teamNo = PlayerRow(card.playerID)[3];
					bool counts = row.effCategory == DECK_TEAM
						? teamNo == row.deckTeamNo
						: (row.deckTeamNo == 0 || teamNo == row.deckTeamNo) && row.deckEnchant <= Upgrade.EnchantOf(card) && row.deckRank <= Upgrade.RankOf(card);
					if (counts)
						++count;
				}
			}
			return row.deckPlayerCount <= count;
		}

		static AbilityRow AbilityOf(int id)
		{
			int[] fields = Row("TeamAbility.txt", id);
			if (fields == null)
				return null;
			// teamAbilityID, name, effCategory, position, grade, icon, deckTeamNo, deckEnchant, deckRank, deckPlayerCount
			return new AbilityRow { effCategory = fields[2], deckTeamNo = fields[6], deckEnchant = fields[7], deckRank = fields[8], deckPlayerCount = fields[9] };
		}

		static int[] PlayerRow(int playerID)
		{
			// playerID, playerNO, teamID, teamNo, kind
			return Row("Player.txt", playerID) ?? new int[5];
		}

		/// <summary>The number fields of a client table's row whose first field is key (text fields read 0), or null.</summary>
		internal static int[] Row(string table, int key)
		{
			foreach (string line in File.ReadAllLines(Attendance.FindTable(table)))
			{
				if (line.StartsWith("#"))
					continue;
				string[] fields = line.Split('\t');
				int[] row = new int[fields.Length];
				for (int i = 0; i < fields.Length; ++i)
					int.TryParse(fields[i], out row[i]);
				if (row[0] == key)
					return row;
			}
			return null;
		}

		static List<int> FirstColumn(string table)
		{
			List<int> ids = new List<int>();
			foreach (string line in File.ReadAllLines(Attendance.FindTable(table)))
			{
				int id;
				if (line.StartsWith("#") == false && int.TryParse(line.Split('\t')[0], out id))
					ids.Add(id);
			}
			return ids;
		}
	}
}
