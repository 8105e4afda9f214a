/*
 * Shows both teams and their current scores while the match is in the Score state. Each
 * TeamScoreInfo pairs a team-info widget with a score label. On entering Score, Apply feeds them
 * the away and home teams and the scores from the game manager's game info. In every other state
 * the UI is hidden and nothing is refreshed.
 */
using UnityEngine;

public class GameGetScoreUI : UIBase, Match.IGameStateUI
{
    /// <summary>
    /// 交手隊資訊
    /// </summary>
    [System.Serializable]
    public struct TeamScoreInfo
    {
        /// <summary>
        /// 基本隊伍資訊
        /// </summary>
        public Unit.TeamInfoUI unit_TeamInfo;

        /// <summary>
        /// 此隊伍目前的成績
        /// </summary>
        public UILabel label_Score;

        /// <summary>
        /// Fills the team widget from team.teamInfo, tints it with the team's sub color at 0.4, and
        /// writes the score as plain text. team must be non-null whenever the info widget is
        /// assigned.
        /// </summary>
        public void Apply(Match.Team team, int score)
        {
            if (unit_TeamInfo != null)
            {
                unit_TeamInfo.Apply(team.teamInfo);
                unit_TeamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
            }

            if (label_Score != null)
                UIUtil.SetLabel(label_Score, score.ToString());
        }
    }

    /// <summary>
    /// 客隊資訊
    /// </summary>
    [SerializeField]
    TeamScoreInfo awayTeam;

    /// <summary>
    /// 主隊資訊
    /// </summary>
    [SerializeField]
    TeamScoreInfo homeTeam;



    //------------------ get; set;
    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    public void Apply()
    {
        awayTeam.Apply(gameMgr.awayTeam, gameMgr.gameInfo.gameScore.awayScore);
        homeTeam.Apply(gameMgr.homeTeam, gameMgr.gameInfo.gameScore.homeScore);
    }

    //----------------- override
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (isActive == false)
            return;

        // Scores are read once on entry; they do not change while the state lasts, since OnUpdate
        // does nothing.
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
        // Score is the only state that shows this UI.
        bool active = false;

        switch (state)
        {
            case Match.StateType.Score:             // 得分
                active = true;
                break;
        }
        
        SetActive(active);
    }
}
