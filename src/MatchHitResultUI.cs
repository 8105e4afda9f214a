/*
 * Shows the outcome of a turn, such as a strikeout, homerun or safe steal, with an optional
 * running-count line for the player. Init registers OnTurnResult with the game interface, and each
 * event carries the result and the player. Set then fills every result item and, for strikeouts in
 * manual or view games, shows a swinging or looking marker. Entering PitchAndSteal clears the
 * items and markers, and the entered state decides whether the panel is visible.
 */
using UnityEngine;

public class MatchHitResultUI : UIBase, Match.IGameStateUI
{
    [SerializeField]
    MatchHitResultItem[] item_Results;

    [SerializeField]
    GameObject object_PStrike;

    [SerializeField]
    GameObject object_Looking;

    [SerializeField]
    Unit.StringUIs unit_Strings;

    /// <summary>
    /// Last result passed to the items; Reset puts Match.TurnResult.Max here to mean no result.
    /// </summary>
    Match.TurnResult currResult { get; set; }

    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public override void Init()
    {
        base.Init();

        // From here on, each OnTurnResult event reaches Set through this delegate.
        gameMgr.gameInterface.AttachDelegate("OnTurnResult", OnTurnResult);

        if (object_PStrike != null)
            UIUtil.SetActive(object_PStrike, false);

        if (object_Looking != null)
            UIUtil.SetActive(object_Looking, false);

        SetStrings();
    }

    void SetStrings()
    {
        // Fills string slot 0 of unit_Strings from a string-table ID.
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910370);
    }

    public void Set(Match.Player player, Match.TurnResult res, float rec)
    {
        if (item_Results != null)
        {
            currResult = res;

            for (int i = 0; i < item_Results.Length; i++)
            {
                if (item_Results[i] != null)
                {
                    // Each item is switched off, given the player and attacking team ID, then
                    // shown again according to the result.
                    item_Results[i].SetActive(false);
                    item_Results[i].Set(player, gameMgr.attackTeam.teamInfo.teamID);
                    item_Results[i].SetActive(res);
                    // The record text can be null, for example with no player, in a turn-versus
                    // game, or for a result with no count.
                    item_Results[i].SetRecord(GetRecord(player, res));
                }
            }
        }

        // Strikeout markers only appear in manual or view games; the swing flag picks swinging or
        // looking.
        if (res == Match.TurnResult.StrikeOut && (gameMgr.isManualGame || gameMgr.isViewGame))
        {
            if (gameMgr.gameInfo.isSwing)
            {
                if (object_PStrike != null)
                    UIUtil.SetActive(object_PStrike, true);
            }
            else
            {
                if (object_Looking != null)
                    UIUtil.SetActive(object_Looking, true);
            }
        }
    }

    public void Reset()
    {
        if (item_Results != null)
        {
            // Max is passed to each item as the no-result value.
            currResult = Match.TurnResult.Max;

            for (int i = 0; i < item_Results.Length; i++)
            {
                if (item_Results[i] != null)
                    item_Results[i].SetActive(currResult);
            }
        }

        if (object_PStrike != null)
            UIUtil.SetActive(object_PStrike, false);

        if (object_Looking != null)
            UIUtil.SetActive(object_Looking, false);

    }

    /// <summary>
    /// Expects args[0] to be a TurnResult and args[1] a Player; a non-Player second argument
    /// becomes null, and GetRecord then returns null.
    /// </summary>
    public void OnTurnResult(params object[] args)
    {
        if (args == null)
        {
            Debug.LogErrorFormat("Error by delegate OnTurnResult");
            return;
        }

        Match.TurnResult res = (Match.TurnResult)args[0];
        Match.Player player = args[1] as Match.Player;
        // No record value comes with the event, so 0 is always passed on.
        float rec = 0.0f;

        Set(player, res, rec); 
    }

    /// <summary>
    /// Formats a count line from the player's stored record plus one, e.g. 2 stored homeruns give
    /// the number 3.
    /// </summary>
    string GetRecord(Match.Player player, Match.TurnResult res)
    {
        if (player == null)
            return null;

        string record = null;

        // A grand slam uses the same homerun count and string as a plain homerun.
        if (res == Match.TurnResult.Grandslam)
        {
            if (!gameMgr.isNetworkGame)
            {
                int homeCnt = player.recorder.totalRecord.GetRecord(BatterRecord.Type.Homerun);
                record = Manage.Utility.GetStringFormat(910083, homeCnt + 1);
            }
        }
        else
        {
            switch (res)
            {
                case Match.TurnResult.StrikeOut:
                    {
                        // For a strikeout, the passed player's pitcher record is read, not their
                        // batting record.
                        int pokeOut = player.recorder.pitcherRecord.GetRecord(PitcherRecord.Type.PStrikeOut);
                        record = Manage.Utility.GetStringFormat(910084, pokeOut + 1);
                    }
                    break;

                case Match.TurnResult.Homerun:
                    if (!gameMgr.isNetworkGame)
                    {
                        int homeCnt = player.recorder.totalRecord.GetRecord(BatterRecord.Type.Homerun);
                        record = Manage.Utility.GetStringFormat(910083, homeCnt + 1);
                    }
                    break;

                case Match.TurnResult.Safe:
                    // Steal counts are left out of network and all-star games.
                    if (!gameMgr.isNetworkGame && !gameMgr.isAllStar)
                    {
                        int steal = player.recorder.totalRecord.GetRecord(BatterRecord.Type.StealSuccess);
                        record = Manage.Utility.GetStringFormat(910085, steal + 1);
                    }
                    break;
            }
        }

        // Turn-versus games never show a record line, whatever the result.
        if (gameMgr.isTurnVersus)
            record = null;

        return record;
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        // Reset only runs while the panel is shown.
        if (!isActive)
            return;

        if (state == Match.StateType.PitchAndSteal)
            Reset();
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        switch (state)
        {
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.PitchAndSteal:
                bActive = true;
                break;
            // TurnEnd keeps whatever visibility the previous state left.
            case Match.StateType.TurnEnd: bActive = isActive; break;
            default: bActive = false; break;
        }

        SetActive(bActive);
    }
}
