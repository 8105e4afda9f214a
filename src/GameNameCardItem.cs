/*
 * Shows a floating name card for a match player, placed over the player's in-world name card and
 * showing one key stat. Apply sets the player and the catch flag and renders the stat. Refresh can
 * run repeatedly: it repositions the card on every call but rebuilds the stat only when the catch
 * flag changes.
 */
using UnityEngine;
using Match;

//=============================================================================

public class GameNameCardItem : UIBase
{
	[SerializeField]
	private Unit.PlayerBaseUI		unit_Base;

	[SerializeField]
	private Unit.PlayerStatUI		unit_Stat;

	//------------------------------------------
	public Match.Player		player		{ get; private set; }
	public bool				isCatchBall	{ get; private set; }



	private GameManager gameMgr			{ get { return Instance.gameMgr; } }
	//=============================================================================

	public void Apply( Match.Player player, bool isCatchBall = false)
	{
		this.player = player;

		if( this.unit_Base != null )
		{
			this.unit_Base.Apply( player.playerBase );
		}

		this.isCatchBall = isCatchBall;

		RefreshStat();
	}
	
	//------------------------------------------
	public void Refresh( bool isCatchBall = false )
	{
		// Converts the world position of the player's name card transform into NGUI world space,
		// so the card follows the player on screen.
		this.transform.position = GameUtil.WorldToNGUIWorld( player.playerNameCard.transform.position );

		if(isCatchBall != this.isCatchBall)
		{
			this.isCatchBall = isCatchBall;
			RefreshStat();
		}
	}

	//------------------------------------------
	private void RefreshStat()
	{
		if( player == null || unit_Stat == null )
		{
			Debug.LogErrorFormat("RefreshStat() Error - player {0}, unit_Stat {1}", player == null, unit_Stat == null);
			return;
		}

		this.unit_Stat.Apply( player.playerBase );
		// Defenders show the catch stat while catching the ball and the hit stat otherwise;
		// non-defenders show speed. For example, a defender with isCatchBall true gets B_Catch.
		this.unit_Stat.SetType(0, player.isDefender ? (isCatchBall ? UnitEnum.PlayerStat.B_Catch : UnitEnum.PlayerStat.B_Hit) : UnitEnum.PlayerStat.B_Speed);

		// Tutorial games also apply the whole player object to the stat widget, after the base
		// data.
		if(gameMgr.isTutorial)
			unit_Stat.Apply( player );
	}




}
