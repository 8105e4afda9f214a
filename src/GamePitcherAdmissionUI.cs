/*
 * Shows an introduction panel for the defending team's pitcher. The panel holds the player's base
 * info with team emblem and colours, a record, and team-coloured sprites. Static labels are set
 * once in Init. The panel is visible on PitcherAdmission, and on ChangePlayer only when the
 * incoming role is pitcher. OnEnter fills the content only when the panel is visible.
 */
using Manage;
using Unit;
using UnityEngine;
using Match;
using Utility = Manage.Utility;

public class GamePitcherAdmissionUI : UIBase, IGameStateUI
{
    [SerializeField]
    private PlayerBaseUI unit_playerBase;
    [SerializeField]
    private PlayerRecordUI unit_playerRecord;
    [SerializeField]
    private StringUIs unit_Strings;
    [SerializeField]
    private UISprite[] sprite_TeamColors;

    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public override void Init()
    {
        base.Init();

        SetString();
    }

    public void Apply()
    {
        if (unit_playerBase != null)
        {
            unit_playerBase.Apply(gameMgr.defenseTeam.pitcher.playerBase);
            unit_playerBase.SetTeamEmblemFromTeamID(gameMgr.defenseTeam.teamInfo.teamID, UnitEnum.TeamEmblem.Emblem_Primart);
            unit_playerBase.SetTeamColorFromTeamID(gameMgr.defenseTeam.teamInfo.teamID, 1f);
            // The main team colour uses alpha 1 and the sub colour uses 0.4.
            unit_playerBase.SetTeamSubColorFromTeamID(gameMgr.defenseTeam.teamInfo.teamID, 0.4f);
        }
        else
            ;

        if (unit_playerRecord != null)
            unit_playerRecord.Apply(Manage.Utility.GetRecord(false));
        else
            ;

        if (sprite_TeamColors != null)
        {
            Color col = Manage.Utility.GetTeamColor((byte)gameMgr.defenseTeam.teamInfo.teamNo);
            // Every sprite in the array gets the same team colour, taken from the defending team's
            // number.
            for (int i = 0; i < sprite_TeamColors.Length; i++)
                UIUtil.SetColor(sprite_TeamColors[i], col);
        }
        else
            ;
    }

    // 文字の設定
    private void SetString()
    {
        // Fills string slots 0 to 4 in order with fixed text IDs.
        StringUIs.SetLabel(unit_Strings, 0, 910011);
        StringUIs.SetLabel(unit_Strings, 1, 910012);
        StringUIs.SetLabel(unit_Strings, 2, 910013);
        StringUIs.SetLabel(unit_Strings, 3, 910014);
        StringUIs.SetLabel(unit_Strings, 4, 910015);
    }

    #region IGameStateUI

    public void OnEnter(StateType state)
    {
        this.SetActive(state);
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
        bool isActive = false;

        switch (state)
        {
            case StateType.ChangePlayer:
                // A player change shows the panel only when the changed role is pitcher.
                if (gameMgr.defenseTeam.changePlayerRole != E_PLAYER_POSITION.ePP_P)
                    isActive = false;
                else
                    isActive = true;
                break;

            case StateType.PitcherAdmission:
                isActive = true;
                break;
        }

        // Every state not listed hides the panel.
        this.SetActive(isActive);
    }

    #endregion IGameStateUI
}
