/*
 * Shows a team's pitcher records as a ranked, sortable list in the versus-history record group.
 * Apply takes the pitcher list from a TeamRecord, sets eight sort headers and an ERA default, then
 * builds rows. Each rebuild clears old rows, sorts the list in place by the inherited sortType,
 * reverses it unless sortLesser is set, and numbers rows from 1.
 */
using System.Collections.Generic;

public class VersusHistoryRecordPitcherInfoUI : VersusHistoryRecordGroupUI {
    /// <summary>
    /// Holds the same List instance as the TeamRecord, so the in-place sorts and reversal below
    /// also reorder that TeamRecord's pitcherRecords.
    /// </summary>
    public List<PitcherRecord> records { get; private set; }

    public void Apply(TeamRecord teamRecord) {
        SetTitle(912101);

        // When this check fails, records and the rows keep what an earlier call left; only the
        // title changes.
        if (teamRecord != null && teamRecord.batterRecords != null) {
            records = teamRecord.pitcherRecords;
            RefreshRecordTitle();
            RefreshRecordList();
        }
    }

    /// <summary>
    /// Binds header slots 0 to 7 to a record field and a localized caption, then resets sorting to
    /// ERA with sortLesser false before asking the base class to sort.
    /// </summary>
    protected override void RefreshRecordTitle() {
        SetSortTag(0, UnitEnum.PlayerRecord.P_ERA, Manage.Utility.GetString(900143));
        SetSortTag(1, UnitEnum.PlayerRecord.P_Game, Manage.Utility.GetString(900146));
        SetSortTag(2, UnitEnum.PlayerRecord.P_Win, Manage.Utility.GetString(900121));

        SetSortTag(3, UnitEnum.PlayerRecord.P_Lose, Manage.Utility.GetString(900123));
        SetSortTag(4, UnitEnum.PlayerRecord.P_Save, Manage.Utility.GetString(900124));
        SetSortTag(5, UnitEnum.PlayerRecord.P_Inning, Manage.Utility.GetString(900133));

        SetSortTag(6, UnitEnum.PlayerRecord.P_PStrikeOut, Manage.Utility.GetString(900129));
        SetSortTag(7, UnitEnum.PlayerRecord.P_WHIP, Manage.Utility.GetString(900137));
        
        sortType = UnitEnum.PlayerRecord.P_ERA;
        sortLesser = false;
        SortList(sortType, sortLesser);
    }

    protected override void RefreshRecordList() {
        ClearRecords();

        if (records == null) {
            return;
        }

        // Sorting runs on every rebuild, so a new sortType takes effect here with no other setup.
        SortRecordList();

        // Example: if the comparer ordered ERA values as 2.1, 3.4, 4.0, sortLesser false shows
        // them as 4.0, 3.4, 2.1.
        if (sortLesser == false) {
            records.Reverse();
        }

        // The pre-increment makes ranks start at 1, so the first record is row 1.
        int count = 0;
        foreach (var record in records) {
            this.ApplyRecord(++count, record, true);
        }
        RefreshUI();
    }

    /// <summary>
    /// A sortType with no case leaves the list in its current order; the switch also covers fields
    /// with no header tag, such as P_Outs and P_Hold.
    /// </summary>
    private void SortRecordList() {
        switch (sortType) {
        case UnitEnum.PlayerRecord.P_Game:
            records.Sort(PitcherRecord.CompareByGame);
            break;
        case UnitEnum.PlayerRecord.P_Outs:
            records.Sort(PitcherRecord.CompareByOuts);
            break;
        case UnitEnum.PlayerRecord.P_Win:
            records.Sort(PitcherRecord.CompareByWin);
            break;
        case UnitEnum.PlayerRecord.P_Lose:
            records.Sort(PitcherRecord.CompareByLose);
            break;
        case UnitEnum.PlayerRecord.P_Save:
            records.Sort(PitcherRecord.CompareBySave);
            break;
        case UnitEnum.PlayerRecord.P_Hold:
            records.Sort(PitcherRecord.CompareByHold);
            break;
        case UnitEnum.PlayerRecord.P_OpponentBat:
            records.Sort(PitcherRecord.CompareByOpponentBat);
            break;
        case UnitEnum.PlayerRecord.P_SacrificeHit:
            records.Sort(PitcherRecord.CompareBySacrificeHit);
            break;
        case UnitEnum.PlayerRecord.P_PHit:
            records.Sort(PitcherRecord.CompareByPHit);
            break;
        case UnitEnum.PlayerRecord.P_PHomerun:
            records.Sort(PitcherRecord.CompareByPHomerun);
            break;
        case UnitEnum.PlayerRecord.P_PRuns:
            records.Sort(PitcherRecord.CompareByPRuns);
            break;
        case UnitEnum.PlayerRecord.P_PStrikeOut:
            records.Sort(PitcherRecord.CompareByPStrikeOut);
            break;
        case UnitEnum.PlayerRecord.P_Balls:
            records.Sort(PitcherRecord.CompareByBalls);
            break;
        case UnitEnum.PlayerRecord.P_BallD:
            records.Sort(PitcherRecord.CompareByBallD);
            break;
        case UnitEnum.PlayerRecord.P_QS:
            records.Sort(PitcherRecord.CompareByQS);
            break;
        case UnitEnum.PlayerRecord.P_CG:
            records.Sort(PitcherRecord.CompareByCG);
            break;
        case UnitEnum.PlayerRecord.P_SHO:
            records.Sort(PitcherRecord.CompareBySHO);
            break;
        case UnitEnum.PlayerRecord.P_Inning:
            records.Sort(PitcherRecord.CompareByInning);
            break;
        case UnitEnum.PlayerRecord.P_BSD:
            records.Sort(PitcherRecord.CompareByBSD);
            break;
        case UnitEnum.PlayerRecord.P_ERA:
            records.Sort(PitcherRecord.CompareByERA);
            break;
        case UnitEnum.PlayerRecord.P_OBA:
            records.Sort(PitcherRecord.CompareByOBA);
            break;
        case UnitEnum.PlayerRecord.P_WHIP:
            records.Sort(PitcherRecord.CompareByWHIP);
            break;
        }
    }

    public void OnClickSoundChoice() {
    }
}
