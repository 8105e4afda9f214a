/*
 * Shows a team's batter records as a ranked list that can be sorted, built on
 * VersusHistoryRecordGroupUI. Apply takes the team's batter list. RefreshRecordTitle then labels
 * the eight sort tags and picks batting average, descending. That choice passes through the base
 * SortList into RefreshRecordList. RefreshRecordList clears the pooled rows, sorts the shared list
 * in place by sortType, reverses it for ascending order and adds one row per record, ranked from
 * 1. A tag click in the base class changes sortType or sortLesser and rebuilds the rows the same
 * way.
 */
using System.Collections.Generic;
using UnityEngine;

public class VersusHistoryRecordBatterInfoUI : VersusHistoryRecordGroupUI
{
    /// <summary>
    /// List of acquired batter records
    /// </summary>
    public List<BatterRecord> records { get; private set; }

    public void Apply(TeamRecord teamRecord)
    {
        SetTitle(912102);

        // If teamRecord or its batterRecords is null, records keeps its previous value, and the
        // final RefreshRecordTitle call still rebuilds from it, or only clears the rows if it is
        // null.
        if (teamRecord != null)
        {
            if (teamRecord.batterRecords != null)
            {
                records = teamRecord.batterRecords;

                // Each of these paths starts with ClearRecords, so building the rows more than
                // once here replaces them instead of adding duplicates.
                RefreshRecordTitle();
                RefreshRecordList();									
			}
        }

        // This runs on every Apply, so a sort the user chose earlier goes back to batting average,
        // descending.
        RefreshRecordTitle();
    }

    protected override void RefreshRecordTitle()
    {
        // Tag indexes 0 to 7 fill the eight slots of the base uiSortTag array, and ApplyRecord
        // later copies each tag's record type into the same column of every row.
        SetSortTag(0, UnitEnum.PlayerRecord.B_AVG, Manage.Utility.GetString(900115));
        SetSortTag(1, UnitEnum.PlayerRecord.B_HIT, Manage.Utility.GetString(900114));
        SetSortTag(2, UnitEnum.PlayerRecord.B_Homerun, Manage.Utility.GetString(900106));
        SetSortTag(3, UnitEnum.PlayerRecord.B_RBI, Manage.Utility.GetString(900107));
        SetSortTag(4, UnitEnum.PlayerRecord.B_Runs, Manage.Utility.GetString(900108));
        SetSortTag(5, UnitEnum.PlayerRecord.B_StealSuccess, Manage.Utility.GetString(900112));
        SetSortTag(6, UnitEnum.PlayerRecord.B_SLG, Manage.Utility.GetString(900117));
        SetSortTag(7, UnitEnum.PlayerRecord.B_OBP, Manage.Utility.GetString(900116));

        // Default sort: batting average, descending
        sortType = UnitEnum.PlayerRecord.B_AVG;
        sortLesser = false;

        // sortType was just set to B_AVG, so this always runs: SortList marks the B_AVG tag as
        // active and rebuilds the list.
        if (sortType != UnitEnum.PlayerRecord.None)
            SortList(sortType, sortLesser);
    }

    protected override void RefreshRecordList()
    {
        ClearRecords();

        // The pooled rows are already cleared, so a null list leaves the grid empty.
        if (records == null)
        {
            return;
        }

        // Sort by the selected record type
        SortRecordList();

        // Reverse for ascending order
        if (sortLesser)
            records.Reverse();
        // The pre-increment makes ranks start at 1: three records get indexes 1, 2 and 3 in
        // whatever order the sort and the optional Reverse left them.
        int rank = 0;

        // Assign all at once
        foreach (BatterRecord record in records)
        {
            ApplyRecord(++rank, record);
        }

        // This runs only after every row is added, so the grid lays them out once and the scroll
        // view resets its position.
        RefreshUI();
    }

    private void SortRecordList()
    {
        // The switch covers more record types than the eight tags. A sortType with no case leaves
        // the list in its current order, and the Reverse that follows then flips that order on
        // each call. List.Sort is not stable, so rows with equal values may change places between
        // refreshes.
        switch (sortType)
        {
            case UnitEnum.PlayerRecord.B_Game:
                records.Sort(BatterRecord.CompareByGame);
                break;

            case UnitEnum.PlayerRecord.B_Bat:
                records.Sort(BatterRecord.CompareByBat);
                break;

            case UnitEnum.PlayerRecord.B_Hit1:
                records.Sort(BatterRecord.CompareByHit1);
                break;

            case UnitEnum.PlayerRecord.B_Hit2:
                records.Sort(BatterRecord.CompareByHit2);
                break;

            case UnitEnum.PlayerRecord.B_Hit3:
                records.Sort(BatterRecord.CompareByHit3);
                break;

            case UnitEnum.PlayerRecord.B_Homerun:
                records.Sort(BatterRecord.CompareByHomerun);
                break;

            case UnitEnum.PlayerRecord.B_RBI:
                records.Sort(BatterRecord.CompareByRBI);
                break;

            case UnitEnum.PlayerRecord.B_Runs:
                records.Sort(BatterRecord.CompareByRuns);
                break;

            case UnitEnum.PlayerRecord.B_StrikeOut:
                records.Sort(BatterRecord.CompareByStrikeOut);
                break;

            case UnitEnum.PlayerRecord.B_Balls:
                records.Sort(BatterRecord.CompareByBalls);
                break;

            case UnitEnum.PlayerRecord.B_BallD:
                records.Sort(BatterRecord.CompareByBallD);
                break;

            case UnitEnum.PlayerRecord.B_StealTry:
                records.Sort(BatterRecord.CompareByStealTry);
                break;

            case UnitEnum.PlayerRecord.B_StealSuccess:
                records.Sort(BatterRecord.CompareByStealSuccess);
                break;

            case UnitEnum.PlayerRecord.B_SacrificeHit:
                records.Sort(BatterRecord.CompareBySacrificeHit);
                break;

            case UnitEnum.PlayerRecord.B_AB:
                records.Sort(BatterRecord.CompareByAB);
                break;

            case UnitEnum.PlayerRecord.B_HIT:
                records.Sort(BatterRecord.CompareByHIT);
                break;

            case UnitEnum.PlayerRecord.B_AVG:
                records.Sort(BatterRecord.CompareByAVG);
                break;

            case UnitEnum.PlayerRecord.B_OBP:
                records.Sort(BatterRecord.CompareByOBP);
                break;

            case UnitEnum.PlayerRecord.B_SLG:
                records.Sort(BatterRecord.CompareBySLG);
                break;

            case UnitEnum.PlayerRecord.B_OPS:
                records.Sort(BatterRecord.CompareByOPS);
                break;
        }
    }

    public void OnClickSoundChoice()
    {
    }
}
