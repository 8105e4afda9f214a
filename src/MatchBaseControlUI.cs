/*
 * Shows the three base-runner items during PitchAndSteal in a manual game and routes taps on them
 * to steal or hold commands. OnEnter settles visibility through SetActive(state), then Apply binds
 * each item to a player and picks its click handler according to which team has control.
 */
using UnityEngine;

public class MatchBaseControlUI : UIBase, Match.IGameStateUI
{
    // The three runners' items, one a base as the scene wires them.
    public MatchBasePlayerItem[] item_basePlayers = new MatchBasePlayerItem[3];

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }

    public override void Clear()
    {
        // After Clear, Apply and OnStealBase see the null array and return at once.
        item_basePlayers = null;
        base.Clear();
    }

    public void Apply()
    {
        if (item_basePlayers == null)
            return;

        for (int i = 0; i < item_basePlayers.Length; i++)
        {
            if (item_basePlayers[i] != null)
            {
                // Item i shows the player at position BATTER + i, so item 0 shows BATTER itself.
                item_basePlayers[i].Apply(playerMgr.GetPlayer((E_PLAYER_POSITION)((int)E_PLAYER_POSITION.BATTER + i)));

                // If neither team has control, each item keeps whatever handler it had before.
                if (gameMgr.attackTeam.isControl)
                    item_basePlayers[i].onClickItem = OnStealBase;
                else if (gameMgr.defenseTeam.isControl)
                    item_basePlayers[i].onClickItem = OnHoldBase;
            }
        }
    }

    public void OnStealBase(E_PLAYER_POSITION playerPos)
    {
        if (item_basePlayers == null)
            return;

        // The item index is the position's numeric value minus 11. The item's isToggle state goes
        // to OnSteal together with the position.
        int pos = (int)playerPos - 11;

        if (item_basePlayers[pos] != null)
            gameInterface.OnSteal(playerPos, item_basePlayers[pos].isToggle);
    }

    public void OnHoldBase(E_PLAYER_POSITION playerPos)
    {
        // Hold requests in network games go through only when CheckAvailableHold passes; in other
        // games they always go through.
        if (gameMgr.isNetworkGame)
        {
            if (!gameMgr.gameInfo.CheckAvailableHold())
                return;
        }

        int pos = (int)playerPos - 11;

        // The same minus-11 value is cast straight to a base type.
        gameInterface.OnHold((Match.BaseType)pos);
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (!isActive)
            return;

        Apply();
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

        // The UI is visible only in PitchAndSteal during a manual game; every other case hides it.
        switch (state)
        {
            case Match.StateType.PitchAndSteal:

                if (gameMgr.isManualGame)
                    isActive = true;
                else
                    isActive = false;

                break;

            default:
                isActive = false;
                break;
        }

        SetActive(isActive);
    }
}
