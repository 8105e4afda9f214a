// Stands in for the game's server (not part of the game): the equipment of the player equipment
// and equipment upgrade screens, on the pieces stubs/GameServer/Upgrade.cs keeps for an account.
// R_TEAMCARD_UNEQUIP_ITEM (GProtocol.OnRecv_A_TEAMCARD_UNEQUIP_ITEM) takes pieces off the card that
// wears them, at no cost. R_EQUIP_EXPUP (GProtocol.OnRecv_A_EQUIP_EXPUP) uses up pieces no card wears
// and adds to the target's exp each material's exp of its grade and type, up to the target's most
// (the rows of src/Resources/Table/2574999067.txt, EquipPartsGradeTBL: grade, type, exp a
// material adds, most exp).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public static class Equipment
	{
		// RET.OK, FAILED, NO_EQUIP, NO_EQUIP_EXP
		const byte OK = 0, FAILED = 1, NO_EQUIP = 2, NO_EQUIP_EXP = 3;

		// Upgrade's equipment rows of TBL_ItemTBL with their Table_EquipListData equipType and grade.
		static readonly int[,] equipRows = { { 71000001, 11, 1 }, { 71000002, 12, 2 } };

		// EquipPartsGradeTBL rows: grade, equipType, exp a material adds, most exp.
		static readonly int[,] partsGrade = { { 1, 11, 100, 300 }, { 2, 12, 200, 600 } };

		public static void Register(Dictionary<PROTOCOL_TYPE, Handler> handlers)
		{
			handlers[PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM] = OnUnEquipItem;
			handlers[PROTOCOL_TYPE.R_EQUIP_EXPUP] = OnExpUp;
		}

		/// <summary>The equipType of an equipment item (the slot it fills on a card).</summary>
		public static byte TypeOf(int itemID)
		{
			for (int row = 0; row < equipRows.GetLength(0); ++row)
			{
				if (equipRows[row, 0] == itemID)
					return (byte)equipRows[row, 1];
			}
			return 0;
		}

		// The parts row of an item: 2 the exp it adds as a material, 3 its most exp.
		static int PartsOf(int itemID, int column)
		{
			for (int row = 0; row < equipRows.GetLength(0); ++row)
			{
				for (int parts = 0; equipRows[row, 0] == itemID && parts < partsGrade.GetLength(0); ++parts)
				{
					if (partsGrade[parts, 0] == equipRows[row, 2] && partsGrade[parts, 1] == equipRows[row, 1])
						return partsGrade[parts, column];
				}
			}
			return 0;
		}

		/// <summary>Pieces the card of playerUID wears come off.</summary>
		static void OnUnEquipItem(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_TEAMCARD_UNEQUIP_ITEM writes them.
			int playerUID = request.ReadInt32();
			byte count = request.ReadByte();
			List<int> uids = new List<int>();
			for (int i = 0; i < count; ++i)
				uids.Add(request.ReadInt32());

			Account account = session.account;
			List<Upgrade.Equip> equips = Upgrade.EquipsOf(account);
			Answer answer = new Answer();
			lock (equips)
			{
				List<Upgrade.Equip> worn = equips.FindAll(x => uids.Contains(x.uid) && x.playerUID == playerUID);
				if (count == 0 || worn.Count != new HashSet<int>(uids).Count)
				{
					Console.WriteLine("unequip " + string.Join(",", uids) + " from " + playerUID + " refused");
					answer.Write(FAILED);
					session.Send(PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM, answer);
					return;
				}
				foreach (Upgrade.Equip equip in worn)
					equip.playerUID = 0;
				Console.WriteLine("unequip " + string.Join(",", uids) + " from " + playerUID);

				answer.Write(OK);
				answer.Write(playerUID);
				answer.Write((byte)worn.Count);
				foreach (Upgrade.Equip equip in worn)
					answer.Write(equip.uid);
				answer.Write(account.point);
				answer.Write(account.cash);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM, answer);
		}

		/// <summary>
		/// A piece the account holds, below its most exp, and at least one other piece no card wears;
		/// the materials are used up.
		/// </summary>
		static void OnExpUp(Session session, PacketRead request)
		{
			// The fields in the order GProtocol.OnSend_R_EQUIP_EXPUP writes them.
			int targetUID = request.ReadInt32();
			byte count = request.ReadByte();
			List<int> uids = new List<int>();
			for (int i = 0; i < count; ++i)
				uids.Add(request.ReadInt32());

			List<Upgrade.Equip> equips = Upgrade.EquipsOf(session.account);
			Answer answer = new Answer();
			lock (equips)
			{
				Upgrade.Equip target = equips.Find(x => x.uid == targetUID);
				List<Upgrade.Equip> materials = equips.FindAll(x => uids.Contains(x.uid) && x.playerUID == 0 && x != target);
				byte result = count == 0 ? FAILED
					: target == null || materials.Count != count ? NO_EQUIP
					: target.exp >= PartsOf(target.itemID, 3) ? NO_EQUIP_EXP : OK;
				answer.Write(result);
				if (result != OK)
				{
					Console.WriteLine("equip exp up " + targetUID + " with " + string.Join(",", uids) + " refused " + result);
					session.Send(PROTOCOL_TYPE.A_EQUIP_EXPUP, answer);
					return;
				}

				foreach (Upgrade.Equip material in materials)
				{
					target.exp += PartsOf(material.itemID, 2);
					equips.Remove(material);
				}
				target.exp = Math.Min(target.exp, PartsOf(target.itemID, 3));
				Console.WriteLine("equip exp up " + targetUID + " with " + string.Join(",", uids) + ": exp " + target.exp);

				answer.Write(target.uid);
				answer.Write((byte)materials.Count);
				foreach (Upgrade.Equip material in materials)
					answer.Write(material.uid);
				answer.Write(target.exp);
			}
			session.Send(PROTOCOL_TYPE.A_EQUIP_EXPUP, answer);
		}
	}
}
