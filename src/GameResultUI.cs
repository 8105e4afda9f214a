/*
 * Shows the end-of-game result panel. When a match state is entered, SetActive decides visibility,
 * and only a visible panel runs Apply. Apply fills one TeamScore per side with team info, mode
 * text, versus rank emblem and score, shows the stadium name, and turns on one of the win, lose or
 * draw sprites. Match data is read through Match.Instance on every access, so nothing is cached
 * between calls.
 */
using Manage;
using UnityEngine;

[DisallowMultipleComponent]
public class GameResultUI : UIBase, Match.IGameStateUI {

    /// <summary>
    /// Widgets for one side of the result. Every field is optional, and a null field skips its
    /// step.
    /// </summary>
    [System.Serializable]
    public class TeamScore {
        public Unit.TeamInfoUI unit_TeamInfo = null;
        public UILabel label_ModeInfo = null;
        public UISprite sprite_VersusRank = null;
        public UISprite sprite_VersusRank_S = null;
        public UILabel label_Score = null;

        /// <summary>
        /// Both properties read the Match singleton on each use, so they always reflect the current
        /// match.
        /// </summary>
        private Match.DataManager dataMgr {
            get { return Match.Instance.dataMgr; }
        }
        private Match.GameMode gameMode {
            get { return Match.Instance.gameMode; }
        }
        /// <summary>
        /// The lose styling runs last so that its colors override the sub color set from the team
        /// ID above.
        /// </summary>
        public void Apply(Match.Team team, int score, bool bLose) {
            if (unit_TeamInfo != null) {
                unit_TeamInfo.Apply(team.teamInfo);

                unit_TeamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
            }

            if (label_ModeInfo != null) {
                // The label is hidden first so that it stays hidden when the match has no
                // gameModeInfo.
                UIUtil.SetActive(label_ModeInfo, false);

                if (dataMgr.gameModeInfo != null) {
                    UIUtil.SetActive(label_ModeInfo, true);
                    // The argument is true only when this side is the away team, which picks that
                    // side's value string.
                    UIUtil.SetLabel(label_ModeInfo, dataMgr.gameModeInfo.GetValueString(team == Match.Instance.gameMgr.awayTeam));
                }
            }

            if (sprite_VersusRank != null) {
                // The rank emblem appears only in Versus mode, when both the mode info and a
                // matching table row exist.
                UIUtil.SetActive(sprite_VersusRank, false);

                if (gameMode == Match.GameMode.Versus) {
                    bool bAway = team == Match.Instance.gameMgr.awayTeam;

                    VersusModeInfo info = dataMgr.GetGameModeInfo<VersusModeInfo>();

                    if (info != null) {
                        // The side is found by comparing the team reference with gameMgr.awayTeam.
                        int value = bAway ? info.awayValue : info.homeValue;

                        VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(info.modeType, value);

                        if (data != null) {
                            UIUtil.SetActive(sprite_VersusRank, true);
                            AppAtlas.Utility.SetGradeEmblemAtlas(sprite_VersusRank, data.classIcon, UnitEnum.IconSize.IconSize_64);
                            AppAtlas.Utility.SetGradeEmblemAtlas(sprite_VersusRank_S, data.classMark_S, UnitEnum.IconSize.IconSize_64);
                        }
                    }
                }
            }

            if (label_Score != null) {
                UIUtil.SetLabel(label_Score, score);
            }

            if (bLose) {
                SetLose();
            }
        }
        /// <summary>
        /// Dims a losing side by greying its team colors and fading its score.
        /// </summary>
        private void SetLose() {
            if (unit_TeamInfo != null) {
                // Color is a struct, so setting alpha changes only this local copy.
                Color color = (Color)CustomColor.Color_02;
                color.a = 0.4f;

                unit_TeamInfo.SetTeamSubColor(color);

                unit_TeamInfo.SetTeamColor(CustomColor.Color_02);
                unit_TeamInfo.SetTeamNameColor(CustomColor.Color_04);
            }

            if (label_Score != null) {
                Color color2 = CustomColor.Color_07;
                color2.a = 0.6f;
                label_Score.color = color2;
            }
        }
    }

    /// <summary>
    /// Inspector-assigned slots. Any of them may be left null.
    /// </summary>
    [SerializeField] private TeamScore awayTeam = null;
    [SerializeField] private TeamScore homeTeam = null;
    [SerializeField] private UILabel label_StadiumName = null;
    [SerializeField] private UISprite sprite_Win = null;
    [SerializeField] private UISprite sprite_Lose = null;
    [SerializeField] private UISprite sprite_Draw = null;

    private Match.DataManager dataMgr {
        get { return Match.Instance.dataMgr;  }
    }
    private Match.GameManager gameMgr {
        get { return Match.Instance.gameMgr;  }
    }

    private Match.GameScore gameScore {
        get { return gameMgr.gameInfo.gameScore; }
    }



    public void Apply() {
        // Strict less-than means a tie styles neither side as losing; for example, 3–3 gives false
        // for both, while away 2 against home 5 marks only the away side.
        bool bAwayLose = gameScore.awayScore < gameScore.homeScore;

        if (awayTeam != null) {
            awayTeam.Apply(gameMgr.awayTeam, gameScore.awayScore, bAwayLose);
        }

        bool bHomeLose = gameScore.homeScore < gameScore.awayScore;

        if (homeTeam != null) {
            homeTeam.Apply(gameMgr.homeTeam, gameScore.homeScore, bHomeLose);
        }

        if (label_StadiumName != null) {
            StadiumData data = Utility.GetStadiumData(dataMgr.setInfo.stadiumID);

            if (data != null) {
                UIUtil.SetLabel(label_StadiumName, data.name);
            }
        }

        // 1, -1 or 0, so exactly one of the three sprites is switched on.
        int result = JudgeWinner();

        if (sprite_Win != null) {
            UIUtil.SetActive(sprite_Win, result == 1);
        }

        if (sprite_Lose != null) {
            UIUtil.SetActive(sprite_Lose, result == -1);
        }

        if (sprite_Draw != null) {
            UIUtil.SetActive(sprite_Draw, result == 0);
        }
    }

    /// <summary>
    /// Judges from the side whose isMyTeam is set: away 4 against home 2 with away as the player's
    /// team gives 1. If neither side is the player's, the result stays 0 (draw). If both are, the
    /// home check runs last and decides.
    /// </summary>
    private int JudgeWinner() {
        int result = 0;

        if (gameMgr.awayTeam.isMyTeam) {
            if (gameScore.awayScore > gameScore.homeScore) {
                result = 1;
            }
            else if (gameScore.awayScore < gameScore.homeScore) {
                result = -1;
            }
        }

        if (gameMgr.homeTeam.isMyTeam) {
            if (gameScore.homeScore > gameScore.awayScore) {
                result = 1;
            }
            else if (gameScore.homeScore < gameScore.awayScore) {
                result = -1;
            }
        }

        return result;
    }


    /// <summary>
    /// SetActive must run first, because Apply is skipped when the panel is hidden.
    /// </summary>
    public void OnEnter(Match.StateType state) {
        SetActive(state);
        if (!isActive) { return; }
        Apply();
    }

    /// <summary>
    /// No per-frame or exit work is needed.
    /// </summary>
    public void OnUpdate(Match.StateType state) {
    }

    public void OnExit(Match.StateType state) {
    }

    /// <summary>
    /// Visible only in GameEnd, and only when gameMgr.isHomerun is false. Every other state hides
    /// the panel.
    /// </summary>
    public void SetActive(Match.StateType state) {
        bool bActive = false;
        if (state == Match.StateType.GameEnd) {
            bActive = (gameMgr.isHomerun) ? false : true;
        }
        SetActive(bActive);
    }
}
