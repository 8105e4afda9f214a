/*
 * Shows the result screen for one round of the home run derby, with the user's team and player on
 * the away side and the AI's on the home side. Apply reads the round for the current round number,
 * then fills in the team panels, the player cards, the win, lose or draw icon and the round label.
 * If no round is found, nothing on screen changes. JudgeWinner sets the outcome for each side from
 * the two home run totals, and the user's outcome picks the icon at the top.
 */
using UnityEngine;
using Match;
using Unit;
using Manage;
using Utility = Manage.Utility;

public class HRDerbyMatchResultUI : UIBase
{
    public GameManager gameMgr {
        get {
            return Match.Instance.gameMgr;
        }
    }

    public DataManager dataMgr {
        get {
            return Match.Instance.dataMgr;
        }
    }

    public HRDerby hrDerby {
        get {
            return dataMgr.hrDerby;
        }
    }

    public int roundNumber {
        get {
            return hrDerby.GetRoundNumber();
        }
    }

    /// <summary>
    /// One team's panel, made of team info, a result label and a score label; any part left
    /// unassigned is skipped.
    /// </summary>
    [System.Serializable]
    public class TeamScore
    {
        public TeamInfoUI unit_TeamInfo;
        public UILabel label_Result;
        public UILabel label_Score;

        /// <summary>
        /// The team colors are set first so that SetLose can then replace them with the dimmed
        /// loser colors. Running these steps in the other order would leave the losing side in full
        /// team color.
        /// </summary>
        public void Apply(int teamID, bool bUserTeam, int score, JudgeWinnerType type)
        {
            if (unit_TeamInfo != null)
            {
                unit_TeamInfo.SetTeamNameFromTeamID(teamID, UnitEnum.Language.Korean, UnitEnum.Length.Full);
                unit_TeamInfo.SetTeamEmblemFromTeamID(teamID, UnitEnum.TeamEmblem.Emblem_Primart);
                unit_TeamInfo.SetTeamColorFromTeamID(teamID, 1.0f);
                unit_TeamInfo.SetTeamSubColorFromTeamID(teamID, 0.4f);
                unit_TeamInfo.SetIsUserTeam(bUserTeam);
            }

            if (label_Score != null)
            {
                UIUtil.SetLabel(label_Score, score);
            }

            // Only a loss restyles the panel; a win or a draw keeps the team colors just set
            // above.
            if (type == JudgeWinnerType.Lose)
            {
                SetLose();
            }

            if (label_Result != null)
            {
                switch (type)
                {
                    case JudgeWinnerType.Win:
                        {
                            UIUtil.SetActive(label_Result, true);
                            UIUtil.SetLabel(label_Result, 910012);
                        }
                        break;
                    case JudgeWinnerType.Lose:
                        {
                            UIUtil.SetActive(label_Result, true);
                            UIUtil.SetLabel(label_Result, 910013);
                        }
                        break;
                    // A draw has no result text, so the label is hidden rather than left showing
                    // the text from an earlier call.
                    case JudgeWinnerType.Draw:
                        {
                            UIUtil.SetActive(label_Result, false);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Greys out the losing side: team color and name color are replaced, the sub color keeps
        /// the same 0.4 alpha used for the normal sub color, and the score is drawn at 0.6 alpha.
        /// </summary>
        private void SetLose()
        {
            if (unit_TeamInfo != null)
            {
                unit_TeamInfo.SetTeamColor(CustomColor.Color_02);
                Color color = CustomColor.Color_02;
                color.a = 0.4f;
                unit_TeamInfo.SetTeamSubColor(color);
                unit_TeamInfo.SetTeamNameColor(CustomColor.Color_04);
            }

            if (label_Score != null)
            {
                Color color = CustomColor.Color_07;
                color.a = 0.6f;
                label_Score.color = color;
            }
        }
    }

    [SerializeField] private TeamScore awayTeam;
    [SerializeField] private TeamScore homeTeam;
    [SerializeField] private GameObject goAwayCardRoot;
    [SerializeField] private GameObject goHomeCardRoot;
    [SerializeField] private GameObject goCardPrefab;

    /// <summary>
    /// Created on the first SetPlayers call and reused on later calls, so repeated Apply calls do
    /// not add more cards.
    /// </summary>
    private CardUI awayCard;
    private CardUI homeCard;
    [SerializeField] private UILabel label_RoundNo;
    [SerializeField] private UISprite sprite_Win;
    [SerializeField] private UISprite sprite_Lose;
    [SerializeField] private UISprite sprite_Draw;

    public override void Init()
    {
        base.Init();

        SetStaticUI();
    }

    /// <summary>
    /// Only the user's outcome is passed to the icon, so a round the user lost shows the lose icon
    /// even though the home side won.
    /// </summary>
    public void Apply()
    {
        HRDerbyRound roundInfo = dataMgr.hrDerby.GetPlayerRound(roundNumber);

        if (roundInfo != null)
        {
            SetTeams(roundInfo);
            SetPlayers(roundInfo);
            SetResultIcon(JudgeWinner(roundInfo, true));
            SetRoundNo();
        }
    }

    private void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_Title", 910108);
    }

    private void SetRoundNo()
    {
        UIUtil.SetLabel(label_RoundNo, Utility.GetStringFormat(910105, roundNumber));
    }

    private void SetResultIcon(JudgeWinnerType type)
    {
        UIUtil.SetActive(sprite_Win, type == JudgeWinnerType.Win);
        UIUtil.SetActive(sprite_Lose, type == JudgeWinnerType.Lose);
        UIUtil.SetActive(sprite_Draw, type == JudgeWinnerType.Draw);
    }

    private void SetTeams(HRDerbyRound roundInfo)
    {
        HRDerbyPlayerEx userPlayer = roundInfo.GetUserPlayer();
        HRDerbyPlayerEx otherPlayer = roundInfo.GetAIPlayer();

        // The user always fills the away panel and the AI fills the home panel, each judged from
        // its own side.
        awayTeam.Apply(userPlayer.player.teamID, true, userPlayer.totalCount, JudgeWinner(roundInfo, true));
        homeTeam.Apply(otherPlayer.player.teamID, false, otherPlayer.totalCount, JudgeWinner(roundInfo, false));
    }

    /// <summary>
    /// Each card first looks up the player in the matching game team, the away team for the user
    /// and the home team for the AI. If the player is not there, it falls back to the player data
    /// stored in the derby entry.
    /// </summary>
    private void SetPlayers(HRDerbyRound roundInfo)
    {
        HRDerbyPlayerEx userPlayer = roundInfo.GetUserPlayer();

        if (awayCard == null)
        {
            awayCard = UIUtil.GetPrefab<CardUI>(goAwayCardRoot, goCardPrefab);
        }

        if (awayCard != null)
        {
            Player userPlayerInfo = gameMgr.awayTeam.FindPlayer(userPlayer.player.playerID);

            if (userPlayerInfo != null)
            {
                awayCard.Apply(userPlayerInfo);
            }
            else
            {
                awayCard.Apply(userPlayer.derbyPlayer.player);
            }

            awayCard.SetConditionActive(true);
        }

        HRDerbyPlayerEx otherPlayer = roundInfo.GetAIPlayer();

        if (homeCard == null)
        {
            homeCard = UIUtil.GetPrefab<CardUI>(goHomeCardRoot, goCardPrefab);
        }

        if (homeCard != null)
        {
            Player otherPlayerInfo = gameMgr.homeTeam.FindPlayer(otherPlayer.player.playerID);

            if (otherPlayerInfo != null)
            {
                homeCard.Apply(otherPlayerInfo);
            }
            else
            {
                homeCard.Apply(otherPlayer.derbyPlayer.player);
            }

            homeCard.SetConditionActive(true);
        }
    }

    /// <summary>
    /// Compares the two totals and returns the outcome for the side chosen by bUser. For example,
    /// with user 5 and AI 3, true gives Win and false gives Lose. With 4 and 4, both sides get
    /// Draw.
    /// </summary>
    private JudgeWinnerType JudgeWinner(HRDerbyRound roundInfo, bool bUser)
    {
        HRDerbyPlayerEx userInfo = roundInfo.GetUserPlayer();
        HRDerbyPlayerEx otherInfo = roundInfo.GetAIPlayer();

        if (userInfo.totalCount > otherInfo.totalCount)
        {
            if (bUser)
            {
                return JudgeWinnerType.Win;
            }
            else
            {
                return JudgeWinnerType.Lose;
            }
        }
        else if (userInfo.totalCount == otherInfo.totalCount)
        {
            return JudgeWinnerType.Draw;
        }
        else
        {
            if (bUser)
            {
                return JudgeWinnerType.Lose;
            }
            else
            {
                return JudgeWinnerType.Win;
            }
        }
    }
}
