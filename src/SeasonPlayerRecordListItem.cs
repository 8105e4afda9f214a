/*
 * Fills one row of a season player-record list from a pitcher or batter record, covering the row
 * number or title, the player card details, the stat columns and the row colours. Both Apply
 * overloads cast the record to the type chosen by isPitcher and do nothing for that record if the
 * cast fails. The first overload numbers rows by batting order and gives pitchers a result title.
 * The second numbers rows by the caller's index and adds the player's team. SetPlayerInfo, SetBG
 * and the column setters are the shared helpers.
 */
using UnityEngine;
using UnitEnum;
using Unit;

/// <summary>
/// 플레이어 기록 화면 선수 리스트 1개 , Slot
/// </summary>
public class SeasonPlayerRecordListItem : UIBase
{
    [SerializeField]
    private UILabel label_Idx;
    [SerializeField]
    private UISprite sprite_RecordBG;
    [SerializeField]
    private UISprite sprite_Rank;
    [SerializeField]
    private PlayerBaseUI uiPlayer;
    [SerializeField]
    private PlayerRecordUI uiRecord;
    [SerializeField]
    private UILabel[] label_Record = new UILabel[8];

    /// <summary>
    /// 투수 or 타자 기록 적용
    /// </summary>
    public void Apply(IRecord record,  bool isPitcher, int slotNo, bool isUserTeamMark = false)
    {
        PitcherRecord pRecord = null;
        BatterRecord bRecord = null;

        if (isPitcher)
        {
            pRecord = record as PitcherRecord;
            if (null != pRecord)
            {
                // Renames the GameObject so each row can be told apart in the hierarchy.
                name = string.Format("PitcherNotRecord-{0}th", pRecord.order.ToString());
                // Passes order as the displayed number and 1 as the order, so SetPlayerInfo would
                // show the number. SetPitcherTitle then overwrites the same label.
                SetPlayerInfo(pRecord.playerUID, pRecord.order, 1, pRecord.position, pRecord.enchant, pRecord.rank);
                SetPitcherData();
                SetPitcherTitle(pRecord);
                SetBG(slotNo, isUserTeamMark);
                if (null != uiRecord)
                {
                    uiRecord.Apply(pRecord);
                }
            }
        }
        else
        {
            bRecord = record as BatterRecord;
            if (null != bRecord)
            {
                name = string.Format("BatterNotRecord-{0}th_{1}", bRecord.lineup.ToString(), bRecord.order.ToString());
                // Shows lineup + 1 only on the first order of a lineup. For example, lineup 0 with
                // order 1 shows "1", while lineup 0 with order 2 shows "-".
                SetPlayerInfo(bRecord.playerUID, bRecord.lineup + 1, bRecord.order, bRecord.position, bRecord.enchant, bRecord.rank);
                SetBatterData();
                SetBG(slotNo, isUserTeamMark);
                if (null != uiRecord)
                {
                    uiRecord.Apply(bRecord);
                }
            }
        }
    }

    /// <summary>
    /// 투수 or 타자 , 구단주 선수 없는 화면에서 사용 
    /// </summary>
    public void Apply(int index, IRecord record, bool isPitcher, bool isMyTeamMark = false)
    {
        PitcherRecord pRecord = null;
        BatterRecord bRecord = null;

        if (isPitcher)
        {
            pRecord = record as PitcherRecord;
            if (null != pRecord && null != uiRecord)
            {
                name = string.Format("PitcherRecord-{0}", index.ToString());
                // Passing 1 as order makes label_Idx always show index.
                SetPlayerInfo(pRecord.playerUID, index, 1, pRecord.position, pRecord.enchant, pRecord.rank);
                SetTeamInfo(pRecord.teamID);
                if (null != uiRecord)
                {
                    uiRecord.Apply(pRecord);
                }
            }
        }
        else
        {
            bRecord = record as BatterRecord;
            if (bRecord != null)
            {
                name = string.Format("BatterRecord-{0}th_{1}", bRecord.lineup.ToString(), bRecord.order.ToString());
                SetPlayerInfo(bRecord.playerUID, index, 1, bRecord.position, bRecord.enchant, bRecord.rank);
                SetTeamInfo(bRecord.teamID);
                if (null != uiRecord)
                {
                    uiRecord.Apply(bRecord);
                }
            }
        }
        // Runs even when the cast fails, so the row colours and rank tint still follow index.
        SetBG(index, isMyTeamMark);
    }

    public void SetRecordType(int index, PlayerRecord recType)
    {
        uiRecord.SetType(index, recType);
    }

    private void SetPlayerInfo(int pID, int no, int order, int position, byte enchant, byte rank)
    {
        PlayerBase player = null;

        // The row number appears only when order is 1 or less, and any other order shows "-".
        UIUtil.SetLabel(label_Idx, 1 >= order ? no.ToString() : "-");

        // Builds a card from the id, enchant and rank. If it returns null, or uiPlayer is unset,
        // only the number label is written.
        player = PlayerFactory.BuildNewCard(pID, enchant, rank);

        if (null != player && null != uiPlayer)
        {
            uiPlayer.SetPlayerName(player, NameType.Name_Only);
            uiPlayer.SetPlayerYear(player, Size.Large, true, NameType.Name_Only);
            uiPlayer.SetPlayerPosition((PlayerPosition)position, true);
            uiPlayer.SetPlayerEnchant(player, Size.Large);
            uiPlayer.SetPlayerRank(player, Size.Large);
        }
    }

    private void SetTeamInfo(int tID)
    {
        if(null != uiPlayer)
        {
            uiPlayer.SetTeamNameFromTeamID(tID, UnitEnum.Language.English, UnitEnum.Length.Short);
            uiPlayer.SetTeamSymbolFromTeamID(tID, TeamSymbol.Symbol_32);
        }
    }
    private void SetPitcherTitle(PitcherRecord record)
    {
        // Picks one string id by priority: any win wins out, then a loss, a hold and a save, and
        // otherwise the default id stays. For example, 0 wins, 0 losses and 2 holds gives 900194.
        int stingID = 900191;

        if (0 >= record.GetRecord(PitcherRecord.Type.Win))
        {
            if (0 < record.GetRecord(PitcherRecord.Type.Lose))
                stingID = 900193;
            else if (0 < record.GetRecord(PitcherRecord.Type.Hold))
                stingID = 900194;
            else if (0 < record.GetRecord(PitcherRecord.Type.Save))
                stingID = 900195;
        }
        else
            stingID = 900192;

        // Replaces the row number written by SetPlayerInfo with the chosen title.
        UIUtil.SetLabel(label_Idx, stingID);
    }

    private void SetPitcherData()
    {
        // Assigns a pitching stat to each column slot 0 to 9. Apply calls this before
        // uiRecord.Apply.
        uiRecord.SetType(0, PlayerRecord.P_ERA);
        uiRecord.SetType(1, PlayerRecord.P_Inning);
        uiRecord.SetType(2, PlayerRecord.P_PRuns);
        uiRecord.SetType(3, PlayerRecord.P_PHit);
        uiRecord.SetType(4, PlayerRecord.P_PHomerun);
        uiRecord.SetType(5, PlayerRecord.P_PStrikeOut);
        uiRecord.SetType(6, PlayerRecord.P_Balls);
        uiRecord.SetType(7, PlayerRecord.P_BallD);
        uiRecord.SetType(8, PlayerRecord.P_OBA);
        uiRecord.SetType(9, PlayerRecord.P_WHIP);
    }

    private void SetBatterData()
    {
        // Assigns a batting stat to each column slot 0 to 9 in the same way as the pitcher layout.
        uiRecord.SetType(0, PlayerRecord.B_AVG);
        uiRecord.SetType(1, PlayerRecord.B_AB);
        uiRecord.SetType(2, PlayerRecord.B_HIT);
        uiRecord.SetType(3, PlayerRecord.B_Homerun);
        uiRecord.SetType(4, PlayerRecord.B_RBI);
        uiRecord.SetType(5, PlayerRecord.B_Runs);
        uiRecord.SetType(6, PlayerRecord.B_Balls);
        uiRecord.SetType(7, PlayerRecord.B_StealSuccess);
        uiRecord.SetType(8, PlayerRecord.B_SLG);
        uiRecord.SetType(9, PlayerRecord.B_OBP);
    }

    private void SetBG(int slotNo, bool isUserTeamMark)
    {
        // Only the background and stat label colours depend on the user-team mark. The rank tint
        // comes from slotNo in both branches.
        if (isUserTeamMark)
        {
            UIUtil.SetColor(sprite_RecordBG, CustomColor.Color_20);

            for (int i = 0; i < 8; i++)
            {
                UIUtil.SetColor((UIWidget)label_Record[i], CustomColor.Color_07);
            }

            UIUtil.SetColor(sprite_Rank, GetColorByRankBG(slotNo));
        }
        else
        {
            UIUtil.SetColor(sprite_RecordBG, CustomColor.Color_09);

            int index = 0;
            for (int i = 0; i < 8; i++)
            {
                UIUtil.SetColor(label_Record[index], CustomColor.Color_04);
                index++;
            }

            UIUtil.SetColor(sprite_Rank, GetColorByRankBG(slotNo));
        }
    }

    private UIColor GetColorByRankBG(int rank)
    {
        // Slots 1, 2 and 3 each get their own colour. Every other value, including 0 or a negative
        // number, falls back to Color_08, so slot 4 gets Color_08.
        switch (rank)
        {
            case 1:
                return new UIColor(170, 141, 83);
            case 2:
                return CustomColor.Color_04;
            case 3:
                return new UIColor(132, 68, 53);
        }

        return CustomColor.Color_08;
    }

}
