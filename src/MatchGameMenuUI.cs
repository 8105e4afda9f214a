/*
 * A pop-up match menu whose visible buttons depend on the play module type and the current match
 * phase. Init registers one or two button-state objects per module type. On each phase change,
 * OnEnter decides whether the menu shows at all, then enters the state chosen by GetState, whose
 * Enter shows and labels its buttons. Every state's Exit hides all buttons, so each Enter starts
 * from a blank menu. The reserve buttons toggle a reservation marker and forward the request to
 * the game interface, keeping at most one of the three markers lit.
 */
using UnityEngine;
using System;



/// <summary>
/// 게임 메뉴(PopUp)의 UI
/// </summary>
public class MatchGameMenuUI : UIBase, Match.IGameStateUI
{
	#region - class -
	/// <summary>
	/// Groups one menu button with its description label and reservation marker; the static helpers
	/// accept a null item or null parts and do nothing for them.
	/// </summary>
	[System.Serializable]
	public class ButtonItem
	{
		public UIButton button_Object;
		public UILabel label_Desc;

		/// <summary>
		/// Marker shown while a mode change is reserved; its active flag is the only record of the
		/// reservation.
		/// </summary>
		public GameObject object_Reservation;

		#region - property -
		/// <summary>
		/// Reads the marker's own active flag, so it reflects whatever Refresh or OnReserve last
		/// set.
		/// </summary>
		public bool IsReservation
		{
			get { return object_Reservation.activeSelf; }
		}
		#endregion

		#region - static methods -
		/// <summary>
		/// Sets button visibility and marker visibility in one call; the state Enter methods pass
		/// true for the button and either false or the current IsReservation for the marker.
		/// </summary>
		public static void Refresh(ButtonItem item, bool bActive, bool bReserve)
		{
			if(item == null)
				return;

			if (item.button_Object != null)
				UIUtil.SetActive(item.button_Object, bActive);

			if(item.object_Reservation != null)
				UIUtil.SetActive(item.object_Reservation, bReserve);
		}

		/// <summary>
		/// Looks the message up by number and passes it to the string overload.
		/// </summary>
		public static void SetDesc(ButtonItem item, int descNO)
		{
			SetDesc(item, Manage.Utility.GetString(descNO));
		}

		/// <summary>
		/// The label is hidden when the message is null or empty, but its text is still set.
		/// </summary>
		public static void SetDesc(ButtonItem item, string descMsg)
		{
			if(item == null)
				return;

			if (item.label_Desc != null)
			{
				UIUtil.SetActive(item.label_Desc, !string.IsNullOrEmpty(descMsg));
				UIUtil.SetLabel(item.label_Desc, descMsg);
			}
		}

		public static void SetActive(ButtonItem item, bool bActive)
		{
			if(item == null)
				return;

			if (item.button_Object != null)
				UIUtil.SetActive(item.button_Object, bActive);
		}

		/// <summary>
		/// Greys out the button while leaving it visible, unlike SetActive, which hides it.
		/// </summary>
		public static void SetEnable(ButtonItem item, bool bEnable)
		{
			if(item == null)
				return;

			if (item.button_Object != null)
				item.button_Object.isEnabled = bEnable;
		}
		#endregion


		#region - methods -
		/// <summary>
		/// Instance counterpart to Refresh that touches only the marker; the reserve callbacks use
		/// it to toggle the three markers.
		/// </summary>
		public void OnReserve(bool bReserve)
		{
			if(object_Reservation != null)
				UIUtil.SetActive(object_Reservation, bReserve);
		}
		#endregion
	}
	#endregion

	#region - enum -
	/// <summary>
	/// Keys for the button states; GetState maps each play module type to one of these.
	/// </summary>
	public enum ButtonState
	{
		None = 0,
		Manual,
		View,
		Simulation
	}
	#endregion

	#region - IState -
	/// <summary>
	/// Menu layout for a single-player manual game: simulation and view reservations, camera and
	/// time buttons.
	/// </summary>
	public class SingleManual : IState
	{
		public MatchGameMenuUI parents;

		public SingleManual(MatchGameMenuUI _parents) { parents = _parents; }

		#region - IState member -
		public void Enter()
		{
			if(null == parents)
				return;

			Match.StateType state = parents.gameMgr.GetGameState();

			// During PitchAndSteal the marker is forced off; in any other phase a marker that is
			// already lit stays lit. For example, a reserved simulation shows its marker in Throw
			// but loses it on reaching PitchAndSteal.
			ButtonItem.Refresh(parents.item_ReserveSimul, true, state != Match.StateType.PitchAndSteal ? parents.item_ReserveSimul.IsReservation : false);
			ButtonItem.Refresh(parents.item_ReserveView, true, state != Match.StateType.PitchAndSteal ? parents.item_ReserveView.IsReservation : false);
			ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
			ButtonItem.Refresh(parents.item_Time, true, false);
			
			ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
			// The camera button shows only from PitchAndSteal through Throw (values 9 to 12), so
			// reordering Match.StateType changes which phases show it.
			ButtonItem.SetActive(parents.item_ChangeCamera, state >= Match.StateType.PitchAndSteal && state <= Match.StateType.Throw);
			
			parents.Reposition();
		}

		public void Execute() { }

		/// <summary>
		/// Hiding every button here lets the next state's Enter start from an empty grid.
		/// </summary>
		public void Exit()
		{
			if(null != parents)
			{
				parents.SetInactiveAll();
				parents.Reposition();
			}
		}
		#endregion
	}

	/// <summary>
	/// Same as SingleManual, but offers a manual reservation instead of a view reservation.
	/// </summary>
	public class SingleView : IState
	{
		public MatchGameMenuUI parents;

		public SingleView(MatchGameMenuUI _parents) { parents = _parents; }

		#region - IState member -
		public void Enter()
		{
			if(null == parents)
				return;

			Match.StateType state = parents.gameMgr.GetGameState();

			ButtonItem.Refresh(parents.item_ReserveSimul, true, state != Match.StateType.PitchAndSteal ? parents.item_ReserveSimul.IsReservation : false);
			ButtonItem.Refresh(parents.item_ReserveManual, true, state != Match.StateType.PitchAndSteal ? parents.item_ReserveManual.IsReservation : false);
			ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
			ButtonItem.Refresh(parents.item_Time, true, false);
			
			ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
			ButtonItem.SetActive(parents.item_ChangeCamera, state >= Match.StateType.PitchAndSteal && state <= Match.StateType.Throw);
			
			parents.Reposition();
		}

		public void Execute() {}

		public void Exit()
		{
			if(null != parents)
			{
				parents.SetInactiveAll();
				parents.Reposition();
			}
		}
		#endregion
	}

	/// <summary>
	/// Simulated single-player game: only the manual reservation and time buttons, with no camera
	/// button.
	/// </summary>
	public class SingleAI : IState
	{
		public MatchGameMenuUI parents;

		public SingleAI(MatchGameMenuUI _parents) { parents = _parents; }

		#region - IState member -
		public void Enter()
		{
			if(null == parents)
				return;

			Match.StateType state = parents.gameMgr.GetGameState();

			ButtonItem.Refresh(parents.item_ReserveManual, true, state != Match.StateType.PitchAndSteal ? parents.item_ReserveManual.IsReservation : false);
			ButtonItem.Refresh(parents.item_Time, true, false);

			parents.Reposition();
		}

		public void Execute() { }

		public void Exit()
		{
			if(null != parents)
			{
				parents.SetInactiveAll();
				parents.Reposition();
			}
		}
		#endregion
	}

	/// <summary>
	/// Network manual game: view reservation, camera and substitution buttons.
	/// </summary>
	public class VersusManual : IState
	{
		public MatchGameMenuUI parents;

		public VersusManual(MatchGameMenuUI _parents) { parents = _parents; }

		#region - IState member -
		public void Enter()
		{
			if(null == parents)
				return;

			Match.StateType state = parents.gameMgr.GetGameState();

			ButtonItem.Refresh(parents.item_ReserveView, true, state != Match.StateType.PitchAndSteal ? parents.item_ReserveView.IsReservation : false);
			ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
			ButtonItem.Refresh(parents.item_ChangePlayer, true, false);
			
			ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
			// The two counts fill the placeholders of the localized substitution text.
			ButtonItem.SetDesc(parents.item_ChangePlayer, string.Format(StringData.GetStringByStrKey("IDS_MATCH_CHANGEPLAYER"), parents.pauseCount, parents.maxPauseCount));
			ButtonItem.SetActive(parents.item_ChangeCamera, state >= Match.StateType.PitchAndSteal && state <= Match.StateType.Throw);
			// Substitution is offered only in PitchAndSteal and only while pauseCount is above
			// zero.
			ButtonItem.SetActive(parents.item_ChangePlayer, parents.pauseCount > 0 && state == Match.StateType.PitchAndSteal);

			parents.Reposition();
		}

		public void Execute() {}

		public void Exit()
		{
			if(null != parents)
			{
				parents.SetInactiveAll();
				parents.Reposition();
			}
		}
		#endregion
	}

	public class VersusView : IState
	{
		public MatchGameMenuUI parents;

		public VersusView(MatchGameMenuUI _parents) { parents = _parents; }

		#region - IState member -
		public void Enter()
		{
			if(null == parents)
				return;

			Match.StateType state = parents.gameMgr.GetGameState();

			// Refresh shows the substitution button, and the SetActive below hides it again, so
			// spectators never see it.
			ButtonItem.Refresh(parents.item_ReserveManual, true, state != Match.StateType.PitchAndSteal ? parents.item_ReserveManual.IsReservation : false);
			ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
			ButtonItem.Refresh(parents.item_ChangePlayer, true, false);
			
			ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
			ButtonItem.SetActive(parents.item_ChangeCamera, state >= Match.StateType.PitchAndSteal && state <= Match.StateType.Throw);
			ButtonItem.SetActive(parents.item_ChangePlayer, false);

			parents.Reposition();
		}

		public void Execute() {}

		public void Exit()
		{
			if(null != parents)
			{
				parents.SetInactiveAll();
				parents.Reposition();
			}
		}
		#endregion
	}

	/// <summary>
	/// Network simulation: only the time button is shown.
	/// </summary>
	public class VersusAI : IState
	{
		public MatchGameMenuUI parents;

		public VersusAI(MatchGameMenuUI _parents) { parents = _parents; }

		#region - IState member -
		public void Enter()
		{
			if(null == parents)
				return;

			Match.StateType state = parents.gameMgr.GetGameState();

			ButtonItem.Refresh(parents.item_Time, true, false);

			parents.Reposition();
		}

		public void Execute() {}

		public void Exit()
		{
			if(null != parents)
			{
				parents.SetInactiveAll();
				parents.Reposition();
			}
		}
		#endregion
	}

	/// <summary>
	/// Home run modes: only the time button.
	/// </summary>
	public class HRMode : IState
	{
		public MatchGameMenuUI parents;

		public HRMode(MatchGameMenuUI _parents) { parents = _parents; }

		#region - IState member -
		public void Enter()
		{
			if(null == parents)
				return;

			ButtonItem.Refresh(parents.item_Time, true, false);
						
			parents.Reposition();
		}

		public void Execute() {}

		public void Exit()
		{
			if(null != parents)
			{
				parents.SetInactiveAll();
				parents.Reposition();
			}
		}
		#endregion
	}

	/// <summary>
	/// Tutorial and turn-versus modes: camera and time buttons, without reservations.
	/// </summary>
	public class Tutorial : IState
	{
		public MatchGameMenuUI parents;

		public Tutorial(MatchGameMenuUI _parents) { parents = _parents; }

		#region - IState member -
		public void Enter()
		{
			if(null == parents)
				return;

			Match.StateType state = parents.gameMgr.GetGameState();

			ButtonItem.Refresh(parents.item_ChangeCamera, true, false);
			ButtonItem.Refresh(parents.item_Time, true, false);
			
			ButtonItem.SetDesc(parents.item_ChangeCamera, parents.camNO);
			ButtonItem.SetActive(parents.item_ChangeCamera, state >= Match.StateType.PitchAndSteal && state <= Match.StateType.Throw);
			
			parents.Reposition();
		}

		public void Execute() {}

		public void Exit()
		{
			if(null != parents)
			{
				parents.SetInactiveAll();
				parents.Reposition();
			}
		}
		#endregion
	}
	#endregion

	#region - variables -
	/// <summary>
	/// Grid that lays out the buttons; Reposition re-lays it after every visibility change.
	/// </summary>
	[SerializeField]
	private UIGrid grid_Root;

	[SerializeField]
	private ButtonItem item_ReserveSimul;
	[SerializeField]
	private ButtonItem item_ReserveView;
	[SerializeField]
	private ButtonItem item_ReserveManual;
	[SerializeField]
	private ButtonItem item_ChangeCamera;
	[SerializeField]
	private ButtonItem item_ChangePlayer;
	[SerializeField]
	private ButtonItem item_Time;

	/// <summary>
	/// Hooks for outside listeners; OnTime and OnPlayerChange invoke onTime and onPlayerChange when
	/// set.
	/// </summary>
	public System.Action		onReserve_Simul;
	public System.Action		onReserve_View;
	public System.Action		onReserve_Manual;
	public System.Action		onTime;
	public System.Action		onCameraChange;
	public System.Action		onPlayerChange;
	#endregion

	#region - property -
	/// <summary>
	/// Created in Init; OnEnter and OnUpdate skip it while it is null.
	/// </summary>
	private TStateManager<ButtonState>		stateMgr { get; set; }

	/// <summary>
	/// Every access goes through the Match singleton, so gameMgr must exist before Init or any
	/// state Enter runs.
	/// </summary>
	private Match.GameManager				gameMgr	{ get { return Match.Instance.gameMgr; } }

	private Match.GameInterface				gameInterface { get { return gameMgr.gameInterface; } }

	private Match.PlayModuleType			currModuleType { get { return gameMgr.curModuleType; } }

	/// <summary>
	/// Recomputed on each read, so it reflects the camera active at that moment.
	/// </summary>
	private string							camNO { get { return GetCameraNO(); } }

	//교체 카운트
	private int pauseCount
	{
		get
		{
			// Reads the substitution count of the side flagged as the local team: away when away
			// is local, otherwise home.
			return !gameMgr.awayTeam.isMyTeam ? gameMgr.homeTeam.pauseCount : gameMgr.awayTeam.pauseCount;
		}
	}

	//최대 교체 카운트
	private int maxPauseCount
	{
		get
		{
			// Upper limit of substitutions, read from the common game table.
			return GameCommonTBL.GetData(GameCommonData.PVPSubstitueLimitCount);
		}
	}
	#endregion

	#region - methods -
	/// <summary>
	/// api
	/// </summary>
	public override void Init()
	{
		base.Init();

		stateMgr = new TStateManager<ButtonState>();

		// Buttons start hidden until OnEnter enters a state.
		SetInactiveAll();

		Match.PlayModuleType gameModuleType = currModuleType;

		// Single and SingleView share a state set, and GetState picks Manual or View by module
		// type. Module types not listed here register no state.
		switch (gameModuleType)
		{
			case Match.PlayModuleType.Single:
			case Match.PlayModuleType.SingleView:
				stateMgr.Add(ButtonState.Manual, new SingleManual(this));
				stateMgr.Add(ButtonState.View, new SingleView(this));
				break;

			case Match.PlayModuleType.SingleAI:
				stateMgr.Add(ButtonState.Simulation, new SingleAI(this));
				break;

			case Match.PlayModuleType.Network:
			case Match.PlayModuleType.NetworkView:
				stateMgr.Add(ButtonState.Manual, new VersusManual(this));
				stateMgr.Add(ButtonState.View, new VersusView(this));
				break;

			case Match.PlayModuleType.NetworkAI:
				stateMgr.Add(ButtonState.Simulation, new VersusAI(this));
				break;

			case Match.PlayModuleType.TurnVersus:
			case Match.PlayModuleType.Tutorial:
				stateMgr.Add(ButtonState.Manual, new Tutorial(this));
				break;

			case Match.PlayModuleType.HomerunDerby:
			case Match.PlayModuleType.HomerunMode:
				stateMgr.Add(ButtonState.Manual, new HRMode(this));
				break;
		}

		// All three reserve buttons get the same text, looked up by number.
		ButtonItem.SetDesc(item_ReserveSimul, 910043);
		ButtonItem.SetDesc(item_ReserveView,  910043);
		ButtonItem.SetDesc(item_ReserveManual,910043);

		// Clears the manual reservation whenever the game interface raises this event.
		gameInterface.AddDelegate("onChangeSimulModule", OnChangeSimulModule);
	}

	/// <summary>
	/// Forces the grid to lay out its children now, after buttons have been shown or hidden.
	/// </summary>
	private void Reposition()
	{
		if (grid_Root != null)
		{
			grid_Root.repositionNow = true;
			grid_Root.Reposition();
		}
	}

	/// <summary>
	/// Network, HomerunDerby, Tutorial and every other unlisted type fall to Manual, matching the
	/// Manual key Init registers for them.
	/// </summary>
	private ButtonState GetState()
	{
		switch (currModuleType)
		{
			case Match.PlayModuleType.SingleAI:
			case Match.PlayModuleType.NetworkAI: return ButtonState.Simulation;
			case Match.PlayModuleType.SingleView:
			case Match.PlayModuleType.NetworkView: return ButtonState.View;
			case Match.PlayModuleType.Network:
			default: return ButtonState.Manual;
		}
	}

	/// <summary>
	/// Hides every button, including the camera and substitution buttons, then re-lays the grid.
	/// </summary>
	private void SetInactiveAll()
	{
		ButtonItem.SetActive(item_ReserveSimul, false);
		ButtonItem.SetActive(item_ReserveView, false);
		ButtonItem.SetActive(item_ReserveManual, false);
		ButtonItem.SetActive(item_ChangeCamera, false);
		ButtonItem.SetActive(item_ChangePlayer, false);
		ButtonItem.SetActive(item_Time, false);

		Reposition();
	}

	private string GetCameraNO()
	{
		// The camera index is zero-based, so 1 is added. Index 2 shows "3". Index 10 gives 11,
		// which is not below 11, so the string looked up by number is shown instead of a digit.
		int cameraNumber = gameMgr.gameCamera.curCameraNO + 1;
		return cameraNumber < 11 ? cameraNumber.ToString() : Manage.Utility.GetString(910082);
	}
	#endregion

	#region - callback methods -
	/// <summary>
	/// Forwards to onTime only when a listener is attached.
	/// </summary>
	public void OnTime()
	{
		if (onTime != null)
			onTime.Invoke();
	}

	/// <summary>
	/// 시뮬레이션(Simulation) 예약
	/// </summary>
	public void OnReserve_Simul()
	{
		//예약중 수동(Manual) or 관전(View) 예약은 Off
		item_ReserveManual.OnReserve(false);
		// The other two markers are cleared first, so at most one reservation marker is lit
		// afterwards.
		item_ReserveView.OnReserve(false);

		// A second press cancels. If the marker is lit, it is turned off and the pending module
		// change is cancelled. Otherwise the marker lights unless the phase is BatterAdmission,
		// and simulation mode is requested even when the marker stays off.
		if (item_ReserveSimul.IsReservation)
		{
			item_ReserveSimul.OnReserve(false);
			gameInterface.OnCancleModuleChange();
		}
		else
		{
			item_ReserveSimul.OnReserve(gameMgr.GetGameState() != Match.StateType.BatterAdmission);
			gameInterface.OnSimulataionMode(true);
		}
	}

	/// <summary>
	/// 관전(View) 예약
	/// </summary>
	public void OnReserve_View()
	{
		bool bSimul = false;

		//예약중 수동(Manual) or 시뮬레이션(Simulation) 예약은 Off
		item_ReserveManual.OnReserve(false);
		item_ReserveSimul.OnReserve(false);
		
		if (item_ReserveView.IsReservation)
		{
			item_ReserveView.OnReserve(false);
			gameInterface.OnCancleModuleChange();
		}
		else
		{
			// In a local game the marker stays off during PitchAndSteal but the view request is
			// still sent; in a non-local game the marker always lights.
			bSimul = gameMgr.isLocalGame ? gameMgr.GetGameState() != Match.StateType.PitchAndSteal : true;
			item_ReserveView.OnReserve(bSimul);

			gameInterface.OnViewMode(true);
		}
	}

	/// <summary>
	/// 수동(Manual) 예약
	/// </summary>
	public void OnReserve_Manual()
	{
		bool bSimul = false;

		//예약중 시뮬레이션(Simulation) or 관전(View) 예약은 Off
		item_ReserveView.OnReserve(false);
		item_ReserveSimul.OnReserve(false);

		if(item_ReserveManual.IsReservation)
		{
			item_ReserveManual.OnReserve(false);
			gameInterface.OnCancleModuleChange();
		}
		else
		{
			// Same rule as the view reservation: in a local game the marker is off during
			// PitchAndSteal, and in a non-local game it is always on.
			bSimul = gameMgr.isLocalGame ? gameMgr.GetGameState() != Match.StateType.PitchAndSteal : true;
			item_ReserveManual.OnReserve(bSimul);

			gameInterface.OnManualMode(true);
		}
	}

	/// <summary>
	/// 카메라 변경
	/// </summary>
	public void OnCameraChagne()
	{
		// The camera switches first, so the label reads the new camera number.
		gameInterface.OnViewCamChange();
		ButtonItem.SetDesc(item_ChangeCamera, camNO);
	}

	/// <summary>
	/// 선수 교체
	/// </summary>
	public void OnPlayerChange()
	{
		if (onPlayerChange != null)
			onPlayerChange.Invoke();
	}

	/// <summary>
	/// 전략변경(수동(Manual) or 시뮬레이션(Simulation)) 시 수동(manual) 예약 초기화
	/// </summary>
	private void OnChangeSimulModule(object[] args)
	{
		// Only the manual marker is cleared; simulation and view markers are left as they are.
		item_ReserveManual.OnReserve(false);
	}
	#endregion

	#region - Match.IGameStateUI member -
	/// <summary>
	/// State Manager Methods
	/// </summary>
	public void OnEnter(Match.StateType state)
	{
		// Visibility is decided first, and a button state is entered only when isActive then reads
		// true, so a hidden menu does not refresh its buttons.
		SetActive(state);

		if (isActive)
		{
			if (stateMgr != null)
				stateMgr.ChangeState(GetState(), true);
		}
	}

	public void OnUpdate(Match.StateType state)
	{
		// Passes the per-frame update to the current button state; every state's Execute shown
		// here is empty.
		if (stateMgr != null)
			stateMgr.Update();
	}

	/// <summary>
	/// Nothing to undo on phase exit; buttons are hidden by state Exit or by the next OnEnter.
	/// </summary>
	public void OnExit(Match.StateType state) { }

	/// <summary>
	/// Maps a match phase to menu visibility; phases not listed leave bActive false and hide the
	/// menu.
	/// </summary>
	public void SetActive(Match.StateType state)
	{
		bool bActive = false;

		switch(state)
		{
			case Match.StateType.BatterAdmission:
			case Match.StateType.TurnEnd:
			case Match.StateType.Score:
			case Match.StateType.ChangePlayer:
				// Between plays, the menu appears only in SingleAI or NetworkAI modes and only
				// when the game is not a network game; for example, SingleAI offline shows it at
				// BatterAdmission.
				bActive = (currModuleType == Match.PlayModuleType.SingleAI || currModuleType == Match.PlayModuleType.NetworkAI) && !gameMgr.isNetworkGame;
				break;

			case Match.StateType.PlayerStatusView:
			case Match.StateType.ThrowEnd:
			case Match.StateType.HomeRun:
			case Match.StateType.ChangeInning:
			case Match.StateType.ChangeInningEnd:
				bActive = false;
				break;

			case Match.StateType.PitchAndSteal:
				bActive = true;
				break;

			case Match.StateType.ThrowWait:
			case Match.StateType.ThrowStart:
			case Match.StateType.Throw:
				// During the throw phases, every module except NetworkAI shows the menu.
				bActive = currModuleType != Match.PlayModuleType.NetworkAI;
				break;

			case Match.StateType.Hold:
			case Match.StateType.Hit:
			case Match.StateType.Control:
			case Match.StateType.ControlEnd:
				// During ball play, only non-network games show the menu.
				bActive = !gameMgr.isNetworkGame;
				break;
		}

		// Hands the decision to the bool overload, which is not defined in this class.
		SetActive(bActive);
	}
	#endregion
}
