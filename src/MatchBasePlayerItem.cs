/*
 * Shows one player in a selectable list and reports that player's role when clicked. Apply fills
 * the name, year, picture and stats, resets the toggle and stores the role, and OnClickItem passes
 * that stored role to the onClickItem callback.
 */
using UnityEngine;
using Match;
using Unit;


public class MatchBasePlayerItem : UIBase
{
	[SerializeField]
	private Unit.PlayerBaseUI	unit_PlayerBase	= null;
	[SerializeField]
	private Unit.PlayerStatUI	unit_PlayerStat	= null;

	public	UIToggle			toggle_Object		= null;
	
	/// <summary>
	/// Stays ePP_NONE until Apply gets a non-null player; a null player hides the item but keeps
	/// the previous role.
	/// </summary>
	private E_PLAYER_POSITION	position		= E_PLAYER_POSITION.ePP_NONE;

	public System.Action< E_PLAYER_POSITION > onClickItem = null;


	public bool isToggle { get { return toggle_Object != null && toggle_Object.value; } }

	//===================================================================
	// Initialize / Finalize
	//===================================================================
	public override void Clear ()
	{
		base.Clear ();

		unit_PlayerBase		= null;
		unit_PlayerStat		= null;
		toggle_Object		= null;

		onClickItem			= null;
	}


	//===================================================================
	// Common Methods
	//===================================================================
	public void Apply( Match.Player player )
	{
		if( player == null )
		{
			SetActive( false );
		}
		else
		{
			SetActive( true );

			if( unit_PlayerBase != null )
			{
				unit_PlayerBase.SetPlayerName( player.playerBase, UnitEnum.NameType.Name_Only );
				unit_PlayerBase.SetPlayerYear( player.playerBase, UnitEnum.Size.Large, false, UnitEnum.NameType.Name_Only );
				unit_PlayerBase.SetPlayerPicture( UnitEnum.Size.Small, player.playerID );
			}
			if( unit_PlayerStat != null )
			{
				// Tutorial games take stats from the base player record instead of the match
				// player.
				if( !Match.Instance.gameMgr.isTutorial )
					unit_PlayerStat.Apply( player );
				else
					unit_PlayerStat.Apply( player.playerBase );
			}

			// Each Apply clears the selection, so a reused item never carries a checked state over
			// to a new player.
			if( toggle_Object != null )
				toggle_Object.Set( false );

			position = player.playerRole;
		}
	}

	public void OnClickItem()
	{
		if( onClickItem != null )
			onClickItem( position );
	}
}
