/*
 * Holds a list of synergy IDs as a struct whose backing list is created on the first Add, so a
 * default instance counts as empty, and looks up the table entries that include a given player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Synergy
{
    public struct IDs
    {
        List<int> synergyIDs;
        public bool isValid { get { return synergyIDs != null && 0 < synergyIDs.Count; } }
        public int Count { get { return synergyIDs == null ? 0 : synergyIDs.Count; } }
        /// <summary>
        /// Returns 0 on an empty list instead of throwing, but an out-of-range index on a non-empty
        /// list still throws.
        /// </summary>
        public int this[int idx] { get { return !isValid ? 0 : synergyIDs[idx]; } }

        public void Add(int _ID)
        {
			if (synergyIDs == null)
				synergyIDs = new List<int>();
            synergyIDs.Add(_ID);
        }

        public bool Remove(int _ID)
        {
            if (!isValid) return false;
            return synergyIDs.Remove(_ID);
        }

        public List<SynergyData> GetAdjustSynergyList(int playerID)
        {
            if (!isValid) return null;

            List<SynergyData> lst = new List<SynergyData>();
            for (int i = 0; i < Count; i++)
            {
                SynergyData sd = PlayerSynergyTBL.GetData(synergyIDs[i]);
                if (sd == null) continue;
                for (int j = 0; j < sd.lstPlayers.Count; j++)
                {
                    if (sd.lstPlayers[j].playerID == playerID)
                    {
                        lst.Add(sd);
                    }
                }
            }
            // Callers get null, not an empty list, when no IDs exist or none match.
            if (0 >= lst.Count) return null;
            return lst;
        }
    }
}
