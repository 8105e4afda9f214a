/*
 * Shows the hold message panel. In network games the text is formatted with the pick-off limit and
 * the current hold count, and otherwise a fixed text is used. Visibility is decided per game state
 * and the text is refreshed only while the panel is visible.
 */
using Manage;
using Unit;
using UnityEngine;
using Match;
using Utility = Manage.Utility;

public class GameHoldMessageUI : UIBase, IGameStateUI
{
    /// <summary>
    /// メッセージ表示
    /// </summary>
    [SerializeField]
    private UILabel label_Text;


    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public override void Init()
    {
        base.Init();

        this.Apply();
    }

    public void Apply()
    {
        if (this.label_Text != null)
        {
            if (this.gameMgr.isNetworkGame)
            {
                UIUtil.SetLabel(this.label_Text
                    , Manage.Utility.GetStringFormat(910311,
                                              (int)GameRuleTBL.GetData(GameRuleData.PickOffLimitCount),
                                              gameMgr.gameInfo.holdCount));
            }
            else
            {
                UIUtil.SetLabel(this.label_Text, 910310);
            }
        }
        else {}
    }

    public override void SetActive(bool value)
    {
        // Skips the base call when visibility is unchanged.
        if (isActive == value)
            return;
        else
            ;

        base.SetActive(value);
    }

    #region IGameStateUI

    public void OnEnter(StateType state)
    {
        this.SetActive(state);
        // The text is refreshed only when the state made the panel visible.
        if (!isActive)
            return;
        else
            ;

        this.Apply();
    }

    public void OnUpdate(StateType state)
    {}

    public void OnExit(StateType state)
    {}

    public void SetActive(StateType state)
    {
        bool visible = false;
        switch (state)
        {
            case StateType.Control:
                // During Control the panel keeps its current visibility, and every state not
                // listed hides it.
                visible = isActive;
                break;

            case StateType.Hold:
                // Shown on Hold only when the local player is fielding.
                visible = gameMgr.defenseTeam.isMyTeam;
                break;
        }

        this.SetActive(visible);
    }

    #endregion IGameStateUI
}
