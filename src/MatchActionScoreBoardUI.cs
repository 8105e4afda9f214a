/*
 * Drives the in-match baseball scoreboard from the game manager's live state: team panels with
 * scores, inning half, ball/strike/out lamps, occupied bases and the pitcher's pitch count. Each
 * nested serializable class holds one group of widgets and writes to it, checking every widget for
 * null so unassigned ones are skipped. On entering a state, SetActive decides visibility, and only
 * a visible board gets a full Apply. After that, the Refresh wired up in Init redraws just the
 * inning, count and bases. Clear releases every group, and later Apply or Refresh calls then skip
 * them.
 */
using UnityEngine;

using Unit;
using UnityEngine.UI;
using Match;
public class MatchActionScoreBoardUI : UIBase, Match.IGameStateUI
{
    [System.Serializable]
    public class TeamScore
    {
        public Unit.TeamInfoUI unit_TeamInfo;
        public UILabel label_Score;

        public OtherTeamInfoUI uiOtherTeamInfo;

        /// <summary>
        /// The team block runs only when both the widget and the team exist, but the score label is
        /// written regardless. uiOtherTeamInfo.Apply reads team's fields, so a null team only gets
        /// through when uiOtherTeamInfo is unassigned.
        /// </summary>
        public void Apply(Match.Team team, int score)
        {
            if (null != unit_TeamInfo && null != team)
            {
                // SYVIZO uses the Home symbol variant and every other league uses Away.
                UnitEnum.TeamSymbol eff_color = UnitEnum.TeamSymbol.Away;
                if (Config.isSYVIZO)
                    eff_color = UnitEnum.TeamSymbol.Home;
                else
                    eff_color = UnitEnum.TeamSymbol.Away;

                // Symbol coloring is turned on only for SYVIZO.
                bool bColor = Config.isSYVIZO ? true : false;

                unit_TeamInfo.SetTeamSymbolFromTeamID(team.teamInfo.teamID, eff_color, bColor);
                unit_TeamInfo.SetTeamSymbolColorFromTeamID(team.teamInfo.teamID,1.0f);// 국가별&리그별 팀로고 및 팀 이름 컬러를 가져옴
                unit_TeamInfo.SetIsUserTeam(team.teamInfo.isUserTeam);
            }

            if (null != label_Score)
            {
                UIUtil.SetLabel(label_Score, score.ToString());
            }

            if (null != uiOtherTeamInfo)
                uiOtherTeamInfo.Apply(team);
        }

        /// <summary>
        /// After this, Apply skips the team-info and score widgets through its null checks;
        /// uiOtherTeamInfo keeps its reference.
        /// </summary>
        public void Clear()
        {
            unit_TeamInfo = null;
            label_Score = null;
        }
    }

    /// <summary>
    /// Shows status markers for the opposing side only: every check below returns false when
    /// team.isMyTeam is true, so the user's own panel never shows a mark or the AI label.
    /// </summary>
    [System.Serializable]
    public class OtherTeamInfoUI
    {
        public UISprite sprite_DisconnectMark;
        public UISprite sprite_ViewMark;

        public UILabel label_AI;


        public void Apply(Match.Team team)
        {
            UIUtil.SetActive(sprite_DisconnectMark, IsDisconnectMark(team));
            UIUtil.SetActive(sprite_ViewMark, IsViewMark(team));

            // IsActiveAI is true exactly when either IsDisconnectMark or IsViewMark is true, so
            // the AI label always appears alongside one of the two marks.
            UIUtil.SetActive(label_AI, IsActiveAI(team));
            // The colour is set even when the label is hidden. Every listed state maps to table
            // entry 7, and any state not listed falls through to white.
            UIUtil.SetColor(label_AI, GetAILabelColor(team));
        }

        private bool IsDisconnectMark(Match.Team team)
        {
            if (team.isMyTeam == true)
                return false;

            if (team.matchPlayerState != MatchPlayerStatus.Disconnect)
                return false;

            return true;
        }

        private bool IsViewMark(Match.Team team)
        {
            if (team.isMyTeam == true)
                return false;

            if(team.matchPlayerState != MatchPlayerStatus.View)
                return false;

            return true;
        }

        private bool IsActiveAI(Match.Team team)
        {
            if (team.isMyTeam == true)
                return false;

            MatchPlayerStatus state = team.matchPlayerState;
            if (state == MatchPlayerStatus.Disconnect)
                return true;

            if (state == MatchPlayerStatus.View)
                return true;

            return false;
        }

        private Color GetAILabelColor(Match.Team team)
        {
            switch (team.matchPlayerState)
            {
                case MatchPlayerStatus.Init:
                case MatchPlayerStatus.Ready:
                case MatchPlayerStatus.Loading:
                case MatchPlayerStatus.Wait:
                case MatchPlayerStatus.Play:
                case MatchPlayerStatus.Disconnect:
                    return ContentsColorTBL.GetColor(7);

                case MatchPlayerStatus.View:
                    return ContentsColorTBL.GetColor(7);
            }

            return Color.white;
        }
    }

    [System.Serializable]
    public class InningInfo
    {
        public UISprite sprite_TopInning;
        public UISprite sprite_BotInning;
        public UILabel label_Inning;

        public UIToggle[] toggle_Balls;
        public UIToggle[] toggle_Strikes;
        public UIToggle[] toggle_Outs;

        public void Apply(int inning, bool bTopInning, int bCount, int sCount, int oCount)
        {
            if(null != label_Inning)
                UIUtil.SetLabel(label_Inning, inning);

            if (null != sprite_TopInning && null != sprite_BotInning)
            {
                // The current half gets Color_07 and the other gets Color_08. For example, in the
                // top half the top sprite is Color_07 and the bottom one is Color_08; in the
                // bottom half the colours swap. Both sprites must be assigned or neither is
                // coloured.
                UIUtil.SetColor(sprite_TopInning, bTopInning == false ? CustomColor.Color_08 : CustomColor.Color_07);
                UIUtil.SetColor(sprite_BotInning, bTopInning == true ? CustomColor.Color_08 : CustomColor.Color_07);
            }

            ApplyCount(ref toggle_Balls, bCount);
            ApplyCount(ref toggle_Strikes, sCount);
            ApplyCount(ref toggle_Outs, oCount);
        }

        /// <summary>
        /// Lights the first count toggles in array order and turns off the rest. With three toggles
        /// and count 2 the result is on, on, off. A count at or above the length lights all of
        /// them, and zero or a negative count clears all.
        /// </summary>
        private void ApplyCount(ref UIToggle[] toggles, int count)
        {
            if (null != toggles)
            {
                for (int idx = 0; idx < toggles.Length; ++idx )
                {
                    if (null != toggles[idx])
                        toggles[idx].Set(idx < count, true);
                }
            }
        }

        public void Clear()
        {
            sprite_TopInning = null;
            sprite_BotInning = null;
            label_Inning = null;

            toggle_Balls = null;
            toggle_Strikes = null;
            toggle_Outs = null;
        }
    }

    [System.Serializable]
    public class BaseInfo
    {
        public UILabel label_BallCount;

        /// <summary>
        /// Index 0 is first base, 1 second and 2 third. Unassigned slots stay null and are skipped
        /// in Apply.
        /// </summary>
        public UIToggle[] toggle_Bases = new UIToggle[3]; 

        /// <summary>
        /// Callers on this board pass the pitcher's pitch count as ballCount, and it is shown as
        /// text in label_BallCount.
        /// </summary>
        public void Apply(bool bFB, bool bSB, bool bTB, int ballCount)
        {
            if (null != label_BallCount)
                UIUtil.SetLabel(label_BallCount, ballCount.ToString());

            if (null != toggle_Bases)
            {
                if (null != toggle_Bases[0])
                    toggle_Bases[0].Set(bFB, true);
                if (null != toggle_Bases[1])
                    toggle_Bases[1].Set(bSB, true);
                if (null != toggle_Bases[2])
                    toggle_Bases[2].Set(bTB, true);
            }
        }

        public void Clear()
        {
            label_BallCount = null;
            toggle_Bases = null;
        }
    }


    /// <summary>
    /// Each group is assigned in the inspector, and each becomes null after Clear.
    /// </summary>
    [SerializeField]
    private TeamScore item_AwayTeam;

    [SerializeField]
    private TeamScore item_HomeTeam;

    [SerializeField]
    private InningInfo item_Innings;

    [SerializeField]
    private BaseInfo item_Bases;

    /// <summary>
    /// These properties look up Match.Instance.gameMgr on every access, so they always read current
    /// state. Match.Instance and its game manager must exist whenever Apply or Refresh runs.
    /// </summary>
    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private PlayerManager playerMgr { get { return gameMgr.playerMgr; } }
    private GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    private GameScore gameScore { get { return gameMgr.gameInfo.gameScore; } }
    private Match.Team awayTeam { get { return gameMgr.awayTeam; } }
    private Match.Team homeTeam { get { return gameMgr.homeTeam; } }
    /// <summary>
    /// The pitcher is taken from whichever team is defending at the time of the call, so the pitch
    /// count follows the change of sides.
    /// </summary>
    private Player pitcher { get { return gameMgr.defenseTeam.pitcher; } }

    public override void Init()
    {
        base.Init();

        // Hooks the refresh event up to Refresh so that counts and bases update between state
        // changes. Init has to run before those updates can reach the board.
        gameMgr.gameInterface.AttachDelegate(InterfaceEvent.InfoUpdateBasedOnRefresh, Refresh);
    }

    /// <summary>
    /// Each group first drops its own widget references and then the group itself is released.
    /// base.Clear runs last.
    /// </summary>
    public override void Clear()
    {
        if (null != item_AwayTeam)
        {
            item_AwayTeam.Clear();
            item_AwayTeam = null;
        }

        if (null != item_HomeTeam)
        {
            item_HomeTeam.Clear();
            item_HomeTeam = null;
        }

        if (null != item_Innings)
        {
            item_Innings.Clear();
            item_Innings = null;
        }

        if (null != item_Bases)
        {
            item_Bases.Clear();
            item_Bases = null;
        }

        base.Clear();
    }

    /// <summary>
    /// Full redraw: the team panels and scores, then the same inning, count and base updates that
    /// Refresh performs.
    /// </summary>
    public void Apply()
    {
        bool bTopInning = (gameScore.inningType == InningType.Top);
        if (null != item_AwayTeam)
        {
            item_AwayTeam.Apply(awayTeam, gameScore.awayScore);
        }

        if (null != item_HomeTeam)
        {
            item_HomeTeam.Apply(homeTeam, gameScore.homeScore);
        }

        if (null != item_Innings)
        {
            item_Innings.Apply( gameScore.inning, 
                                bTopInning, 
                                gameInfo.ballCount, 
                                gameInfo.strikeCount, 
                                gameInfo.outCount );
        }

        if (null != item_Bases)
        {
            playerMgr.IsEmptyRunner();
            // A base counts as occupied when the player manager has a player at that runner
            // position.
            item_Bases.Apply(   playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null,
                                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null,
                                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null,
                                pitcher.playerBase.pitchCount);
        }
    }

    /// <summary>
    /// Partial redraw that leaves the team panels alone, so scores and team info change only
    /// through Apply, which runs when a state is entered.
    /// </summary>
    public void Refresh()
    {
        bool bTopInning = (gameScore.inningType == InningType.Top);
        if (null != item_Innings)
        {
            item_Innings.Apply(gameScore.inning,
                                bTopInning,
                                gameInfo.ballCount,
                                gameInfo.strikeCount,
                                gameInfo.outCount);
        }

        if (null != item_Bases)
        {
            playerMgr.IsEmptyRunner();
            item_Bases.Apply(playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B) != null,
                                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B) != null,
                                playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B) != null,
                                pitcher.playerBase.pitchCount);
        }
    }

    /// <summary>
    /// Overload whose signature takes an argument array, which it ignores before forwarding to the
    /// parameterless Refresh.
    /// </summary>
    public void Refresh(object[] args)
    {
        Refresh();
    }

    /// <summary>
    /// SetActive runs first so that a hidden board skips the full redraw. For example, entering Hit
    /// shows the board and then calls Apply.
    /// </summary>
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (isActive != true)
            return;

        Apply();
    }

    /// <summary>
    /// No per-frame work here; visibility changes only in OnEnter.
    /// </summary>
    public void OnUpdate(Match.StateType state)
    {

    }

    public void OnExit(Match.StateType state)
    {

    }

    /// <summary>
    /// Maps the match state to visibility: the ten listed in-play states show the board, and any
    /// other state, including ones added later, hides it.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool bActive = false;

        switch (state)
        {
            case StateType.PitchAndSteal:
            case StateType.ThrowWait:
            case StateType.ThrowStart:
            case StateType.Throw:
            case StateType.Hit:
            case StateType.ThrowEnd:
            case StateType.Hold:
            case StateType.Control:
            case StateType.ControlEnd:
            case StateType.TurnEnd:
                {
                    bActive = true;
                }
                break;
        }

        // Passes the result to the base class overload that takes a bool, which OnEnter then
        // checks through isActive.
        SetActive(bActive);
    }
}
