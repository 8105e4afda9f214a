/*
 * Holds per-difficulty creation data plus a flag and level for whether a new season is open.
 * Entries are kept in a dictionary keyed by each entry's difficult byte, so there is at most one
 * entry per difficulty. The constructor and Clear put the holder into the same empty state: no
 * entries, closed, level 0, remainTime 0.
 */
using System.Collections.Generic;

namespace Season
{
    public class CreateInfo
    {
        public Dictionary<int, CreateBaseInfo> lstCreateInfo { get; private set; }
        public bool isNewSeasonOpen { get; private set; }
        public byte btNewSeasonLevel { get; private set; }
        public int remainTime { get; private set; }

        public CreateInfo()
        {
            lstCreateInfo = new Dictionary<int, CreateBaseInfo>();

            isNewSeasonOpen = false;
            btNewSeasonLevel = 0;
            remainTime = 0;
        }

        public void Clear()
        {
            lstCreateInfo.Clear();
            isNewSeasonOpen = false;
            btNewSeasonLevel = 0;
            remainTime = 0;
        }

        /// <summary>
        /// Removing before Add keeps the last entry given for a difficulty, since Dictionary.Add
        /// throws ArgumentException on a key already present; a null info throws when its difficult
        /// is read.
        /// </summary>
        public void AddCreateInfo(CreateBaseInfo info)
        {
            if (lstCreateInfo.ContainsKey(info.difficult))
                lstCreateInfo.Remove(info.difficult);
            lstCreateInfo.Add(info.difficult, info);
        }
        public void SetNewSeasonOpenState(bool isNewSeasonOpen, byte level)
        {
            this.isNewSeasonOpen = isNewSeasonOpen;
            btNewSeasonLevel = level;
        }
    }

    /// <summary>
    /// Immutable record of one difficulty's settings; every value is fixed once by the constructor.
    /// </summary>
    public class CreateBaseInfo
    {
        public byte difficult { get; private set; }
        public byte isOpenSeason { get; private set; }
        public int openCondition { get; private set; }
        public int victoryCount { get; private set; }

        public CreateBaseInfo(byte difficult, byte isOpenSeason, int openCondition, int victoryCount)
        {
            this.difficult = difficult;
            this.isOpenSeason = isOpenSeason;
            this.openCondition = openCondition;
            this.victoryCount = victoryCount;
        }
    }
}
