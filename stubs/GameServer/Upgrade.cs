// Stands in for the game's server (not part of the game): the player enchant, R_TEAMCARD_ENCHANT_CARD_PRICE
// and R_TEAMCARD_ENCHANT, and the training, R_TEAMCARD_TRAINING, answered the way
// GProtocol.OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE, OnRecv_A_TEAMCARD_ENCHANT and OnRecv_A_TEAMCARD_TRAINING
// read them. The server prices the cards itself; an enchant succeeds by its own
// roll against the rate of the enchant rows (the rows of src/Resources/Table/ManageEnchantPer.txt): the
// materials' price against the target's price times the row's price rate, up to the row's cap. The
// materials leave the account either way.
// A training phase (the rows of src/Resources/Table/120163591.txt: the phase the card's enchant opens
// and its cost in points) is done once; the server draws its grade and, by the grade, the stats it adds.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GameServer
{
	public static class Upgrade
	{
		public const byte OK = 0;
		public const byte REFUSED = 1;

		// PlayerConst.EnchantMax
		const byte ENCHANT_MAX = 10;

		// A card's price at enchant 0; each enchant adds as much again.
		const long CARD_PRICE = 1000;

		// ManageEnchantPer rows by enchant: material price rate (hundredths), cap (1/100,000,000).
		static readonly int[,] enchantPer = {
			{ 100, 50000000 }, { 120, 45000000 }, { 140, 40000000 }, { 160, 35000000 }, { 180, 30000000 },
			{ 200, 25000000 }, { 220, 20000000 }, { 240, 15000000 }, { 260, 10000000 }, { 280, 5000000 } };

		// ManageTrainingStep rows: the phase's enchant and point cost (the same for pitchers and batters).
		static readonly int[,] trainingStep = { { 0, 0 }, { 1, 3000 }, { 2, 6000 } };

		// TrainingGrade.Nomal to Perfect.
		const byte GRADE_MIN = 1, GRADE_MAX = 4;

		// PlayerAddStat: the stats a training phase adds to.
		const int ADD_STAT_COUNT = 14;

		class Level
		{
			public byte enchant;
			public readonly byte[] trained = new byte[3];	// grade of each phase, 0 until trained
		}

		static readonly ConditionalWeakTable<Team.Card, Level> levels = new ConditionalWeakTable<Team.Card, Level>();
		static readonly Random random = new Random();

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE] = OnEnchantCardPrice;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_ENCHANT] = OnEnchant;
			handlers[PROTOCOL_TYPE.R_TEAMCARD_TRAINING] = OnTraining;
		}

		/// <summary>The enchant the server keeps for a card.</summary>
		public static byte EnchantOf(Team.Card card)
		{
			return levels.GetOrCreateValue(card).enchant;
		}

		/// <summary>Gives a card the enchant an account already holds (an account made with enchanted cards).</summary>
		public static void SetEnchant(Team.Card card, byte enchant)
		{
			levels.GetOrCreateValue(card).enchant = enchant;
		}

		static long PriceOf(byte enchant)
		{
			return CARD_PRICE * (enchant + 1);
		}

		static void OnEnchantCardPrice(Session session, PacketRead request)
		{
			int destUID = request.ReadInt32();

			Team.Data data = Team.Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Team.Card card = data.cards.Find(c => c.uid == destUID);
				if (card == null)
				{
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_CARD_PRICE, answer);
					return;
				}

				byte enchant = EnchantOf(card);
				byte next = (byte)Math.Min(enchant + 1, ENCHANT_MAX);
				answer.Write(OK);
				answer.Write(card.uid);
				answer.Write(card.playerID);
				answer.Write(enchant);				// current
				answer.Write(PriceOf(enchant));
				answer.Write(enchant);				// base of the next enchant
				answer.Write(PriceOf(enchant));
				answer.Write(next);
				answer.Write(PriceOf(next));
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_CARD_PRICE, answer);
		}

		/// <summary>The target and at least one other card of the account; the materials are used up.</summary>
		static void OnEnchant(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_ENCHANT writes them.
			int destUID = request.ReadInt32();
			request.ReadInt64();					// the client's price: the server prices itself
			byte count = request.ReadByte();
			List<int> materialUIDs = new List<int>();
			for (int i = 0; i < count; ++i)
			{
				materialUIDs.Add(request.ReadInt32());
				request.ReadInt64();
			}
			int trainerItemID = request.ReadInt32();
			request.ReadInt32();					// single use

			Team.Data data = Team.Of(session.account);
			Answer answer = new Answer();
			lock (data)
			{
				Team.Card dest = data.cards.Find(c => c.uid == destUID);
				List<Team.Card> materials = materialUIDs.ConvertAll(uid => data.cards.Find(c => c.uid == uid));
				if (dest == null || materials.Count == 0 || materials.Contains(null) || materials.Contains(dest)
					|| new HashSet<int>(materialUIDs).Count != materialUIDs.Count || EnchantOf(dest) >= ENCHANT_MAX || trainerItemID != 0)
				{
					Console.WriteLine("enchant " + destUID + " refused");
					answer.Write(REFUSED);
					for (int i = 0; i < 4; ++i)
						answer.Write(0);			// no event rates
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT, answer);
					return;
				}

				Level level = levels.GetOrCreateValue(dest);
				long materialPrice = 0;
				foreach (Team.Card material in materials)
					materialPrice += PriceOf(EnchantOf(material));
				double need = PriceOf(level.enchant) * enchantPer[level.enchant, 0] / 100.0;
				double rate = Math.Min(materialPrice / need, enchantPer[level.enchant, 1] / 100000000.0);
				bool success;
				lock (random)
					success = random.NextDouble() < rate;
				if (success)
					++level.enchant;

				foreach (Team.Card material in materials)
				{
					data.cards.Remove(material);
					data.lineup.RemoveAll(s => s.uid == material.uid);
				}
				Console.WriteLine("enchant " + destUID + (success ? " succeeded: " : " failed: ") + level.enchant);

				answer.Write(OK);
				for (int i = 0; i < 4; ++i)
					answer.Write(0);				// no event rates
				answer.Write((byte)(success ? 1 : 0));
				answer.Write(dest.uid);
				answer.Write(level.enchant);
				answer.Write(PriceOf(level.enchant));
				answer.Write((byte)materials.Count);
				foreach (Team.Card material in materials)
					answer.Write(material.uid);
				answer.Write(0);					// no trainer item
				answer.Write(0);
				answer.Write(0);					// no training points
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT, answer);
		}

		/// <summary>
		/// A phase the card's enchant opens, not trained yet, paid in points at the row's cost. The
		/// account keeps no training points, so the answer carries none.
		/// </summary>
		static void OnTraining(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_TRAINING writes them.
			int uid = request.ReadInt32();
			byte phase = request.ReadByte();
			request.ReadInt32();					// the client's cost: the server prices itself

			Account account = session.account;
			Team.Data data = Team.Of(account);
			Answer answer = new Answer();
			lock (data)
			{
				Team.Card card = data.cards.Find(c => c.uid == uid);
				Level level = card != null ? levels.GetOrCreateValue(card) : null;
				if (level == null || phase < 1 || trainingStep.GetLength(0) <= phase || level.enchant < trainingStep[phase, 0]
					|| level.trained[phase] != 0 || account.point < trainingStep[phase, 1])
				{
					Console.WriteLine("training " + uid + " phase " + phase + " refused");
					answer.Write(REFUSED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRAINING, answer);
					return;
				}

				account.point -= trainingStep[phase, 1];
				byte grade;
				byte[] addStats = new byte[ADD_STAT_COUNT];
				lock (random)
				{
					grade = (byte)random.Next(GRADE_MIN, GRADE_MAX + 1);
					for (int i = 0; i < addStats.Length; ++i)
						addStats[i] = (byte)random.Next(0, grade + 1);
				}
				level.trained[phase] = grade;
				Console.WriteLine("training " + uid + " phase " + phase + " grade " + grade);

				answer.Write(OK);
				answer.Write(card.uid);
				answer.Write(phase);
				answer.Write(grade);
				foreach (byte add in addStats)
					answer.Write(add);
				answer.Write(0);					// no training points
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRAINING, answer);
		}
	}
}
