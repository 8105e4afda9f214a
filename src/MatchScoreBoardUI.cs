/*
 * Builds the match scoreboard from two team info units, the per-inning grid and the totals record.
 * Each Apply overload takes a different team type, passes the away and home teams to their units,
 * then calls RefreshScore. RefreshScore forwards the same GameScore to the inning grid and to the
 * record. Reposition, ResetPosition, SetDrag and the two flag properties only forward to the
 * inning grid and do nothing when it is unassigned.
 */
using UnityEngine;

public class MatchScoreBoardUI : UIBase
{
    [SerializeField]
    public UILabel label_team;

    [SerializeField]
    public Unit.TeamInfoUI unit_awayTeamInfo;

    [SerializeField]
    public Unit.TeamInfoUI unit_homeTeamInfo;

    [SerializeField]
    public MatchInningScoreUI match_InningScore;

    [SerializeField]
    public MatchScoreRecordUI match_scoreRecord;

    /// <summary>
    /// The value is stored only on the inning grid. With no grid, a set is dropped and a get
    /// returns false, so the value does not round-trip.
    /// </summary>
    public bool isGridRepos
    {
        set
        {
            if (match_InningScore != null)
                match_InningScore.isGridRepos = value;
        }
        get
        {
            if (match_InningScore != null)
                return match_InningScore.isGridRepos;

            return false;
        }
    }

    /// <summary>
    /// Same forwarding as isGridRepos: a set is lost and a get returns false when match_InningScore
    /// is unassigned.
    /// </summary>
    public bool isViewRepos
    {
        set
        {
            if (match_InningScore != null)
                match_InningScore.isViewRepos = value;
        }
        get
        {
            if (match_InningScore != null)
                return match_InningScore.isViewRepos;

            return false;
        }
    }

    public override void Init()
    {
        base.Init();

        // The team label is set from a numeric id through UIUtil.SetLabel rather than from literal
        // text.
        UIUtil.SetLabel(label_team, 912236);
    }

    public override void Clear()
	{
		base.Clear();
	}

    /// <summary>
    /// Team units update before the scores, and a missing unit only skips its side.
    /// </summary>
    public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameScore gameScore)
    {
        if (unit_awayTeamInfo != null)
            unit_awayTeamInfo.Apply(awayTeam);

        if (unit_homeTeamInfo != null)
            unit_homeTeamInfo.Apply(homeTeam);

        RefreshScore(gameScore);
    }

    public void Apply(Season.Team awayTeam, Season.Team homeTeam, Match.GameScore gameScore)
    {
        if (unit_awayTeamInfo != null)
            unit_awayTeamInfo.Apply(awayTeam);

        if (unit_homeTeamInfo != null)
            unit_homeTeamInfo.Apply(homeTeam);

        RefreshScore(gameScore);
    }

    public void Apply(Versus.MatchTeam awayTeam, Versus.MatchTeam homeTeam, Match.GameScore gameScore)
    {
        if (unit_awayTeamInfo != null)
            unit_awayTeamInfo.Apply(awayTeam);

        if (unit_homeTeamInfo != null)
            unit_homeTeamInfo.Apply(homeTeam);

        RefreshScore(gameScore);
    }

    /// <summary>
    /// Can be called alone to update scores without touching the team units.
    /// MatchInningScoreUI.Apply reads score.inning directly, whereas MatchScoreRecordUI checks for
    /// a null score.
    /// </summary>
    public void RefreshScore(Match.GameScore gameScore)
	{
        if(match_InningScore != null)
            match_InningScore.Apply(gameScore);
        
        if(match_scoreRecord != null)
            match_scoreRecord.Apply(gameScore);
	}

    public void Reposition()
    {
        if(match_InningScore != null)
            match_InningScore.Reposition();
    }

    public void ResetPosition()
    {
        if(match_InningScore != null)
            match_InningScore.ResetPosition();
    }

    /// <summary>
    /// Both defaults are zero and pass through unchanged to the inning grid's scroll view.
    /// </summary>
    public void SetDrag(float x = 0.0f, float y = 0.0f)
    {
        if(match_InningScore != null)
            match_InningScore.SetDrag(x,y);
    }
}
