/*
 * Fills a match-start panel with each side's team details, game-mode text and versus rank emblem,
 * plus the stadium name, and shows it only during the MatchInfo state. Init fills the away and
 * home TeamInfo blocks once from Match.Instance's game and data managers and looks up the stadium
 * by ID. OnEnter then decides visibility from the entered state, so Init must run first for the
 * panel to show filled content.
 */
using UnityEngine;
using DG.Tweening;

public class MatchGameStartUI : UIBase, Match.IGameStateUI
{

    /// <summary>
    /// Holds the widgets for one side, so the same Apply code serves both the away and the home
    /// team; any widget left unassigned is skipped.
    /// </summary>
    [System.Serializable]
    public struct TeamInfo
    {
        public Unit.TeamInfoUI unit_teamInfo;

        public UILabel label_ModeInfo;

        public UISprite sprite_VersusRank;

        public UISprite sprite_VersusRank_S;
        
        /// <summary>
        /// Resolved through Match.Instance on every access, so the struct keeps no manager
        /// references of its own.
        /// </summary>
        Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
        Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

        public void Apply(Match.GameMode gameMode, Match.Team team )
        {
            if (unit_teamInfo != null)
            {
                unit_teamInfo.Apply(team.teamInfo);
                // Tints the team block with a sub-colour chosen by team ID, passed 0.4f.
                unit_teamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
            }

            if (label_ModeInfo != null)
            {
                // Hidden first so the label stays off when there is no mode info or the game is
                // all-star.
                UIUtil.SetActive(label_ModeInfo, false);

                if (dataMgr.gameModeInfo != null && !gameMgr.isAllStar)
                {
                    UIUtil.SetActive(label_ModeInfo, true);
                    // The comparison picks the away-side value for the away team and the home-side
                    // value otherwise.
                    UIUtil.SetLabel(label_ModeInfo, dataMgr.gameModeInfo.GetValueString(team == Match.Instance.gameMgr.awayTeam), null);
                }
            }

            if (sprite_VersusRank != null)
            {
                // Off by default; it is only re-enabled when a versus rank entry is found for this
                // side's points.
                UIUtil.SetActive(sprite_VersusRank, false);

                if (gameMode == Match.GameMode.Versus)
                {
                    VersusModeInfo versusInfo = dataMgr.GetGameModeInfo<VersusModeInfo>();
                    if (versusInfo != null)
                    {
                        // Each side's rank comes from its own point value, read from the versus
                        // mode info.
                        int point = (team == Match.Instance.gameMgr.awayTeam) ? versusInfo.awayValue : versusInfo.homeValue;
                        // The rank row is looked up by mode type and point value; a null result
                        // leaves the emblem hidden.
                        VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(versusInfo.modeType, point);
                        if (data != null)
                        {
                            UIUtil.SetActive(sprite_VersusRank, true);
                            // The large emblem and the small mark are both set from the same rank
                            // row.
                            AppAtlas.Utility.SetGradeEmblemAtlas(sprite_VersusRank, data.classIcon, UnitEnum.IconSize.IconSize_64);
                            AppAtlas.Utility.SetGradeEmblemAtlas(sprite_VersusRank_S, data.classMark_S, UnitEnum.IconSize.IconSize_64);

                        }
                    }
                }
            }
        }
    }


    [SerializeField]
    TeamInfo ui_AwayTeam;

    [SerializeField]
    TeamInfo ui_HomeTeam;

    [SerializeField]
    UILabel label_StadiumName;


    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

    public override void Init()
    {
        base.Init();

        // Away is filled before home, each with its own team from the game manager.
        ui_AwayTeam.Apply(dataMgr.gameMode, gameMgr.awayTeam);
        ui_HomeTeam.Apply(dataMgr.gameMode, gameMgr.homeTeam);

        if (label_StadiumName != null)
        {
            // A stadium ID with no matching data leaves the label text unchanged.
            StadiumData stadium = Manage.Utility.GetStadiumData(dataMgr.setInfo.stadiumID);
            if (stadium != null)
                UIUtil.SetLabel(label_StadiumName, stadium.name);
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void OnEnter(Match.StateType state)
    {
        // Visibility is recomputed on every state entry; no work is done on update or exit.
        SetActive(state);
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

        if (state == Match.StateType.MatchInfo)
        {
            bActive = true;

            // Even in MatchInfo, the panel stays hidden for a continued turn-versus game or when
            // in a homerun game.
            if (gameMgr.isTurnVersus && dataMgr.isContinuGame)
                bActive = false;
            else if (gameMgr.isHomerun)
                bActive = false;
        }

        // Passes the result to the boolean SetActive overload, so every state other than MatchInfo
        // hides the panel.
        SetActive(bActive);
    }
}
