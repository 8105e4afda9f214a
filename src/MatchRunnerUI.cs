/*
 * Hosts the match HUD pieces for the batting side. Init loads the steal control, run control and
 * minimap prefabs into fixed slots and registers each loaded UI that implements IGameStateUI in
 * one GameStateUI collection. State callbacks reach this object first. OnEnter sets its own
 * visibility and forwards to the children only when visible, while OnUpdate and OnExit are
 * forwarded regardless.
 */
using UnityEngine;

public class MatchRunnerUI : UIManager, Match.IGameStateUI
{
	#region member variable
	private Match.GameStateUI stateUIs { get; set; }

	[HideInInspector]
	public MatchBaseControlUI stealCtrlUI { get; private set; }
	
	[HideInInspector]
	public MatchRunControlUI runCtrlUI { get; private set; }

	[HideInInspector]
	public MatchMinimapUI minimapUI { get; private set; }
	
	private enum MatchUI
	{
		StealControl	= 0,
		RunControl		= 1,
		Minimap			= 2,
		Max				= 3,
	}
	#endregion
	
	#region properties
	private Match.GameManager gameMgr
	{
		get{ return Match.Instance.gameMgr; }
	}
	
	private Match.GameInfo gameInfo
	{
		get{ return gameMgr.gameInfo; }
	}
	
	private Match.GameInterface gameInterface
	{
		get{ return gameMgr.gameInterface; }
	}
	#endregion

	#region init clear method
	public override void Init()
	{
		// The collection must exist before the LoadUI calls below, because LoadUI skips
		// registration while stateUIs is null.
		stateUIs = new Match.GameStateUI();
		// Three equals MatchUI.Max, the number of slot indexes used by the LoadUI calls below.
		NewBases(3);

		base.Init();

		stealCtrlUI	= LoadUI<MatchBaseControlUI>(MatchUI.StealControl,	"Prefabs/minigame/common/MatchControlThrow");
		runCtrlUI	= LoadUI<MatchRunControlUI>( MatchUI.RunControl,	"Prefabs/minigame/common/MatchControlRun");
		
		minimapUI	= LoadUI<MatchMinimapUI>(	MatchUI.Minimap,		"Prefabs/common/MatchMinimap");
	}
	
	public override void Clear()
	{
		stateUIs.Clear();
		stateUIs	= null;
		stealCtrlUI	= null;
		runCtrlUI	= null;
		minimapUI	= null;

		base.Clear();
	}
	#endregion
	
	#region protected method
	private T LoadUI<T>(MatchUI type, string path) where T : UIBase
	{
		// The enum value becomes the slot index; a null result is returned unregistered.
		T ui = this.Active<T>( (int)type, new UIResc(path), null, true, false);
		if(ui != null)
		{
			Match.IGameStateUI iface = ui.GetComponent<Match.IGameStateUI>();
			if(iface != null && stateUIs != null)
				stateUIs.Add(iface);
		}
		return ui;
	}
	#endregion

	#region IGameStateUI
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);

		// While hidden, the children receive no OnEnter for this state.
		if(!isActive)
			return;

		if(stateUIs != null)
			stateUIs.OnEnter(state);
	}
	
	public void OnUpdate(Match.StateType state)
	{
		if(stateUIs != null)
			stateUIs.OnUpdate(state);
	}
	
	public void OnExit(Match.StateType state)
	{
		if(stateUIs != null)
			stateUIs.OnExit(state);
	}

	public void SetActive(Match.StateType state)
	{
		bool isActive = false;
		
		switch(state)
		{
		case Match.StateType.PitchAndSteal:
		case Match.StateType.ThrowWait:
		case Match.StateType.ThrowStart:
		case Match.StateType.Throw:
		case Match.StateType.Hit:
		case Match.StateType.ThrowEnd:
		case Match.StateType.Control:
		case Match.StateType.ControlEnd:
		
		case Match.StateType.TurnEnd:
			// Every listed state shows the runner only when the attacking team is the local team;
			// unlisted states such as Hold leave it hidden.
			isActive = gameMgr.attackTeam.isMyTeam;
			break;
		}
		
		SetActive(isActive);
	}	
	#endregion
}
