/*
 * Shows the inning-change screen, visible only in the ChangeInning state. On entering that state
 * it fills in the inning number, the top or bottom half-inning marker, and the batting team's info
 * tinted with its sub color. It then shows the next three batters, starting from the team's
 * current batting order. Its fixed label text is set once in Init.
 */
using UnityEngine;
using Match;

public class GameRelayInningChangeUI : UIBase, IGameStateUI
{
    [System.Serializable]
    public class TitleGroup
    {
        public UILabel label_Inning;
        public UISprite sprite_TopInning;
        public UISprite sprite_BotInning;

        /// <summary>
        /// Each widget is optional and skipped when unassigned. At most one of the two half-inning
        /// sprites is shown, matching gameScore.inningType.
        /// </summary>
        public void Apply(GameScore gameScore)
        {
            if (label_Inning != null)
            {
                UIUtil.SetLabel(label_Inning, gameScore.inning, null);
            }
            if (sprite_TopInning != null)
            {
                UIUtil.SetActive(sprite_TopInning, (gameScore.inningType == InningType.Top));
            }
            if (sprite_BotInning != null)
            {
                UIUtil.SetActive(sprite_BotInning, (gameScore.inningType == InningType.Bottom));
            }
        }
    }

    [SerializeField]
    TitleGroup titleGroup;

    [SerializeField]
    Unit.TeamInfoUI unit_TeamInfo;

    [SerializeField]
    GameSimulCardItem[] item_NextBatters = new GameSimulCardItem[3];

    [SerializeField]
    Unit.StringUIs unit_Strings = new Unit.StringUIs(1); // attack horizontal

    GameManager gameMgr { get { return Instance.gameMgr; } }
    GameScore gameScore { get { return gameMgr.gameInfo.gameScore; } }
    Team offenceTeam { get { return gameMgr.attackTeam; } }
    
    public override void Init()
    {
        base.Init();

        SetStrings();
    }

    public void Apply()
    {
        int battingOrder;

        if (titleGroup != null)
        {
            titleGroup.Apply(gameScore);
        }

        if (unit_TeamInfo != null)
        {
            unit_TeamInfo.Apply(offenceTeam.teamInfo);
            unit_TeamInfo.SetTeamSubColorFromTeamID(offenceTeam.teamInfo.teamID, 0.4f);
        }

        // The order is read fresh on every Apply, so each entry into ChangeInning starts from the
        // team's current batter.
        battingOrder = offenceTeam.curBattingOrder;

        if (item_NextBatters != null)
        {
            // The lineup is walked in a circle. For example, starting at order 7, the three slots
            // show batters 7, 8 and then 0. Indexing relies on batters holding entries 0 through
            // 8.
            for (int i = 0; i < item_NextBatters.Length; i++)
            {
                item_NextBatters[i].Apply(offenceTeam.batters[battingOrder], false);

                battingOrder++;

                // Wraps past the ninth batter (index 8) back to the first.
                if (battingOrder > 8)
                {
                    battingOrder = 0;
                }
            }
        }
    }

    void SetStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910074);
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);

        // isActive is the base-class flag that SetActive(state) has just updated, so the data is
        // filled in only when the screen is actually shown.
        if (isActive)
        {
            Apply();
        }
    }

    public void OnUpdate(StateType state)
    {

    }

    public void OnExit(StateType state)
    {
    }

    /// <summary>
    /// ChangeInning is the only state that shows this screen; every other state hides it.
    /// </summary>
    public void SetActive(StateType state)
    {
        bool isActive = false;

        switch (state)
        {
            case StateType.ChangeInning:
                isActive = true;
                break;
        }

        SetActive(isActive);
    }
}
