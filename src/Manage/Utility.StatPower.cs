/*
 * Turns player bonus stats, signature data, play styles and power figures into UI text, colors and
 * totals. Stat lists and stat arrays become description text built in StringBuilders from
 * ArrayPool.GetSB, with names and separators from UIString. Team power is batter power plus
 * pitcher power, read either from a roster found through rosterMgr by number or from a TeamInfo.
 * Power values are graded by ManagePowerRankingTBL, and each grade maps to a localized label and,
 * in letter pairs, to a color.
 */
using System.Collections.Generic;
using System.Text;
using Match;
using UnityEngine;

namespace Manage
{
    public static partial class Utility
    {
        /// <summary>
        /// Right and left contact both become B_Contact, the batter speed, throw and defense values
        /// become their C_ counterparts, and any value not listed falls through to
        /// AddStatType.None.
        /// </summary>
        public static AddStatType GetAddStatType(PlayerAddStat statType)
        {
            switch (statType)
            {
                case PlayerAddStat.P_Recovery:
                    return AddStatType.P_Recovery;
                case PlayerAddStat.P_Control:
                    return AddStatType.P_Control;
                case PlayerAddStat.P_Movement:
                    return AddStatType.P_Movement;
                case PlayerAddStat.P_Stamina:
                    return AddStatType.P_Stamina;
                case PlayerAddStat.P_Speed:
                    return AddStatType.P_Speed;
                case PlayerAddStat.B_Speed:
                    return AddStatType.C_Speed;
                case PlayerAddStat.B_Throw:
                    return AddStatType.C_Throw;
                case PlayerAddStat.P_Power:
                    return AddStatType.P_Power;
                case PlayerAddStat.B_Defense:
                    return AddStatType.C_Defense;
                case PlayerAddStat.P_Spirits:
                    return AddStatType.P_Spirits;
                case PlayerAddStat.B_RContact:
                case PlayerAddStat.B_LContact:
                    return AddStatType.B_Contact;
                case PlayerAddStat.B_Eye:
                    return AddStatType.B_BattingEye;
                case PlayerAddStat.B_Power:
                    return AddStatType.B_Power;
            }
            return AddStatType.None;
        }

        /// <summary>
        /// Casts the raw int without a range check; a value that matches no case still ends at
        /// AddStatType.None.
        /// </summary>
        public static AddStatType GetAddStatType(int statType) => GetAddStatType((PlayerAddStat)statType);

        /// <summary>
        /// Builds one entry per valid stat, separated so that count entries share a row, and
        /// returns null rather than empty text for a null list. Valid entries are counted first,
        /// because that total decides where separators go.
        /// </summary>
        public static string GetStatDescByRow(List<AddStatData> lstStatData, int count)
        {
            if (lstStatData == null)
                return null;
            StringBuilder descSb = ArrayPool.GetSB();
            var totalCount = 0;
            foreach (AddStatData data in lstStatData) {
                    if (data.isValid) {
                        ++totalCount;
                    }
            }
            var rowCount = 1;
            var index = 0;
            while (index < lstStatData.Count) {
                if (lstStatData[index].isValid) {
                    descSb.Append("[FFFFFF]");
                    string s = StringUtil.Format("{0},{1},{2}", GetAddStatName(lstStatData[index].statType), UIString.instance.GetString("GameUI_SpaceNoReturn"), lstStatData[index].statValue);
                    descSb.Append(s);
                    descSb.Append("\u0008");
                    // Separators are added only when there are more valid entries than fit in one
                    // row, and only while the raw list index is below totalCount minus count. With
                    // 5 valid entries and count 2, only indices 0, 1 and 2 get one: a space after
                    // 0, a newline after 1 (rowCount has reached 2 and resets to 1), a space after
                    // 2, and nothing after 3 or 4. Invalid entries still advance index, because
                    // the test uses the list position and not the number of valid entries.
                    if (count < totalCount && totalCount - count > index) {
                        // When count is 0, rowCount 1 is already at least count, so every
                        // separator is a newline.
                        if (rowCount >= count) {
                            descSb.Append("\n");
                            rowCount = 1;
                        }
                        else {
                            descSb.Append(" ");
                            ++rowCount;
                        }
                    }
                }
                ++index;
            }
            return descSb.ToString();
        }

        /// <summary>
        /// The array is indexed by PlayerAddStat value. Positive entries become "name spacer value"
        /// lines, and null input gives empty text.
        /// </summary>
        public static string GetStatDesc(int[] addStat)
        {
            if (addStat == null)
                return string.Empty;
            StringBuilder pitcherLines = ArrayPool.GetSB();
            StringBuilder batterLines = ArrayPool.GetSB();
            for (var index = 0; index < addStat.Length; ++index) {
                    // Right contact is skipped; left contact stands for both and takes the label
                    // from GetString(929065) instead of its own stat name.
                    if (addStat[index] <= 0 || index == (int)PlayerAddStat.B_RContact)
                        continue;
                    string name = index == (int)PlayerAddStat.B_LContact ? GetString(929065) : GetAddStatName((PlayerAddStat)index);
                    string line = StringUtil.Format("{0} {1} {2}", name, UIString.instance.GetString("GameUI_SpaceNoReturn"), addStat[index]);
                    // Relies on enum order: indices up to P_Power go to the pitcher block, those
                    // up to B_Eye go to the batter block, and any higher index is dropped.
                    if (index <= (int)PlayerAddStat.P_Power)
                        StringBuilderUtil.AppendLine(pitcherLines, line);
                    else if (index <= (int)PlayerAddStat.B_Eye)
                        StringBuilderUtil.AppendLine(batterLines, line);
            }
            // Only when both blocks have lines, the "GameUI_Unsuitability" line is placed after
            // the pitcher block, just before the batter lines.
            if (pitcherLines.Length > 0 && batterLines.Length > 0)
                StringBuilderUtil.AppendLine(pitcherLines, UIString.instance.GetString("GameUI_Unsuitability"));
            pitcherLines.Append(batterLines);

            return pitcherLines.ToString();
        }

        /// <summary>
        /// Looks up the signature path for the player number; a missing entry logs an error and
        /// returns null, otherwise the texture is loaded from that path under
        /// "Assets/Resources/Image/".
        /// </summary>
        public static Texture2D GetPlayerSignatureImage(int playerNo)
        {
            string data = string.Empty;
            if (!PlayerDefineSignatureTBL.TryGetPath(playerNo, out data)) {
                Debug.LogErrorFormat("Player.tbl Is Not Exist PlayerNo = {0}", playerNo);
                return null;
            }
            return AssetLoader.LoadAsset<Texture2D>(StringUtil.Concat("Assets/Resources/Image/", data));
        }

        /// <summary>
        /// Fills four colors in order: sign, edge, shadow and effect. Shadow and effect get alpha
        /// 0.5. The table lookup runs before the rank 0 check, so rank 0 returns false either way
        /// and also logs an error if the table has no row for it.
        /// </summary>
        public static bool GetPlayerSignatureColor(int rank, out Color[] colors)
        {
            SignatureColorData data = null;
            if (!PlayerDefineSignatureColorTBL.TryGetData(rank, out data)) {
                Debug.LogErrorFormat("PlayerNumber-{0} Not Contained in SignatureColor.tbl", rank);
                colors = null;
                return false;
            }
            if (rank == 0) {
                colors = null;
                return false;
            }
            colors = new Color[4];
            colors[0] = ContentsColorTBL.GetColor((int)data.color_Sign);
            colors[1] = ContentsColorTBL.GetColor((int)data.color_Edge);
            colors[2] = ContentsColorTBL.GetColor((int)data.color_Shadow);
            colors[2].a = 0.5f;
            colors[3] = ContentsColorTBL.GetColor((int)data.color_Effect);
            colors[3].a = 0.5f;
            return true;
        }

        /// <summary>
        /// Any style other than the four listed gives Color.clear.
        /// </summary>
        public static Color GetPlayStyleColor(PlayStyle style) {
            switch (style) {
                case PlayStyle.RED:
                    return ContentsColorTBL.GetColor_PlayStyle(ContentsColorData.Color_PlayStyle.RED);
                case PlayStyle.GREEN:
                    return ContentsColorTBL.GetColor_PlayStyle(ContentsColorData.Color_PlayStyle.GREEN);
                case PlayStyle.YELLOW:
                    return ContentsColorTBL.GetColor_PlayStyle(ContentsColorData.Color_PlayStyle.YELLOW);
                case PlayStyle.BLUE:
                    return ContentsColorTBL.GetColor_PlayStyle(ContentsColorData.Color_PlayStyle.BLUE);
            }
            return Color.clear;
        }

        /// <summary>
        /// A null player gives an empty name instead of a lookup.
        /// </summary>
        public static string GetPlayStyleBGName(PlayerBase player, UnitEnum.Size cardSize) => player == null ? string.Empty : GetPlayStyleBGName(player.playStyle, cardSize);

        /// <summary>
        /// The name is the localized prefix, then a color suffix, then a small-card suffix only for
        /// UnitEnum.Size.Small. A style outside the four cases adds no color suffix.
        /// </summary>
        public static string GetPlayStyleBGName(PlayStyle style, UnitEnum.Size cardSize)
        {
            StringBuilder sb = ArrayPool.GetSB();
            sb.Append(UIString.instance.GetString("MenuCommon_SMLL"));
            switch (style)
            {
                case PlayStyle.RED:
                    sb.Append("_RED");
                    break;
                case PlayStyle.GREEN:
                    sb.Append("_GRN");
                    break;
                case PlayStyle.YELLOW:
                    sb.Append("_YLW");
                    break;
                case PlayStyle.BLUE:
                    sb.Append("_BLU");
                    break;
            }
            if (cardSize == UnitEnum.Size.Small)
                sb.Append(UIString.instance.GetString("MenuCommon_Card_S"));
            return sb.ToString();
        }

        /// <summary>
        /// isWithDH only changes which batter lineup is summed; the pitcher sum is the same either
        /// way.
        /// </summary>
        public static int GetTeamPower(int rosterNo, bool isWithDH) => GetBatterPower(rosterNo, isWithDH) + GetPitcherPower(rosterNo);

        public static int GetTeamPower(TeamInfo teamInfo) => teamInfo == null ? 0 : GetBatterPower(teamInfo) + GetPitcherPower(teamInfo);

        public static int GetBatterPower(int rosterNo, bool isWithDH)
        {
            Roster roster = rosterMgr.FindRoster(rosterNo);
            if (roster == null)
                return 0;
            // Without DH the roster is asked for GetLineupBatters(0), with DH for the
            // parameterless overload.
            List<PlayerBase> playerBaseList = !isWithDH ? roster.GetLineupBatters(0) : roster.GetLineupBatters();
            return GetBatterPower(playerBaseList);
        }

        /// <summary>
        /// Sums batting power (GetPower(false)) of non-null players whose batterIndex is 8 or less,
        /// so players with a higher index add nothing.
        /// </summary>
        public static int GetBatterPower(List<PlayerBase> batterLineup)
        {
            var totalPower = 0;
            foreach (PlayerBase playerBase in batterLineup) {
                    if (playerBase != null) {
                        if (playerBase.batterIndex <= 8)
                            totalPower += playerBase.GetPower(false);
                    }
            }
            return totalPower;
        }

        /// <summary>
        /// Same rule as the list overload, applied to the TeamInfo lineup array; a null team gives
        /// 0.
        /// </summary>
        public static int GetBatterPower(TeamInfo teamInfo)
        {
            if (teamInfo == null)
                return 0;
            var totalPower = 0;
            PlayerBase[] lineupBatters = teamInfo.GetLineupBatters();
            var index = 0;
            while (index < lineupBatters.Length) {
                    if (lineupBatters[index] != null) {
                        if (lineupBatters[index].batterIndex <= 8)
                            totalPower += lineupBatters[index].GetPower(false);
                    }
                    ++index;
            }
            return totalPower;
        }

        /// <summary>
        /// A roster number that rosterMgr cannot find gives 0.
        /// </summary>
        public static int GetPitcherPower(int rosterNo)
        {
            Roster roster = rosterMgr.FindRoster(rosterNo);
            return roster == null ? 0 : GetPitcherPower(roster.GetLineupPitchers());
        }

        /// <summary>
        /// Sums pitching power (GetPower(true)) of every non-null pitcher; unlike the batter sums,
        /// there is no index limit.
        /// </summary>
        public static int GetPitcherPower(TeamInfo teamInfo)
        {
            if (teamInfo == null)
                return 0;
            var totalPower = 0;
            PlayerBase[] lineupPitchers = teamInfo.GetLineupPitchers();
            var index = 0;
            while (index < lineupPitchers.Length)
            {
                    if (lineupPitchers[index] != null)
                        totalPower += lineupPitchers[index].GetPower(true);
                ++index;
            }

            return totalPower;
        }

        /// <summary>
        /// List form of the pitcher sum, with the same rule of skipping nulls and having no index
        /// limit.
        /// </summary>
        public static int GetPitcherPower(List<PlayerBase> pitcherLineup)
        {
            var totalPower = 0;
            foreach (PlayerBase playerBase in pitcherLineup)
            {
                if (playerBase != null)
                    totalPower += playerBase.GetPower(true);
            }
            return totalPower;
        }

        /// <summary>
        /// The power is graded by the table for the given ranking type. Any grade not listed falls
        /// back to the D label, the same label D itself uses.
        /// </summary>
        public static string GetString_PowerGrade(PowerRankingType type, int power)
        {
            switch (ManagePowerRankingTBL.GetGrade(type, power))
            {
                case PowerRankingGrade.S_Plus:
                    return UIString.instance.GetString("Common_PowerRank_Sp");
                case PowerRankingGrade.S:
                    return UIString.instance.GetString("Common_PowerRank_S");
                case PowerRankingGrade.A_Plus:
                    return UIString.instance.GetString("Common_PowerRank_Ap");
                case PowerRankingGrade.A:
                    return UIString.instance.GetString("Common_PowerRank_A");
                case PowerRankingGrade.B_Plus:
                    return UIString.instance.GetString("Common_PowerRank_Bp");
                case PowerRankingGrade.B:
                    return UIString.instance.GetString("Common_PowerRank_B");
                case PowerRankingGrade.C_Plus:
                    return UIString.instance.GetString("Common_PowerRank_Cp");
                case PowerRankingGrade.C:
                    return UIString.instance.GetString("Common_PowerRank_C");
                case PowerRankingGrade.D_Plus:
                    return UIString.instance.GetString("Common_PowerRank_Dp");
                case PowerRankingGrade.D:
                    return UIString.instance.GetString("Common_PowerRank_D");
                default:
                    return UIString.instance.GetString("Common_PowerRank_D");
            }
        }

        /// <summary>
        /// Each plus grade shares the color of its letter, so S_Plus and S both give the S color;
        /// unlisted grades get the D color.
        /// </summary>
        public static Color GetColor_PowerGrade(PowerRankingGrade grade)
        {
            switch (grade)
            {
                case PowerRankingGrade.S_Plus:
                case PowerRankingGrade.S:
                    return ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.S);
                case PowerRankingGrade.A_Plus:
                case PowerRankingGrade.A:
                    return ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.A);
                case PowerRankingGrade.B_Plus:
                case PowerRankingGrade.B:
                    return ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.B);
                case PowerRankingGrade.C_Plus:
                case PowerRankingGrade.C:
                    return ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.C);
                case PowerRankingGrade.D_Plus:
                case PowerRankingGrade.D:
                    return ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.D);
                default:
                    return ContentsColorTBL.GetColor_Grade(ContentsColorData.Color_Grade.D);
            }
        }

        /// <summary>
        /// Reads the attacking team's current batter or the defending team's pitcher from the live
        /// GameManager, so both teams must be set when this is called.
        /// </summary>
        public static IRecord GetRecord(bool isBatter)
        {
            GameManager gameMgr = Instance.gameMgr;
            return isBatter ? GetRecord(gameMgr.attackTeam.curBatter) : GetRecord(gameMgr.defenseTeam.pitcher);
        }
    }
}
