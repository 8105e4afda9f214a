/*
 * Controls a steal marker and a throw button during throw-related states. OnEnter sets visibility
 * from whether a steal is on for the local defending team, with extra runner checks at 2 outs and
 * a 3-2 count. Apply then picks which of the two elements to show for the current game state.
 * OnThrow forwards a press of the throw button to the game interface.
 */
using UnityEngine;

// 도루 or 투구
public class GameStealThrowUI : UIBase, Match.IGameStateUI {

	// 도루 UI
	[SerializeField] private GameObject			object_isSteal			= null;
	[SerializeField] private UIButtonEx			button_Throw			= null;

	public override void Init() {
		base.Init();

		if ( button_Throw != null ) {
			UIUtil.SetLabel( button_Throw.textLabel, 910037 );
		}

		// Both elements start hidden until Apply picks them for a state.
		ApplyActive( false, false );
	}

	private Match.GameManager		gameMgr			{ get { return Match.Instance.gameMgr; } }
	private Match.GameInfo			gameInfo		{ get { return gameMgr.gameInfo; } }
	private PlayerManager			playerMgr		{ get { return gameMgr.playerMgr; } }
	/// <summary>
	/// This is true only when a steal is flagged and the defending team is the local team.
	/// </summary>
	private bool					isSteal			{ get { return gameMgr.gameInfo.isSteal && gameMgr.defenseTeam.isMyTeam; } }

	public void Apply() {

		// The state comes from the game manager, not from OnEnter's argument. In Control the
		// elements are left as they were.
		Match.StateType			gameState		= gameMgr.GetGameState();

		if ( gameState == Match.StateType.ThrowStart ) {
			ApplyActive( true, false );
		} else if ( gameState == Match.StateType.ThrowEnd ) {
			// The throw button is shown only when throwing is not automatic.
			ApplyActive( false, !gameMgr.isAutoThrow );
		}else if ( gameState == Match.StateType.Throw ) {
			ApplyActive( true, !gameMgr.isAutoThrow );
		}
	}

	private void ApplyActive( bool isStealActive, bool throwActive ) {
		if ( object_isSteal != null ) UIUtil.SetActive( object_isSteal, isStealActive );
		if ( button_Throw != null ) UIUtil.SetActive( button_Throw, throwActive );
	}

	public void OnThrow() {
		gameMgr.gameInterface.OnStealThrow();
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

		switch ( state ) {
		case Match.StateType.ThrowStart:
		case Match.StateType.Throw:
		case Match.StateType.ThrowEnd:
		case Match.StateType.Control:
			bActive = isSteal;

			// At 2 outs, 3 balls and 2 strikes, the UI is hidden with runners on 1B, 1B and 2B, or
			// bases full. With runners on 1B and 3B it stays shown only for a steal from 3B to
			// home.
			if ( gameInfo.outCount == 2 && gameInfo.ballCount == 3 && gameInfo.strikeCount == 2 ) {
				BaseRunnerState		playerBase		= playerMgr.runnerMgr.GetBaseRunnerState();

				switch ( playerBase ) {
				case BaseRunnerState.Base1B:
				case BaseRunnerState.Base1B2B:
				case BaseRunnerState.BaseFull:

					bActive = false;
					break;

				case BaseRunnerState.Base1B3B:
					if ( gameInfo.stealInfo.steal3BtoHome == true )
						bActive = isSteal;
					else
						bActive = false;
					break;
				
				default:
					bActive = isSteal;
					break;
				}
			}

			break;
		
		// Hit and Hold hide the UI and return early, skipping the final SetActive.
		case Match.StateType.Hit:
		case Match.StateType.Hold:
			SetActive( false );
			return ;
		}

		SetActive( bActive );
	}
}
