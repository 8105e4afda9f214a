/*
 * Fills one lineup row from a match player: base card, position and slot index chosen by pitcher
 * or batter role, overall rating and an optional record, then clears the selection highlight.
 * isSelected reads back the active state of the highlight sprite, which SetSelected toggles.
 */
using UnityEngine;
using Match;

//=============================================================================

public class GameLineupItem : UIBase
{
	[SerializeField]
	private Unit.PlayerBaseUI			unit_PlayerBase;
	[SerializeField]
	private Unit.PlayerRecordUI			unit_PlayerRecord;
	[SerializeField]
	private UISprite					sprite_SelectBG;

	//------------------------------------------
	public Match.Player		player			{ get; private set; }
	public bool				isSelected		{ get { return sprite_SelectBG != null && sprite_SelectBG.gameObject.activeSelf; } }



	//------------------------------------------
	public void Apply( Match.Player player, IRecord rec, bool isBatter )
	{
		// The player is stored before the null check, so passing null clears player but leaves the
		// previous visuals on screen.
		this.player = player;

		if( player == null )
		{
			return;
		}

		if( unit_PlayerBase != null )
		{
			unit_PlayerBase.Apply( player.playerBase );

			unit_PlayerBase.SetPlayerPosition(!isBatter ? player.lineupData.pitcher_pos : player.lineupData.batter_pos, true);
			// isBatter true uses batter_pos and batter_idx, false uses the pitcher fields; the
			// second SetPlayerSlotIndex argument is true only for pitchers.
			unit_PlayerBase.SetPlayerSlotIndex(!isBatter ? player.lineupData.pitcher_idx : player.lineupData.batter_idx, !isBatter );

			unit_PlayerBase.SetPlayerOverall( player.realOverall );
		}
		if( rec != null && unit_PlayerRecord != null )
		{
			unit_PlayerRecord.Apply( rec );
		}

		Card.Utility.AllSetPlayerCardIconAtlas( this.gameObject );

		SetSelected( false );
	}

	//------------------------------------------
	public void SetSelected( bool bSelect )
	{
		if( sprite_SelectBG != null )
		{
			UIUtil.SetActive( sprite_SelectBG, bSelect );
		}
	}
}
