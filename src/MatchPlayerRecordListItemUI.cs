/*
 * Fills one box-score row for a match from one player record, using either a pitcher or a batter
 * layout chosen by isPitcher. For the chosen type, the record is cast and the GameObject is
 * renamed with a sortable key. The player ids go to the base SetPlayerInfo, and the ten stat
 * columns of uiRecord are assigned their types. The record is then handed to uiRecord, and the
 * background is set last from slotNo and isUserTeamMark.
 */
using UnityEngine;
using UnitEnum;

public class MatchPlayerRecordListItemUI : PlayerRecordListItemUI
{
    public void Apply( IRecord record, bool isPitcher, int slotNo, bool isUserTeamMark = false )
    {
        if( isPitcher )
        {
            // If the record is not a PitcherRecord the cast yields null, and the name, columns and
            // title steps are skipped.
            PitcherRecord pitcher = record as PitcherRecord;

            if( null != pitcher )
            {
                SetPlayerInfo( pitcher );
                SetPitcherData();
                SetPitcherTitle( pitcher );
            }

            if( null != uiRecord )
            {
                // uiRecord still receives the record when the cast failed, in which case it is
                // given null; the batter branch below behaves the same way.
                uiRecord.Apply( pitcher );
            }
        }
        else
        {
            BatterRecord batter = record as BatterRecord;

            if( null != batter )
            {
                SetPlayerInfo( batter );
                SetBatterData();
            }

            if( null != uiRecord )
            {
                uiRecord.Apply( batter );
            }
        }
        SetBG( slotNo, isUserTeamMark );
    }

    /// <summary>
    /// The four checks run in the order Win, Lose, Hold, Save, and each positive one overwrites
    /// msgId, so the last positive category wins. For example, 1 win and 1 save gives 910974, and
    /// no positive category leaves 910970.
    /// </summary>
    void SetPitcherTitle( PitcherRecord record )
    {
        int msgId = 910970;

        switch( record.GetRecord( PitcherRecord.Type.Win ) > 0 )
        {
        case true:
            msgId = 910971;
            break;
        }

        switch( record.GetRecord( PitcherRecord.Type.Lose ) > 0 )
        {
        case true:
            msgId = 910972;
            break;
        }

        switch( record.GetRecord( PitcherRecord.Type.Hold ) > 0 )
        {
        case true:
            msgId = 910973;
            break;
        }

        switch( record.GetRecord( PitcherRecord.Type.Save ) > 0 )
        {
        case true:
            msgId = 910974;
            break;
        }

        UIUtil.SetLabel( label_Idx, msgId );
    }

    void SetPitcherData()
    {
        // Slots 0 to 9 fix the column order; the batter layout below reuses the same ten slots
        // with its own stat types.
        uiRecord.SetType( 0, PlayerRecord.P_ERA );
        uiRecord.SetType( 1, PlayerRecord.P_Inning );
        uiRecord.SetType( 2, PlayerRecord.P_PRuns );
        uiRecord.SetType( 3, PlayerRecord.P_PHit );
        uiRecord.SetType( 4, PlayerRecord.P_PHomerun );
        
		uiRecord.SetType( 5, PlayerRecord.P_PStrikeOut );
        uiRecord.SetType( 6, PlayerRecord.P_Balls );
        uiRecord.SetType( 7, PlayerRecord.P_BallD );
        uiRecord.SetType( 8, PlayerRecord.P_OBA );
        uiRecord.SetType( 9, PlayerRecord.P_WHIP);
    }

    void SetBatterData()
    {
        uiRecord.SetType( 0, PlayerRecord.B_AVG );
        uiRecord.SetType( 1, PlayerRecord.B_AB );
        uiRecord.SetType( 2, PlayerRecord.B_HIT );
        uiRecord.SetType( 3, PlayerRecord.B_Homerun );
        uiRecord.SetType( 4, PlayerRecord.B_RBI );

        uiRecord.SetType( 5, PlayerRecord.B_Runs );
        uiRecord.SetType( 6, PlayerRecord.B_Balls );
        uiRecord.SetType( 7, PlayerRecord.B_StealSuccess );
        uiRecord.SetType( 8, PlayerRecord.B_SLG );
        uiRecord.SetType( 9, PlayerRecord.B_OBP );
    }

    void SetPlayerInfo( PitcherRecord record )
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // The pitcher object name is "P" plus the order as two digits, so order 3 becomes "P03".
        sb.AppendFormat( "P" );
        sb.Append( record.order.ToString( "D2" ) );
        this.name = sb.ToString();
        // Pitchers pass order and a fixed 1 in the two numeric positions where batters pass lineup
        // + 1 and order.
        SetPlayerInfo( record.playerUID, record.order, 1, record.position, record.enchant, record.rank );
    }

    void SetPlayerInfo( BatterRecord record )
    { 
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // The batter name is the lineup and then the order, each as two digits, so lineup 2 and
        // order 1 give "0201" and names sort by lineup first.
        sb.AppendFormat( "{0}{1}", record.lineup.ToString( "D2" ), record.order.ToString( "D2" ) );
        this.name = sb.ToString();
        // lineup is shifted by one here, so lineup 0 is passed as 1.
        SetPlayerInfo( record.playerUID, record.lineup + 1, record.order, record.position, record.enchant, record.rank );
    }
}
