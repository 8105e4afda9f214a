/*
 * Shows the round introduction for a home-run derby match, only in the MatchInfo state and only
 * while gameMgr.isHomerun is true. On entering that state, Apply reads the player's round from
 * dataMgr.hrDerby. It puts the user's team and card on the away side and the AI's on the home
 * side, and it writes the round number. The stadium name for the VS label is written once in Init
 * from setInfo, and Apply does not refresh it.
 */
using UnityEngine;
using Manage;
using Match;
using System;
using Utility = Manage.Utility;

public class HRDerbyStartUI : UIBase, Match.IGameStateUI
{
    [SerializeField]
    private TeamInfo			    ui_AwayTeam;
    [SerializeField]
    private TeamInfo			    ui_HomeTeam;
    [SerializeField]
    private GameObject			    goAwayCardRoot;
    [SerializeField]
    private GameObject			    goHomeCardRoot;
    [SerializeField]
    private GameObject			    goCardPrefab;

    private CardUI                  awayCard;
    private CardUI                  homeCard;

    [SerializeField]
    private UILabel				    label_RoundNo;
    [SerializeField]
    private UISprite				sprite_Vs;

    #region UI Component
    public override void Init()
    {
        base.Init();

        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion

    #region private
    public void Apply()
    {
        HRDerbyRound roundInfo = dataMgr.hrDerby.GetPlayerRound();
        // When no round is returned, the teams, cards and round label keep whatever they showed
        // before, and only MarkAsChanged runs.
        if (roundInfo != null)
        {
            SetTeams(roundInfo);
            SetPlayers(roundInfo);

            UIUtil.SetLabel(label_RoundNo, Manage.Utility.GetStringFormat(910105, roundInfo.noRound));
        }

        UIUtil.MarkAsChanged(this);
    }

    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_VS", Manage.Utility.GetStadiumName(dataMgr.setInfo.stadiumID));
    }

    void SetTeams(HRDerbyRound roundInfo)
    {
        HRDerbyPlayerEx userPlayer = roundInfo.GetUserPlayer();
        HRDerbyPlayerEx aiPlayer = roundInfo.GetAIPlayer();

        // The user always goes to the away side with the user flag true, and the AI to the home
        // side with false. This matches SetPlayers, which looks the players up in gameMgr.awayTeam
        // and gameMgr.homeTeam.
        ui_AwayTeam.Apply(userPlayer.player.teamID, true);
        ui_HomeTeam.Apply(aiPlayer.player.teamID, false);
    }

    void SetPlayers(HRDerbyRound roundInfo)
    {
        HRDerbyPlayerEx roundUserPlayer = roundInfo.GetUserPlayer();
        HRDerbyPlayerEx roundAIPlayer = roundInfo.GetAIPlayer();

        // Round players are matched to match players by playerID. If a round player or its lookup
        // result is null, that side gets no card and its root keeps its earlier content.
        Match.Player userPlayer = (roundUserPlayer != null) ? gameMgr.awayTeam.FindPlayer(roundUserPlayer.player.playerID) : null;
        Match.Player aiPlayer = (roundAIPlayer != null) ? gameMgr.homeTeam.FindPlayer(roundAIPlayer.player.playerID) : null;

        SetPlayer(goAwayCardRoot, userPlayer);
        SetPlayer(goHomeCardRoot, aiPlayer);
    }

    void SetPlayer(GameObject root, Match.Player player)
    {
        if (player != null)
        {
            SetCard(root, player);
        }
    }

    CardUI SetCard(GameObject root, Player player)
    {
        if (root != null)
        {
            if (player != null)
            {
                // The card comes from UIUtil.GetPrefab using root and goCardPrefab. When that
                // returns null, null goes back to the caller, and SetPlayer does not use the
                // returned card either way.
                CardUI card = UIUtil.GetPrefab<CardUI>(root, goCardPrefab);

                if (card != null)
                {
                    card.Apply(player);
                    card.SetConditionActive(true);
                }

                return card;
            }
        }
        return null;
    }
    #endregion

    #region IGameStateUI
    public Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public Match.DataManager dataMgr
    {
        get { return Match.Instance.dataMgr; }
    }

    public void OnEnter(StateType state)
    {
        SetActive(state);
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

    public void SetActive(StateType state)
    {
        SetActive(IsActiveState(state));
    }

    /// <summary>
    /// Only MatchInfo can show this panel, and only when gameMgr.isHomerun is true. Every other
    /// state hides it.
    /// </summary>
    bool IsActiveState(StateType state)
    {
        if (state == StateType.MatchInfo)
            return gameMgr.isHomerun;

        return false;
    }
    #endregion

    /// <summary>
    /// Marked Serializable so the inspector can assign unit_teamInfo on the ui_AwayTeam and
    /// ui_HomeTeam fields.
    /// </summary>
    [System.Serializable]
    public struct TeamInfo
    {
        public Unit.TeamInfoUI          unit_teamInfo;

        #region private
        Match.DataManager dataMgr
        {
            get { return Match.Instance.dataMgr; }
        }

        /// <summary>
        /// Sets the name (Korean, full length), color, sub color with 0.4f, Emblem_Primart emblem
        /// and user flag, all from one teamID. Nothing happens when unit_teamInfo is unassigned.
        /// </summary>
        public void Apply(int teamID, bool bUserTeam)
        {
            if (unit_teamInfo != null)
            {
                unit_teamInfo.SetTeamNameFromTeamID(teamID, UnitEnum.Language.Korean, UnitEnum.Length.Full);
                unit_teamInfo.SetTeamColorFromTeamID(teamID);
                unit_teamInfo.SetTeamSubColorFromTeamID(teamID, 0.4f);
                unit_teamInfo.SetTeamEmblemFromTeamID(teamID, UnitEnum.TeamEmblem.Emblem_Primart);
                unit_teamInfo.SetIsUserTeam(bUserTeam);
            }
        }
        #endregion
    }
}
