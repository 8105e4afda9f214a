using System.Collections.Generic;
using UnityEngine;

namespace TeamAbility
{
    /// <summary>
    /// Shared helpers of the team abilities: which players an ability reaches, its bonuses (text,
    /// sum, applying them), and keeping a roster's deck abilities to what the roster still earns.
    /// </summary>
    public static class Utility
    {
        // Batting order slots (from 0) of the top, middle and bottom of the order: three each.
        const int ORDER_GROUP_SIZE = 3;

        // Where the two deck abilities sit in a roster's ability ids.
        const int DECK_TEAM_INDEX = (int)TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Team - 1;
        const int DECK_ENCHANT_INDEX = (int)TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Enchant - 1;

        #region Stat
        /// <summary>
        /// "Name +value"; empty for a missing or invalid bonus.
        /// </summary>
        public static string GetAddStat(AddStatData addStat)
        {
            if (addStat == null || !addStat.isValid)
                return string.Empty;

            return StringUtil.Format("{0} +{1}", Manage.Utility.GetAddStatName(addStat.statType), addStat.statValue);
        }

        /// <summary>
        /// The valid bonuses of both lists, one entry a stat type with the amounts added, in the
        /// order the types first appear. Either list may be null.
        /// </summary>
        public static List<AddStatData> GetResultAddStat(List<AddStatData> lstTeam, List<AddStatData> lstEnchant)
        {
            List<AddStatData> result = new List<AddStatData>();
            AddResultStat(result, lstTeam);
            AddResultStat(result, lstEnchant);
            return result;
        }

        static void AddResultStat(List<AddStatData> result, List<AddStatData> lstStat)
        {
            if (lstStat == null)
                return;

            foreach (AddStatData stat in lstStat)
            {
                if (stat == null || !stat.isValid)
                    continue;

                AddStatData same = result.Find(item => item.statType == stat.statType);
                if (same != null)
                    same.statValue += stat.statValue;
                else
                    result.Add(new AddStatData(stat.statType, stat.statValue));
            }
        }

        /// <summary>
        /// Adds every bonus of the ability to the status.
        /// </summary>
        public static void AppendTeamAbility(TeamAbilityData data, StatUnit status)
        {
            if (data == null || data.addStat == null || status == null)
                return;

            foreach (AddStatData stat in data.addStat)
            {
                if (stat != null && stat.isValid)
                    stat.Apply(status);
            }
        }
        #endregion

        #region Enable
        /// <summary>
        /// Whether the ability reaches the player by its place in the match: the part of the
        /// batting order, the pitching role, all batters, all pitchers or everyone.
        /// </summary>
        public static bool IsEnabledTeamAbility(TeamAbilityData data, Match.Player player)
        {
            if (data == null || player == null)
                return false;

            switch (data.position)
            {
                case TeamAbilityPosition.Top_B:     return IsBatterOrder(player, 0);
                case TeamAbilityPosition.Middle_B:  return IsBatterOrder(player, 1);
                case TeamAbilityPosition.Bottom_B:  return IsBatterOrder(player, 2);
                case TeamAbilityPosition.SP:        return player.pitcherPos == PlayerPosition.SP;
                case TeamAbilityPosition.RP:        return player.pitcherPos == PlayerPosition.RP;
                case TeamAbilityPosition.SUCP:      return player.pitcherPos == PlayerPosition.CP;
                case TeamAbilityPosition.All_B:     return IsBatter(player);
                case TeamAbilityPosition.All_P:     return player.isLineupPitcher;
                case TeamAbilityPosition.All:       return true;
            }
            return false;
        }

        static bool IsBatter(Match.Player player)
        {
            return 0 <= player.batterIdx && player.batterIdx < Match.Team.BATTER_COUNT;
        }

        static bool IsBatterOrder(Match.Player player, int group)
        {
            return IsBatter(player) && player.batterIdx / ORDER_GROUP_SIZE == group;
        }

        /// <summary>
        /// Whether the card counts toward the enchant deck: of the deck's team (when it names
        /// one), at or above its enchant step and its rank.
        /// </summary>
        public static bool IsEnabledTeamAbilityEnchant(TeamAbilityData data, PlayerBase player)
        {
            if (data == null || player == null)
                return false;

            if (0 < data.deckTeamNo && player.teamNo != data.deckTeamNo)
                return false;

            return data.deckEnchant <= player.playerEnchant && data.deckRank <= player.rank;
        }
        #endregion

        #region Deck
        /// <summary>
        /// Takes off the roster's deck abilities that its players no longer earn (too few cards of
        /// the deck's team, or too few meeting the enchant deck). lstRemoved gets those taken off;
        /// true when any was.
        /// </summary>
        public static bool SyncTeamAbilityDeck(Roster roster, out List<TeamAbilityData> lstRemoved)
        {
            lstRemoved = new List<TeamAbilityData>();
            if (roster == null || roster.teamAbilityIDs == null)
                return false;

            List<PlayerBase> players = Singleton<CardManager>.Inst.GetRosterPlayers(roster.rosterNo);

            SyncDeck(roster, TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Team, DECK_TEAM_INDEX, players, lstRemoved);
            SyncDeck(roster, TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Enchant, DECK_ENCHANT_INDEX, players, lstRemoved);

            return 0 < lstRemoved.Count;
        }

        static void SyncDeck(Roster roster, TEAM_ABILITY_EFFECT_CATEGORY category, int index,
            List<PlayerBase> players, List<TeamAbilityData> lstRemoved)
        {
            if (roster.teamAbilityIDs.Length <= index || roster.teamAbilityIDs[index] == 0)
                return;

            TeamAbilityData data = TeamAbilityTBL.GetData(roster.teamAbilityIDs[index]);
            if (data == null)
                return;

            int count = 0;
            foreach (PlayerBase player in players)
            {
                bool isCount = category == TEAM_ABILITY_EFFECT_CATEGORY.Pentagon_Enchant
                    ? IsEnabledTeamAbilityEnchant(data, player)
                    : player != null && player.teamNo == data.deckTeamNo;
                if (isCount)
                    ++count;
            }

            if (data.deckPlayerCount <= count)
                return;

            roster.ApplyTeamAbility(category, 0);
            lstRemoved.Add(data);
        }
        #endregion
    }
}
