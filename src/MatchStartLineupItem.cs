/*
 * Fills one row of the match-start lineup the same way as the in-game lineup row, and also tints
 * it with the colour of the team given by teamID. The record widget receives rec even when it is
 * null, and every Apply ends by clearing the selection highlight.
 */
using Match;
using UnityEngine;

public class MatchStartLineupItem : UIBase
{
	[SerializeField]
	private Unit.PlayerBaseUI			unit_PlayerBase;
	[SerializeField]
	private Unit.PlayerRecordUI			unit_PlayerRecord;
	[SerializeField]
	private UISprite					sprite_SelectBG;

	//------------------------------------------
	public Player		player			{ get; private set; }

	public void Apply(int teamID, Player player, IRecord rec, bool isBatter )
	{
		this.player = player;

		if( player == null )
		{
			return;
		}

		if( unit_PlayerBase != null )
		{
			unit_PlayerBase.Apply( player.playerBase );
			// Pitcher fields are used when isBatter is false, batter fields otherwise.
			unit_PlayerBase.SetPlayerPosition(!isBatter ? player.lineupData.pitcher_pos : player.lineupData.batter_pos, true);
			unit_PlayerBase.SetPlayerSlotIndex(!isBatter ? player.lineupData.pitcher_idx : player.lineupData.batter_idx, !isBatter );
			unit_PlayerBase.SetTeamColorFromTeamID(teamID, 1f);
			unit_PlayerBase.SetPlayerOverall( player.realOverall );
		}
		if( unit_PlayerRecord != null )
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
