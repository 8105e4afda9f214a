/*
 * Shows the season pitcher leaderboard: Apply rebuilds the column headers, then the ranked rows,
 * and sets the page title and description from string IDs. RefreshRecordTitle picks one of two
 * sets of eight sort columns by isNextRecord and supplies a default sort field. RefreshRecordList
 * then uses that field to ask the season manager's ranking for pitcher records, reverses them,
 * numbers them and hands each to ApplyRecord.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Manage;

public class SeasonMainPitcherRecordUI : SeasonPlayerRecordListGroupUI
{
    #region 외부 프로퍼티

    protected SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
    protected Season.PlayerRecRanking seasonRecRanking { get { return seasonMgr.playerRecRanking; } }
    #endregion 

    #region 외부 함수
    public void Apply(TeamRecord teamRecord) {
        // Titles run first so that an unset sortType gets its default before RefreshRecordList
        // queries the ranking with it.
        RefreshRecordTitle();
        RefreshRecordList();
        SetTitle(900307);
        SetDescLabel(911084);
    }


    protected override void RefreshRecordTitle()
    {
        if (isNextRecord)
        {
            SetSortTag(0, UnitEnum.PlayerRecord.P_PStrikeOut, Utility.GetString(900129));
            SetSortTag(1, UnitEnum.PlayerRecord.P_PHit, Utility.GetString(900126));
            SetSortTag(2, UnitEnum.PlayerRecord.P_PHomerun, Utility.GetString(900127));
            SetSortTag(3, UnitEnum.PlayerRecord.P_PRuns, Utility.GetString(900128));
            SetSortTag(4, UnitEnum.PlayerRecord.P_Balls, Utility.GetString(900110));
            SetSortTag(5, UnitEnum.PlayerRecord.P_CG, Utility.GetString(900131));
            SetSortTag(6, UnitEnum.PlayerRecord.P_SHO, Utility.GetString(900132));
            SetSortTag(7, UnitEnum.PlayerRecord.P_QS, Utility.GetString(900139));
            // A sortType still holding the enum's default value counts as unset, so the strikeout
            // column becomes the default and sortLesser is cleared.
            if (sortType == default(UnitEnum.PlayerRecord))
            {
                sortType = UnitEnum.PlayerRecord.P_PStrikeOut;
                sortLesser = false;
            }
        }
        else
        {
            SetSortTag(0, UnitEnum.PlayerRecord.P_ERA, Utility.GetString(900143));
            SetSortTag(1, UnitEnum.PlayerRecord.P_Game, Utility.GetString(900146));
            SetSortTag(2, UnitEnum.PlayerRecord.P_Win, Utility.GetString(900121));
            SetSortTag(3, UnitEnum.PlayerRecord.P_Lose, Utility.GetString(900123));
            SetSortTag(4, UnitEnum.PlayerRecord.P_Save, Utility.GetString(900124));
            SetSortTag(5, UnitEnum.PlayerRecord.P_Hold, Utility.GetString(900147));
            SetSortTag(6, UnitEnum.PlayerRecord.P_Inning, Utility.GetString(900133));
            SetSortTag(7, UnitEnum.PlayerRecord.P_WHIP, Utility.GetString(900137));
            if (sortType == default(UnitEnum.PlayerRecord))
            {
                sortType = UnitEnum.PlayerRecord.P_ERA;
                sortLesser = false;
            }
        }
        SortList(sortType, sortLesser);
    }

    protected override void RefreshRecordList()
    {
        ClearRecords();

        seasonMgr.RefreshPlayerRecRanking(isUsePrevRankRecord);

        //뒤집어서 순위 보여줌.
        List<PitcherRecord> ranking = seasonRecRanking.GetPitcherRecordRanking(sortType, IsRequireInning(sortType), (sortLesser) ? false : true /*랭킹 사용여부*/, isUsePrevRankRecord);
        // The ranking is reversed before display. The third argument above is true unless
        // sortLesser is set, and ERA and WHIP are queried with the inning requirement from
        // IsRequireInning.
        ranking.Reverse();

        int rank = 0;

        foreach (var data in ranking)
        {
            bool isUserTeam = seasonMgr.IsUserTeam(data.teamID);

            // The rank counter advances only for entries whose position is 10 or more, and other
            // entries reuse the current rank. For example, positions 12, 5, 11 get ranks 1, 1, 2,
            // and a first entry below 10 gets rank 0.
            if (10 <= data.position)
                rank++;
            ApplyRecord(rank, data, true, isUserTeam);
        }

        this.RefreshUI();
    }
    
    /// <summary>
    /// True only for ERA and WHIP, so every other stat is ranked without the inning requirement.
    /// </summary>
    bool IsRequireInning(UnitEnum.PlayerRecord type)
    {
        switch (type)
        {
            case UnitEnum.PlayerRecord.P_ERA:
            case UnitEnum.PlayerRecord.P_WHIP:
                return true;
            default:
                return false;
        }         
    }
    #endregion

    #region 내부 함수
    public void OnClickSoundChoice()
    {
    }
    #endregion
}
