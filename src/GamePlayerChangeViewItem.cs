/*
 * Fills one row of a lineup-change display from a ChangeViewData. Apply hides the row on null;
 * otherwise it pushes the outgoing and incoming players into their PlayerBaseUI units and picks a
 * layout by change type. A position change shows the PosChange pair of position names. A player
 * change shows a single position label or, when the outgoing player is a runner, the RunnerChange
 * base toggles. Each layout method sets the visibility of the position label, PosChange and
 * RunnerChange and also the background color, so a later layout fully replaces an earlier one.
 */
using UnityEngine;
using Match;
using Unit;


public class GamePlayerChangeViewItem : UIBase
{
	[System.Serializable]
	public class PosChange
	{
		public GameObject	gameObject	= null;
		public UILabel		label_OutPos	= null;
		public UILabel		label_InPos		= null;

		/// <summary>
		/// Each label is optional; a missing one is skipped while the other still gets its English
		/// position name.
		/// </summary>
		public void Apply( PlayerPosition outPos, PlayerPosition inPos )
		{
			if( label_OutPos != null )
				UIUtil.SetLabel( label_OutPos, Manage.Utility.GetPositionNameENG( outPos ) );
			if( label_InPos != null )
				UIUtil.SetLabel( label_InPos, Manage.Utility.GetPositionNameENG( inPos ) );
		}

		public void SetActive( bool bActive )
		{
			if( gameObject != null )	UIUtil.SetActive( gameObject, bActive );
		}
	}
	[System.Serializable]
	public class RunnerChange
	{
		public GameObject	gameObject		= null;
		public UIToggle[ ]	toggle_Runners	= null;

		public bool isActive { get { return gameObject != null && gameObject.activeSelf; } }

		/// <summary>
		/// Clears every toggle before setting one, so at most one base stays lit, and a position
		/// other than the three runner bases leaves all of them off. Expects at least three
		/// toggles, ordered first, second and third base.
		/// </summary>
		public void Apply( E_PLAYER_POSITION pos )
		{
			for( int i=0; i<toggle_Runners.Length; i++ )
				toggle_Runners[ i ].value = false;

			if( pos == E_PLAYER_POSITION.ePP_RUNNER_1B )
				toggle_Runners[ 0 ].Set( true );
			else if( pos == E_PLAYER_POSITION.ePP_RUNNER_2B )
				toggle_Runners[ 1 ].Set( true );
			else if( pos == E_PLAYER_POSITION.ePP_RUNNER_3B )
				toggle_Runners[ 2 ].Set( true );
		}

		public void SetActive( bool bActive )
		{
			if( gameObject != null )	UIUtil.SetActive( gameObject, bActive );
		}
	}

	[SerializeField]
	private Unit.PlayerBaseUI	unit_OutPlayer		= null;
	[SerializeField]
	private Unit.PlayerBaseUI	unit_InPlayer		= null;
	[SerializeField]
	private UISprite			sprite_OutBG		= null;

	[SerializeField]
	private UILabel				label_Position		= null;
	[SerializeField]
	private PosChange			item_PosChange		= null;
	[SerializeField]
	private RunnerChange		item_Runners		= null;


	/// <summary>
	/// Only viewData itself is null-checked; its outPlayer and inPlayer are dereferenced directly.
	/// A change type other than the two handled leaves the sub-displays and background as an
	/// earlier call left them.
	/// </summary>
	public void Apply( Match.ChangeViewData viewData )
	{
		if( viewData == null )
		{
			SetActive( false );
		}
		else
		{
			SetActive( true );

			if( unit_OutPlayer != null )
				unit_OutPlayer.Apply( viewData.outPlayer.playerBase );
			
			if( unit_InPlayer != null )
				unit_InPlayer.Apply( viewData.inPlayer.playerBase );

			ChangeViewData.ChangeType type = viewData.changeType;
			if( type == ChangeViewData.ChangeType.PositionChange )
				ApplyPositionChange( viewData );
			else if( type == ChangeViewData.ChangeType.PlayerChange )
				ApplyPlayerChange( viewData );
		}
	}
	
	/// <summary>
	/// The background color here differs from the one shared by the two player-change layouts.
	/// </summary>
	void ApplyPositionChange( ChangeViewData viewData )
	{
		if( label_Position != null )
			UIUtil.SetActive( label_Position, false );		
		if( item_PosChange != null )
		{
			item_PosChange.SetActive( true );
			item_PosChange.Apply( viewData.outPlayer.position, viewData.inPlayer.position );
		}
		if( item_Runners != null )
			item_Runners.SetActive( false );
		if( sprite_OutBG != null )
			UIUtil.SetColor( sprite_OutBG, new UIColor( 34, 93, 132 ) );
	}
	void ApplyPlayerChange( ChangeViewData viewData )
	{
		// Runner substitutions skip the position label and show which base the new runner takes.
		if( viewData.outPlayer.isRunner )
		{
			ApplyRunners( viewData );
			return;
		}

		// Text is chosen from string table entries by batter status, but pitcher status is checked
		// last and overrides it. For example, an incoming player flagged as both batter and
		// pitcher shows the pitcher's position name.
		string strPosition = "";
		if( viewData.inPlayer.isBatter )
			strPosition = Manage.Utility.GetString( 910070 );
		else
			strPosition = Manage.Utility.GetString( 910071 );
		if( viewData.inPlayer.isPitcher )
			strPosition = Manage.Utility.GetPositionNameENG( viewData.inPlayer.position );

		if( label_Position != null )
		{
			UIUtil.SetActive( label_Position, true );
			UIUtil.SetLabel( label_Position, strPosition );
		}		
		if( item_PosChange != null )
			item_PosChange.SetActive( false );
		if( item_Runners != null )
			item_Runners.SetActive( false );
		if( sprite_OutBG != null )
			UIUtil.SetColor( sprite_OutBG, new UIColor( 72, 50, 50 ) );
	}
	void ApplyRunners( ChangeViewData viewData )
	{
		if( label_Position != null )
			UIUtil.SetActive( label_Position, false );		
		if( item_PosChange != null )
			item_PosChange.SetActive( false );
		if( item_Runners != null )
		{
			item_Runners.SetActive( true );
			// The base is read from the incoming player's role, not from its position field.
			item_Runners.Apply( viewData.inPlayer.playerRole );
		}
		if( sprite_OutBG != null )
			UIUtil.SetColor( sprite_OutBG, new UIColor( 72, 50, 50 ) );
	}
}
