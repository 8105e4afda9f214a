using System.Collections.Generic;
using UnityEngine;

namespace Versus
{
    /// <summary>
    /// Shared helpers of the versus mode: the packet bytes of mode, play and rank types, the
    /// match tickets, the class rewards and the roster each mode plays with.
    /// </summary>
    public static class Utility
    {
        // The versus type byte: how the match is played.
        const byte VERSUS_TYPE_ACTION = 0;
        const byte VERSUS_TYPE_SIMULATION = 1;

        // The match kind byte: 0 is a ranked match, anything else a friendly one.
        const byte MATCH_KIND_RANKED = 0;

        const string PLAY_ROSTER_KEY = "Versus.PlayRoster.{0}";

        public static int userTeamID { get { return Singleton<UserBase>.Inst.TeamID; } }

        #region Mode / Play
        /// <summary>
        /// The mode of a versus type byte: 1 is simulation, anything else action.
        /// </summary>
        public static eModeType GetModeType(byte versusType)
        {
            return versusType == VERSUS_TYPE_SIMULATION ? eModeType.Simulation : eModeType.Action;
        }

        /// <summary>
        /// A friendly match is Friendly however it is played; a ranked one goes by its versus type.
        /// </summary>
        public static eModeType GetModeType(byte versusType, byte matchKind)
        {
            if (matchKind != MATCH_KIND_RANKED)
                return eModeType.Friendly;

            return GetModeType(versusType);
        }

        /// <summary>
        /// A simulation match is simulated; any other is played.
        /// </summary>
        public static Match.PlayType GetPlayType(byte versusType)
        {
            return versusType == VERSUS_TYPE_SIMULATION ? Match.PlayType.Simul : Match.PlayType.Play;
        }

        public static byte GetVersusType(Match.PlayType playType)
        {
            return playType == Match.PlayType.Simul ? VERSUS_TYPE_SIMULATION : VERSUS_TYPE_ACTION;
        }

        public static Match.PlayType GetDefaultPlayType(eModeType modeType)
        {
            return modeType == eModeType.Simulation ? Match.PlayType.Simul : Match.PlayType.Play;
        }

        /// <summary>
        /// A versus match runs over the network: played by the user, by the AI, or only watched.
        /// </summary>
        public static Match.PlayModuleType GetModuleType(Match.PlayType playType)
        {
            switch (playType)
            {
                case Match.PlayType.Relay:
                case Match.PlayType.Simul: return Match.PlayModuleType.NetworkAI;
                case Match.PlayType.View: return Match.PlayModuleType.NetworkView;
            }
            return Match.PlayModuleType.Network;
        }
        #endregion

        #region Rank
        /// <summary>
        /// The ranking of a rank page (tab).
        /// </summary>
        public static eRankType ConvertToRankType(eRankKind rankKind)
        {
            switch (rankKind)
            {
                case eRankKind.UserClass: return eRankType.ClassPoint;
                case eRankKind.MaxSuccessive: return eRankType.MaxSuccessive;
                case eRankKind.HomeRun: return eRankType.HomeRun;
                case eRankKind.StrikeOut: return eRankType.StrikeOut;
            }
            return eRankType.RankPoint;
        }

        /// <summary>
        /// The rank page (tab) that shows a ranking.
        /// </summary>
        public static eRankKind ConvertToRankPage(eRankType rankType)
        {
            switch (rankType)
            {
                case eRankType.ClassPoint: return eRankKind.UserClass;
                case eRankType.MaxSuccessive: return eRankKind.MaxSuccessive;
                case eRankType.HomeRun: return eRankKind.HomeRun;
                case eRankType.StrikeOut: return eRankKind.StrikeOut;
            }
            return eRankKind.UserRank;
        }

        /// <summary>
        /// The ranking byte the server knows (eRankRecordType): both point rankings are the user
        /// ranking, the others their record.
        /// </summary>
        public static byte ConvertToRankTypeByByte(eRankType rankType)
        {
            switch (rankType)
            {
                case eRankType.MaxSuccessive: return (byte)eRankRecordType.Successive;
                case eRankType.HomeRun: return (byte)eRankRecordType.HomeRun;
                case eRankType.StrikeOut: return (byte)eRankRecordType.StrikeOut;
            }
            return (byte)eRankRecordType.UserRank;
        }

        /// <summary>
        /// The ranking of a server ranking byte; the user ranking reads as rank points.
        /// </summary>
        public static eRankType ConvertToByteByRankType(byte rankType)
        {
            switch ((eRankRecordType)rankType)
            {
                case eRankRecordType.Successive: return eRankType.MaxSuccessive;
                case eRankRecordType.HomeRun: return eRankType.HomeRun;
                case eRankRecordType.StrikeOut: return eRankType.StrikeOut;
            }
            return eRankType.RankPoint;
        }

        /// <summary>
        /// The class reward a point total reaches: of the bands that start at or below it, the one
        /// that starts highest. Null below every band.
        /// </summary>
        public static VersusNewResultRewardData GetDataByRankClass(eModeType modeType, eRankKind rankKind, int point)
        {
            List<VersusNewResultRewardData> lstData = VersusNewWeeklyResultRewardTBL.GetDataList(modeType, rankKind);
            if (lstData == null)
                return null;

            VersusNewResultRewardData result = null;
            foreach (VersusNewResultRewardData data in lstData)
            {
                if (data.rankMin <= point && (result == null || result.rankMin < data.rankMin))
                    result = data;
            }
            return result;
        }
        #endregion

        #region Ticket
        public static int maxTicketCount
        {
            get
            {
                VersusDefineData data = VersusDefineTBL.GetData();
                return data != null ? data.maxVersusTicketCount : 0;
            }
        }

        /// <summary>
        /// Seconds until the next ticket: the table gives minutes.
        /// </summary>
        public static int ticketRefilleTime
        {
            get
            {
                VersusDefineData data = VersusDefineTBL.GetData();
                return data != null ? data.ticketRefillTime * 60 : 0;
            }
        }

        public static bool IsFullTicket(int ticketCount)
        {
            return maxTicketCount <= ticketCount;
        }
        #endregion

        #region Roster
        /// <summary>
        /// The roster the mode last played with; the default roster when none is saved or it is
        /// no longer valid.
        /// </summary>
        public static int LoadPlayRoster(eModeType modeType)
        {
            return Roster.Utility.GetRosterRegister(string.Format(PLAY_ROSTER_KEY, modeType));
        }

        public static void SavePlayRoster(eModeType modeType, int rosterNo)
        {
            PlayerPrefs.SetInt(string.Format(PLAY_ROSTER_KEY, modeType), rosterNo);
        }
        #endregion
    }
}
