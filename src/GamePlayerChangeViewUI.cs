/*
 * Shows the player-change screen while the match is in the ChangePlayer state. OnEnter sets
 * visibility from the state, and only when the screen is visible does Apply fill one or two
 * ViewTeam panels from the current attacking and defending teams. Each ViewTeam shows as many
 * change entries as it has slots and resizes its background widget to match.
 */
using UnityEngine;

using Unit;

// 선수변경 창.
public class GamePlayerChangeViewUI : UIBase, Match.IGameStateUI {

	[System.Serializable] public class ViewTeam {

		public UIWidget					widget_Object		= null;
		public TeamInfoUI				unit_TeamInfo		= null;
		public UIGrid					grid_Object			= null;
		public GamePlayerChangeViewItem[] item_ViewItem		= new GamePlayerChangeViewItem[5];
		public UILabel					label_Title			= null;
		public UIWidget					widget_Rect			= null;
		public float					topHeight			= 0;
		public float					itemHeight			= 0;

		public void Apply( Match.Team team ) {

			if ( team == null ) return;

			if ( unit_TeamInfo != null ) unit_TeamInfo.Apply( team.teamInfo );

			if ( grid_Object != null ) grid_Object.Reposition();
			
			// The list is capped at the slot count, so 7 changes with 5 slots shows the first 5.
			int itemCount = Mathf.Min( team.changeList.Count, item_ViewItem.Length );
			
			for ( int i = 0; i < item_ViewItem.Length; i ++ ) {
				
				if ( item_ViewItem[i] == null ) continue;
				
				// Every slot is hidden first and re-shown only when its index is below itemCount.
				// This clears slots left over from a longer earlier list.
				item_ViewItem[i].SetActive( false );
				
				if ( itemCount > i ) {
					
					item_ViewItem[i].SetActive( true );
					item_ViewItem[i].Apply( team.changeList[i] );
				}
			}
			
			// The background height follows the number of visible entries, not the slot count.
			if ( widget_Rect != null )
				widget_Rect.height = CalcHeight( itemCount );
		}

		public void SetActive( bool bActive ) {
			if ( widget_Object != null )
				UIUtil.SetActive( widget_Object, bActive );
		}

		public void RefreshPosition( ) {
			if ( widget_Object != null ) {
				
				widget_Object.MarkAsChanged();
				widget_Object.UpdateAnchors();
			}
		}

		public void SetTitle( bool bOffence ) {
			if ( label_Title != null ) {
				UIUtil.SetLabel( label_Title,
				                !bOffence ? 910044 : 910045 );
			}
		}

		/// <summary>
		/// For example, with topHeight 40, itemHeight 30 and 3 entries, the height is 40 + 90 = 130
		/// after rounding.
		/// </summary>
		private int CalcHeight( int count ) { return Mathf.RoundToInt( topHeight + itemHeight * count ); }
	}

	// 선수변경 UI
	[SerializeField] private ViewTeam		topTeam					= null;
	[SerializeField] private ViewTeam		botTeam					= null;

	[SerializeField] private StringUIs		unit_Strings			= null;

	public override void Init() {
		base.Init();

		Unit.StringUIs.SetLabel(unit_Strings, 0, 910017);
		Unit.StringUIs.SetLabel(unit_Strings, 1, 910017);

		Unit.StringUIs.SetLabel(unit_Strings, 2, 910016);
		Unit.StringUIs.SetLabel(unit_Strings, 3, 910016);
	}

	private Match.GameManager	gameMgr			{ get { return Match.Instance.gameMgr; } }
	private Match.Team			offenceTeam		{ get { return gameMgr.attackTeam; } }
	private Match.Team			defenceTeam		{ get { return gameMgr.defenseTeam; } }

	public void Apply() {
		// The defending team takes the top panel when it has changes. The attacking team then goes
		// to the bottom panel only if it also has changes. When the defending team has no changes,
		// the top panel shows the attacking team and the bottom panel is hidden.
		if ( defenceTeam.changeList != null && defenceTeam.changeList.Count > 0 ) {
			if ( topTeam != null ) {
				topTeam.Apply( defenceTeam );
				topTeam.SetTitle( false );
			}

			if ( offenceTeam.changeList != null && offenceTeam.changeList.Count > 0 ) {
				if ( botTeam != null ) {
					botTeam.SetActive( true );
					botTeam.Apply( offenceTeam );
					// This runs after the panel is shown and resized, so NGUI recomputes the
					// widget and its anchors with the new height.
					botTeam.RefreshPosition();
					botTeam.SetTitle( true );
					topTeam.SetTitle( false );
				}
			} else {
				if ( botTeam != null )
					botTeam.SetActive( false );
			}
		} else {
			if ( topTeam != null ) {
				topTeam.Apply( offenceTeam );
				topTeam.SetTitle( true );
			}
			
			if ( botTeam != null )
				botTeam.SetActive( false );
		}
	}

	public void OnEnter( Match.StateType state ) {
		SetActive( state );
		
		// Apply reads both teams, so it runs only after SetActive(state) has made the screen
		// visible.
		if ( isActive == false ) return;
		
		Apply();
	}

	public void OnUpdate( Match.StateType state) { }
	public void OnExit( Match.StateType state) { }

	public void SetActive( Match.StateType state ) {
		bool bActive = false;
		
		// ChangePlayer is the only state that shows this screen.
		if ( state == Match.StateType.ChangePlayer )
			bActive = true;
		
		SetActive( bActive );
	}
}
