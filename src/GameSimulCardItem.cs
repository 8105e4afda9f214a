/*
 * Fills one player card in the simulation view with position and slot labels, a small card and
 * batting or pitching records. Both Apply overloads follow the same steps. The second takes the
 * shown position and its fallback label from changePlayer, while the slot index, card and records
 * still come from player. ApplyRecord then picks the record units by role.
 */
using UnityEngine;

public class GameSimulCardItem : UIBase {
    [SerializeField]
    Unit.PlayerBaseUI       unit_PlayerBase         = null;
    [SerializeField]
    Unit.PlayerRecordUI     unit_BatterRec          = null;
    [SerializeField]
    Unit.PlayerRecordUI     unit_BatterRec_Hit      = null;
    [SerializeField]
    Unit.PlayerRecordUI     unit_PitcherRec         = null;
    [SerializeField]
    GameObject              object_CardRoot         = null;


    // Public Properties
    public SmallCardItem    cardItem                { get; private set; }


    // Public Methods
    public void Apply(Match.Player player, bool bPitcher){
        // PlayerPosition.Max stands for no position. The fallback label is used only when the role
        // position is still Max after the pitcher override.
        PlayerPosition  startPos = PlayerPosition.Max;

        if( unit_PlayerBase != null ) {
            startPos = bPitcher ? player.pitcherPos : player.batterPos;
            // A pitcher shown in the batting role is labeled P whatever its batting position.
            if( !bPitcher && player.playerBase.isPitcher ) {
                startPos = PlayerPosition.P;
            }
            // With no position, the label is a looked-up string followed by slotIndex minus 8.
            // Slot 9 gives a suffix of 1.
            if( startPos == PlayerPosition.Max ) {
                unit_PlayerBase.SetPlayerPosition( string.Format( "{0}{1}", Manage.Utility.GetString( 910076 ), player.slotIndex - 8 ) );
            }
            else {
                unit_PlayerBase.SetPlayerPosition( startPos, !bPitcher );
            }

            // A pitcher in the batting role shows its batting order index instead of its slot
            // index.
            int slotIdx = ( !bPitcher && player.playerBase.isPitcher ) ? player.batterIdx : player.slotIndex;
            unit_PlayerBase.SetPlayerSlotIndex( slotIdx, bPitcher );
        }
        // The card is created once under the card root and reused on later calls. If creation
        // returns null, the card steps are skipped and only the records are applied.
        if( cardItem == null ) {
            cardItem = UIUtil.GetPrefab<SmallCardItem>( object_CardRoot, AppResc.smallCardPrefab, false );
        }
        if( cardItem != null ) {
            cardItem.Apply( player );
            cardItem.SetConditionActive( true );
        }
        ApplyRecord( player, bPitcher );
    }

    public void Apply(Match.Player player, Match.Player changePlayer, bool bPitcher){
        PlayerPosition startPos = PlayerPosition.Max;

        if( unit_PlayerBase != null ) {
            startPos = bPitcher ? changePlayer.pitcherPos : changePlayer.batterPos;
            if( !bPitcher && player.playerBase.isPitcher ) {
                startPos = PlayerPosition.P;
            }
            if( startPos == PlayerPosition.Max ) {
                unit_PlayerBase.SetPlayerPosition( string.Format( "{0}{1}", Manage.Utility.GetString( 910076 ), changePlayer.slotIndex - 8 ) );
            }
            else {
                unit_PlayerBase.SetPlayerPosition( startPos, !bPitcher );
            }

            int slotIdx = ( !bPitcher && player.playerBase.isPitcher ) ? player.batterIdx : player.slotIndex;
            unit_PlayerBase.SetPlayerSlotIndex( slotIdx, bPitcher );
        }
        if( cardItem == null ) {
            cardItem = UIUtil.GetPrefab<SmallCardItem>( object_CardRoot, AppResc.smallCardPrefab, false );
        }
        if( cardItem != null ) {
            cardItem.Apply( player );

            cardItem.SetConditionActive( true );
        }
        ApplyRecord( player, bPitcher );
    }

    void ApplyRecord(Match.Player player, bool bPitcher){
        if( unit_BatterRec != null ) {
            // Both batter units are shown only for a batter, and the pitcher unit only for a
            // pitcher. Each unit is still filled with data while hidden.
            unit_BatterRec.SetActive( !bPitcher );
            unit_BatterRec.Apply( Manage.Utility.GetRecord( player ) );
        }
        if( unit_BatterRec_Hit != null ) {
            unit_BatterRec_Hit.SetActive( !bPitcher );
            unit_BatterRec_Hit.Apply( player.batterRec );
        }
        if( unit_PitcherRec != null ) {
            unit_PitcherRec.SetActive( bPitcher );
            unit_PitcherRec.Apply( Manage.Utility.GetRecord( player ) );
        }
    }
}
