/*
 * Shows the fielder's throw-target buttons while the local player's team defends in the Control
 * state. Each button handler passes a base to gameInterface.OnThrow, with the relay button sending
 * BaseType.Max. OnEnter sets visibility through SetActive and then hides the relay button during a
 * steal.
 */
using UnityEngine;

public class MatchThrowControlUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UIButton button_Throw_FB;
    [SerializeField] private UIButton button_Throw_SB;
    [SerializeField] private UIButton button_Throw_TB;
    [SerializeField] private UIButton button_Throw_HB;
    [SerializeField] private UIButton button_Relay;
    [SerializeField] private Unit.StringUIs unit_StaticString;

    private Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    
    private Match.GameInterface gameInterface
    {
        get { return gameMgr.gameInterface; }
    }

    private PlayerManager playerMgr
    {
        get { return gameMgr.playerMgr; }
    }

    /// <summary>
    /// True only when a steal is in progress and the defending team is the local player's; a steal
    /// while the opponent defends gives false.
    /// </summary>
    private bool isSteal
    {
        get { return gameMgr.gameInfo.isSteal && gameMgr.defenseTeam.isMyTeam; }
    }

    #region UIBase members

    public override void Init()
    {
        base.Init();

        SetStrings();
    }

    public override void Clear()
    {
        button_Throw_FB = null;
        button_Throw_SB = null;
        button_Throw_TB = null;
        button_Throw_HB = null;
        button_Relay = null;

        base.Clear();
    }

    // text 셋팅
    private void SetStrings()
    {
        // Writes slots 0 to 4 of unit_StaticString, one text number each.
        Unit.StringUIs.SetLabel(unit_StaticString, 0, 910030);
        Unit.StringUIs.SetLabel(unit_StaticString, 1, 910033);
        Unit.StringUIs.SetLabel(unit_StaticString, 2, 910034);
        Unit.StringUIs.SetLabel(unit_StaticString, 3, 910035);
        Unit.StringUIs.SetLabel(unit_StaticString, 4, 910036);
    }

    #endregion UIBase members

    #region Interaction

    public void OnThrow_FB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_1);
    }

    public void OnThrow_SB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_2);
    }

    public void OnThrow_TB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_3);
    }

    public void OnThrow_HB()
    {
        gameInterface.OnThrow(Match.BaseType.Base_H);
    }

    public void OnRelay()
    {
        // Sends BaseType.Max rather than one of the four bases the other buttons use.
        gameInterface.OnThrow(Match.BaseType.Max);
    }

    #endregion

    #region IGameStateUI interface

	public void OnEnter(Match.StateType state)
	{
        SetActive(state);

		// Runs after SetActive, so the relay button is toggled only while the panel shows; during
		// a steal it is hidden.
		if (isActive && null != button_Relay)
		{
            UIUtil.SetActive(button_Relay, !isSteal);
		}
	}

	public void OnUpdate(Match.StateType state)
	{
		
	}

	public void OnExit(Match.StateType state)
	{
		
	}

	public void SetActive(Match.StateType state)
	{
		bool isActive = false;
		// Hidden outside Control. Inside Control, auto throw or a manual game keeps it hidden
		// before the defense check, so it shows only when neither is set and the local team
		// defends.
		if (Match.StateType.Control == state)
		{
			if (gameMgr.isAutoThrow)
			{
				isActive = false;
			}
			else if (gameMgr.isManualGame)
			{
				isActive = false;
			}
			else if (gameMgr.defenseTeam.isMyTeam)
			{
				isActive = true;
			}
		}

		base.SetActive(isActive);
	}

	#endregion
}
