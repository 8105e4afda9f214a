/*
 * Turns the run-control buttons into runner commands for the match. Each Go handler calls
 * gameInterface.OnRun with a base and true, each Back handler calls it with a base and false, and
 * the All pair calls OnRunAll with the same flag. The panel is visible only during the Control
 * state of a manual game where the local team bats and automatic running is off; in every other
 * case it is hidden.
 */
using UnityEngine;

public class MatchRunControlUI : UIBase, Match.IGameStateUI
{
	#region member variable
	[SerializeField] private UIButton button_GoBase_FB;
	[SerializeField] private UIButton button_GoBase_SB;
	[SerializeField] private UIButton button_GoBase_TB;
	[SerializeField] private UIButton button_GoBase_HB;

	[SerializeField] private UIButton button_BackBase_FB;
	[SerializeField] private UIButton button_BackBase_SB;
	[SerializeField] private UIButton button_BackBase_TB;

	[SerializeField] private UIButton button_GoBase_All;
	[SerializeField] private UIButton button_BackBase_All;
	
	/// <summary>
	/// Holds the static button captions; SetStrings fills six of its entries from numeric string
	/// IDs during Init.
	/// </summary>
	[SerializeField] private Unit.StringUIs unit_StaticString = new Unit.StringUIs(7);
	#endregion
	
	#region properties
	/// <summary>
	/// Each access goes through the Match singleton, so these properties work only while a match
	/// instance and its game manager exist.
	/// </summary>
	private Match.GameManager gameMgr
	{
		get{ return Match.Instance.gameMgr; }
	}

	private Match.GameInterface gameInterface
	{
		get{ return gameMgr.gameInterface; }
	}

	private PlayerManager playerMgr
	{
		get{ return gameMgr.playerMgr; }
	}
	
	public override void Init()
	{
		base.Init();
		SetStrings();
	}
	
	public override void Clear()
	{
		button_GoBase_FB	= null;
		button_GoBase_SB	= null;
		button_GoBase_TB	= null;
		
		button_BackBase_FB	= null;
		button_BackBase_SB	= null;
		button_BackBase_TB	= null;
		
		button_GoBase_All	= null;
		button_BackBase_All = null;

		base.Clear();
	}

	private void SetStrings()
	{
		Unit.StringUIs.SetLabel(unit_StaticString, Unit.ID.START,			910033);
		Unit.StringUIs.SetLabel(unit_StaticString, Unit.ID.ONE,				910034);
		Unit.StringUIs.SetLabel(unit_StaticString, Unit.ID.TWO,				910035);
		Unit.StringUIs.SetLabel(unit_StaticString, Unit.ID.THREE,			910036);
		Unit.StringUIs.SetLabel(unit_StaticString, Unit.ID.HOMERUN_HOME,	910031);
		Unit.StringUIs.SetLabel(unit_StaticString, Unit.ID.ALL,				910032);
	}

	public void OnGoBase_SB()
	{
		gameInterface.OnRun(Match.BaseType.Base_2, true);
	}
	
	public void OnGoBase_TB()
	{
		gameInterface.OnRun(Match.BaseType.Base_3, true);
	}
	
	public void OnGoBase_HB()
	{
		gameInterface.OnRun(Match.BaseType.Base_H, true);
	}
	
	public void OnBackBase_FB()
	{
		gameInterface.OnRun(Match.BaseType.Base_1, false);
	}
	
	public void OnBackBase_SB()
	{
		gameInterface.OnRun(Match.BaseType.Base_2, false);
	}
	
	public void OnBackBase_TB()
	{
		gameInterface.OnRun(Match.BaseType.Base_3, false);
	}
	
	public void OnGoBase_All()
	{
		gameInterface.OnRunAll(true);
	}
	
	public void OnBackBase_All()
	{
		gameInterface.OnRunAll(false);
	}
	#endregion

	#region IGameStateUI
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
	}
	
	public void OnUpdate(Match.StateType state)
	{
	}
	
	public void OnExit(Match.StateType state)
	{
	}

	/// <summary>
	/// Called from OnEnter; any state other than Control, or any failed condition, hides the panel.
	/// </summary>
	public void SetActive(Match.StateType state)
	{
		bool isActive = false;

		if(state == Match.StateType.Control)
		{
			// All three conditions must hold, so an auto-running manual game still hides the
			// buttons even when the local team bats.
			if( (gameMgr.isManualGame) && (gameMgr.attackTeam.isMyTeam) && (!gameMgr.isAutoRunning) )
				isActive = true;
		}

		SetActive(isActive);
	}
	#endregion
}
