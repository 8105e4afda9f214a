/*
 * Shows a stamina warning for the defending team's pitcher, only in the PitchAndSteal state of a
 * manual game. After OnEnter makes it visible, Apply fills the label with the remaining innings
 * and then re-applies visibility from the pitcher's own warning check.
 */
using UnityEngine;

using Manage;

public class GameStaminaMessageUI : UIBase, Match.IGameStateUI {

	[SerializeField] private UILabel			label_Text			= null;

	private Match.GameManager		gameMgr			{ get { return Match.Instance.gameMgr; } }
	private Match.Player			pitcher			{ get { return gameMgr.defenseTeam.pitcher; } }

	public void Apply() {
		bool isWarning;
		int remainInning;

		isWarning = pitcher.IsShowPitcherStaminaWarning( out remainInning );

		if ( label_Text != null ) {
			UIUtil.SetLabel( label_Text,
			                Utility.GetStringFormat( 910339, remainInning ) );
		}

		// The screen can hide itself again here when the pitcher reports no warning, even though
		// OnEnter just made it visible.
		SetActive( isWarning );
	}

	public void OnEnter( Match.StateType state ) {
		SetActive( state );
		
		if ( isActive == false ) return;
		
		Apply();
	}

	public void OnUpdate( Match.StateType state) { }
	public void OnExit( Match.StateType state) { }

	public void SetActive( Match.StateType state ) {
		bool bActive = false;

		if ( Match.StateType.PitchAndSteal == state )
			bActive = gameMgr.isManualGame;

		SetActive( bActive );
	}
}
