/*
 * Shows the home-run derby buff slots during the match states listed in SetActive. Entering
 * MatchInfo fills up to four GameHRModeBuffItem slots from HomerunBuffItemTBL, marks each slot as
 * owned when the matching entry in hrInfo.buffs is non-null, then repositions the grid. A
 * CMD_BULLS_EYE_OFF command, registered in Init, disables the slot whose buffID is 2. Game and
 * data access both go through Instance, so Init needs gameMgr to exist already.
 */
using Match;
using System;
using UnityEngine;
using Unit;
using Manage;

public class GameHRModeBuffUI : UIBase, IGameStateUI
{
    #region static const
    #endregion

    #region inspector setting
    [SerializeField]
    private UIGrid              grid_Object;
    [SerializeField]
    private GameHRModeBuffItem[]   item_Buffs;
    #endregion

    #region proeprty
    GameManager gameMgr
    {
        get { return Instance.gameMgr; }
    }

    DataManager dataMgr
    {
        get { return Instance.dataMgr; }
    }

    HRModeInfo hrInfo
    {
        get { return dataMgr.hrDerby.hrInfo; }
    }
    #endregion

    #region IGameUserInterface

    public override void Init()
    {
        base.Init();

        // OnShield will run for each CMD_BULLS_EYE_OFF sent through gameInterface after this
        // registration.
        gameMgr.gameInterface.AddDelegate(GameConst.CMD_BULLS_EYE_OFF, OnShield);
    }

	public void Apply()
	{
        if (item_Buffs != null)
        {
            if (item_Buffs.Length > 0)
            {
                // The slot index is also the table key, and the loop stops at whichever is
                // smaller: the slot array length or four. With six slots, only slots 0 to 3 are
                // refreshed and the others keep their earlier state.
                for (int i = 0; i < item_Buffs.Length && i < 4; ++i)
                {
                    HomerunBuffItemData item = HomerunBuffItemTBL.GetData(i);

                    // hrInfo.buffs can be shorter than the slots. With two buffs, slots 0 and 1
                    // show whether their entry is non-null, and slots 2 and 3 are set to not
                    // owned.
                    if (i < hrInfo.buffs.Count)
                    {
                        item_Buffs[i].Set(item, (hrInfo.buffs[i] != null));
                    }
                    else
                    {
                        item_Buffs[i].Set(item, false);
                    }
                }
            }

            if (grid_Object != null)
            {
                grid_Object.Reposition();
            }
        }

        // This line also runs when item_Buffs is null, so every Apply call ends with the panel
        // hidden.
        SetActive(false);
	}
    #endregion

    #region private
    /// <summary>
    /// Walks the grid's children in order and disables only the first GameHRModeBuffItem whose
    /// buffID is 2. Children without that component, and any later matches, are left untouched.
    /// </summary>
    void OnShield(params object[] args)
    {
        if (grid_Object != null)
        {
            for (int i = 0; i < grid_Object.transform.childCount; ++i)
            {
                Transform trans = grid_Object.transform.GetChild(i);

                if (trans != null)
                {
                    GameHRModeBuffItem item = trans.GetComponent<GameHRModeBuffItem>();

                    if (item != null)
                    {
                        if (item.buffID == 2)
                        {
                            item.SetEnable(false);
                            return;
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region IGameStateUI
    public void OnEnter(StateType state)
    {
        SetActive(state);
        if (isActive)
        {
            if (state == StateType.MatchInfo)
            {
                Apply();
            }
        }
    }

    public void OnUpdate(StateType state)
    {
    }

    public void OnExit(StateType state)
    {
    }

    public void SetActive(StateType state)
    {
        bool isShow = false;
        // A state not named in the switch leaves isShow false and hides the panel. In Hit, the
        // panel stays visible unless the hit was a home run.
        switch (state)
        {
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.ThrowEnd:
            case StateType.PitchAndSteal:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.TurnEnd:
                isShow = true;
                break;
            case StateType.MatchInfo:
                isShow = true;
                break;
            case StateType.Hit:
                isShow = (gameMgr.gameInfo.hitResult != HitResult.Homerun);
                break;
        }

        SetActive(isShow);
    }
    #endregion
}
