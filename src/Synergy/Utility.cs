using System.Collections.Generic;

namespace Synergy
{
	/// <summary>
	/// Checks the synergy table against the players of a roster.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// Marks each listed member that stands in the roster. False when there is nobody to list.
		/// </summary>
		public static bool ApplyPlayerInfoByRoster(List<PlayerInfo> lstPlayers, int rosterNo)
		{
			if (lstPlayers == null || lstPlayers.Count == 0)
				return false;

			List<PlayerBase> rosterPlayers = Singleton<CardManager>.Inst.GetRosterPlayers(rosterNo);
			foreach (PlayerInfo info in lstPlayers)
			{
				info.isLineup = rosterPlayers.Exists(p => p.playerID == info.playerID);
			}
			return true;
		}

		/// <summary>
		/// Every synergy of the table with its members marked for the roster: playerCount is how
		/// many members the roster holds within the enchant bounds, and the synergy is usable when
		/// it holds all of them. The list is a new one, so sorting it leaves the table's order alone.
		/// </summary>
		public static List<SynergyData> GetApplySynergyList(int rosterNo)
		{
			List<PlayerBase> rosterPlayers = Singleton<CardManager>.Inst.GetRosterPlayers(rosterNo);
			List<SynergyData> result = new List<SynergyData>();

			foreach (SynergyData data in PlayerSynergyTBL.GetDataList())
			{
				int count = 0;
				foreach (PlayerInfo info in data.lstPlayers)
				{
					info.isLineup = rosterPlayers.Exists(p => p.playerID == info.playerID && data.IsSatisfy(p));
					if (info.isLineup)
						count++;
				}

				data.playerCount = count;
				data.usableSynergy = 0 < data.lstCount && count == data.lstCount;
				result.Add(data);
			}
			return result;
		}
	}
}
