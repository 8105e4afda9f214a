/*
 * Places a single reusable exclamation or question mark effect over a player during a match. Init
 * creates one instance of each prefab, hides it, and registers OnShowError with the game interface
 * under the name "OnShowError". Callers raise that event with a player, a MarkType and a ShowType,
 * and OnShow moves the matching instance onto that player's pitcher or defender root. OnEnter
 * hides both marks again when a new setup or turn state begins.
 */
using UnityEngine;


public class GameErrorUI : UIBase, Match.IGameStateUI
{
    // 실수 마크 (이펙트 프리팹은 실수 마크와 물음표 마크 두개.)
    public enum MarkType
    {
        Exclamation = 0,
        Question,
    }

    // 표시방식
    public enum ShowType
    {
        Pitcher = 0,
        Defender,
    }

    [SerializeField] private GameObject prefab_Exclamation;
    [SerializeField] private GameObject prefab_Question;

    /// <summary>
    /// One instance per mark type; showing a mark again moves this same object, so at most one of
    /// each is on screen.
    /// </summary>
    private GameObject eff_Exclamation;
    private GameObject eff_Question;

    #region Var Get

    Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    #endregion Var Get

    #region UIBase

    public override void Init()
    {
        base.Init();

        if (null != prefab_Exclamation)
        {
            eff_Exclamation = Instantiate(prefab_Exclamation) as GameObject;
        }

        if (null != prefab_Question)
        {
            eff_Question = Instantiate(prefab_Question) as GameObject;
        }
        
        if (null != eff_Exclamation)
            UIUtil.SetActive(eff_Exclamation, false);

        if (null != eff_Question)
            UIUtil.SetActive(eff_Question, false);

        // 표시
        gameMgr.gameInterface.AddDelegate("OnShowError", OnShowError);
    }

    #endregion

    #region MyRegion

	public void OnShow(Match.Player player, MarkType markType, ShowType showType)
	{
		// Stays null if the chosen root is missing; the mark is then parented to the scene root
		// instead of to the player.
		Transform dad = null;

		// 배치
		if (showType == ShowType.Pitcher)
		{
			dad = player.pitchBadRoot != null ? player.pitchBadRoot.transform : null;
		}
		else if (showType == ShowType.Defender)
		{
			dad = player.defenderBadRoot != null ? player.defenderBadRoot.transform : null;
		}

		// 실수
		if( markType == MarkType.Exclamation)
		{
			if( null != eff_Exclamation)
			{
				eff_Exclamation.transform.parent = dad;
				// Zero position and unit scale put the mark at the root's origin whatever its
				// previous parent was.
				eff_Exclamation.transform.localPosition = Vector3.zero;
				eff_Exclamation.transform.localScale = Vector3.one;
				UIUtil.SetActive(eff_Exclamation, true);
			}
		}
		else if (markType == MarkType.Question) // 물음
		{
			if (null != eff_Question)
			{
				eff_Question.transform.parent = dad;
				eff_Question.transform.localPosition = Vector3.zero;
				eff_Question.transform.localScale = Vector3.one;
				UIUtil.SetActive(eff_Question, true);
			}
		}
	}
	
    // 표시 한다
    public void OnShowError(object[] args)
    {
        if (null == args)
            return;

        // Expects args as {player, MarkType, ShowType}; a non-player first element is ignored,
        // while fewer than three elements throws.
        Match.Player player = args[0] as Match.Player;

        if (null == player)
            return;
        
        // 마크
        MarkType markType = (MarkType)args[1];

        // 표시 위치
        ShowType showType = (ShowType)args[2];

        OnShow(player, markType, showType);
    }

    #endregion

    #region IGameStateUI interface

    public void OnEnter(Match.StateType state)
	{
        SetActive(state);

        // isActive is the value SetActive just applied; the listed states start a new setup or
        // turn, so marks left from the previous play are cleared there.
        if (isActive)
        {
            switch (state)
            {
                case Match.StateType.StartWait:
                case Match.StateType.Wait:
                case Match.StateType.MatchInfo:
                case Match.StateType.AttackLineupInfo:
                case Match.StateType.DefenseLineupInfo:
                case Match.StateType.PitcherAdmission:
                case Match.StateType.BatterAdmission:
                case Match.StateType.PitchAndSteal:
                case Match.StateType.ThrowWait:
                case Match.StateType.TurnEnd:
                    // 실수 하나? 
                    UIUtil.SetActive(eff_Exclamation, false);

                    // 물음표 하나?
                    UIUtil.SetActive(eff_Question, false);
                    break;
                default:
                    break;
            }
        }
	}

	public void OnUpdate(Match.StateType state)
	{
	
	}

	public void OnExit(Match.StateType state)
	{

	}

	/// <summary>
	/// Visible in every listed state; only states that fall to default hide it.
	/// </summary>
	public void SetActive(Match.StateType state)
	{
		bool bActive = false;
		switch (state)
		{
			case Match.StateType.None:
			case Match.StateType.StartWait:
			case Match.StateType.Wait:
			case Match.StateType.MatchInfo:
			case Match.StateType.AttackLineupInfo:
			case Match.StateType.DefenseLineupInfo:
			case Match.StateType.PitcherAdmission:
			case Match.StateType.BatterAdmission:
			case Match.StateType.PlayerStatusView:
			case Match.StateType.PitchAndSteal:
			case Match.StateType.ThrowWait:
			case Match.StateType.ThrowStart:
			case Match.StateType.Throw:
			case Match.StateType.Hit:
			case Match.StateType.ThrowEnd:
			case Match.StateType.Hold:
			case Match.StateType.Control:
			case Match.StateType.ControlEnd:
			case Match.StateType.TurnEnd:
			case Match.StateType.HomeRun:
			case Match.StateType.Score:
			case Match.StateType.ChangeInning:
			case Match.StateType.ChangeInningEnd:
			case Match.StateType.ChangePlayer:
			case Match.StateType.Pause:
			case Match.StateType.GameEnd:
			case Match.StateType.GameExit:
				bActive = true;
				break;
			default:
				break;
		}
		
		base.SetActive(bActive);
	}

	#endregion
}
