/*
 * Builds one log row summarising a versus match. The constructor reads team names, lineup overall
 * values, final scores and team batting and pitching records from the match data manager into
 * fields. The IMatchLogData methods later turn those fields into a file name, a header row and a
 * data row. Header and data rows call the inherited Append in the same order, so each header cell
 * sits above the value it labels.
 */
using System.Text;

public class VersusMatchLogData : MatchLogUtil, IMatchLogData
{
    /// <summary>
    /// Kept so the mode and play type can be read through the string properties whenever a log
    /// string is built.
    /// </summary>
    VersusInfo vsInfo;

    //정보 기록용
    string awayName;
    int awayTeamOvrP;
    int awayTeamOvrB;

    int awayScore;
    BatterRecord awayBatterRec;
    PitcherRecord awayPitcherRec;

    string homeName;
    int homeTeamOvrP;
    int homeTeamOvrB;

    int homeScore;
    BatterRecord homeBatterRec;
    PitcherRecord homePitcherRec;


    /// <summary>
    /// Both setters run here, so every field is filled before any IMatchLogData method can be
    /// called; mMgr itself is not stored.
    /// </summary>
    public VersusMatchLogData(VersusInfo vsInfo, Match.DataManager mMgr)
    {
        this.vsInfo = vsInfo;

        SetGameInfo(mMgr.teamMgr);
        SetGameResult(mMgr.gameResult);
    }

    string vsModeString
    {
        get { return vsInfo.modeType.ToString(); }
    }

    string playTypeString
    {
        get { return vsInfo.playType.ToString(); }
    }


    /// <summary>
    /// Each side's GetLineupTotalOverall(true) result goes into the OvrP field and the false result
    /// into the OvrB field.
    /// </summary>
    void SetGameInfo(Match.TeamManager tMgr)
    {
        Match.TeamInfo ti = tMgr.GetTeam(FieldType.Away);
        awayName = ti.teamName;
        awayTeamOvrP = ti.GetLineupTotalOverall(true);
        awayTeamOvrB = ti.GetLineupTotalOverall(false);

        ti = tMgr.GetTeam(FieldType.Home);
        homeName = ti.teamName;
        homeTeamOvrP = ti.GetLineupTotalOverall(true);
        homeTeamOvrB = ti.GetLineupTotalOverall(false);
    }

    /// <summary>
    /// Each side's TeamRecord is reduced to one team-level batter record and one pitcher record,
    /// kept per side so each stat can be written for away and home.
    /// </summary>
    void SetGameResult(Match.GameResult result)
    {
        awayScore = result.awayScore;
        homeScore = result.homeScore;

        TeamRecord atr = result.awayTeamRecord;
        TeamRecord htr = result.homeTeamRecord;
        awayBatterRec = atr.GetTeamBatterRecord();
        awayPitcherRec = atr.GetTeamPitcherRecord();
        homeBatterRec = htr.GetTeamBatterRecord();
        homePitcherRec = htr.GetTeamPitcherRecord();
    }

    //-------------------------------------------------------
    //IMatchLogData
    //-------------------------------------------------------
    public string GetFileNameString()
    {
        // The name depends only on the mode, so matches of the same mode share one file name.
        return string.Format("VS_{0}", vsModeString);
    }

    public string GetFieldNameString()
    {
        // "E", "Match" and the eight blank cells give ten leading header cells, matching the ten
        // fixed values at the start of the data row: mode, play type, two names, four overall
        // values and two scores.
        var sb = new StringBuilder("E");
        Append(sb, "Match");
        Append(sb, "");
        Append(sb, "");
        Append(sb, "");
        Append(sb, "");
        Append(sb, "");
        Append(sb, "");
        Append(sb, "");
        Append(sb, "");
        // Empty strings stand where the data row passes the away and home records, so each stat
        // heading lines up with the same Append call in both rows.
        Append(sb, UnitEnum.PlayerRecord.B_HIT, "", "");
        Append(sb, UnitEnum.PlayerRecord.B_Hit1, "", "");
        Append(sb, UnitEnum.PlayerRecord.B_Hit2, "", "");
        Append(sb, UnitEnum.PlayerRecord.B_Hit3, "", "");
        Append(sb, UnitEnum.PlayerRecord.B_Homerun, "", "");
        Append(sb, UnitEnum.PlayerRecord.B_Balls, "", "");
        Append(sb, UnitEnum.PlayerRecord.B_BallD, "", "");
        Append(sb, UnitEnum.PlayerRecord.B_StealSuccess, "", "");
        Append(sb, UnitEnum.PlayerRecord.B_AVG, "", "");
        Append(sb, UnitEnum.PlayerRecord.B_OBP, "", "");
        Append(sb, UnitEnum.PlayerRecord.B_SLG, "", "");
        Append(sb, UnitEnum.PlayerRecord.P_PStrikeOut, "", "");
        Append(sb, UnitEnum.PlayerRecord.P_ERA, "", "");
        Append(sb, UnitEnum.PlayerRecord.P_OBA, "", "");
        Append(sb, UnitEnum.PlayerRecord.P_WHIP, "", "");
        Append(sb, UnitEnum.PlayerRecord.P_QS, "", "");

        return sb.ToString();
    }

    public string GetMatchDataString()
    {
        // Overall values alternate away and home, pitcher values first, unlike the field order;
        // reordering or adding a value here needs the same change in GetFieldNameString or later
        // columns shift.
        var sb = new StringBuilder(vsModeString);
        Append(sb, playTypeString);
        Append(sb, awayName);
        Append(sb, homeName);
        Append(sb, awayTeamOvrP.ToString());
        Append(sb, homeTeamOvrP.ToString());
        Append(sb, awayTeamOvrB.ToString());
        Append(sb, homeTeamOvrB.ToString());
        Append(sb, awayScore.ToString());
        Append(sb, homeScore.ToString());
        // B_ stats are read from the batter records and P_ stats from the pitcher records; passing
        // the wrong record type would not match this pattern.
        Append(sb, UnitEnum.PlayerRecord.B_HIT, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.B_Hit1, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.B_Hit2, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.B_Hit3, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.B_Homerun, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.B_Balls, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.B_BallD, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.B_StealSuccess, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.B_AVG, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.B_OBP, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.B_SLG, awayBatterRec, homeBatterRec);
        Append(sb, UnitEnum.PlayerRecord.P_PStrikeOut, awayPitcherRec, homePitcherRec);
        Append(sb, UnitEnum.PlayerRecord.P_ERA, awayPitcherRec, homePitcherRec);
        Append(sb, UnitEnum.PlayerRecord.P_OBA, awayPitcherRec, homePitcherRec);
        Append(sb, UnitEnum.PlayerRecord.P_WHIP, awayPitcherRec, homePitcherRec);
        Append(sb, UnitEnum.PlayerRecord.P_QS, awayPitcherRec, homePitcherRec);

        return sb.ToString();
    }

}
