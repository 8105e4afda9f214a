/*
 * Fills an in-match season panel from SeasonManager.Inst with the series title, round number,
 * inning and score, each side's field label, emblem and color, an inter-league marker and the
 * match mission. Apply sets all of these, while Refresh only reapplies the two team blocks. Before
 * a match starts, team data comes from the user's scheduled match play; once
 * seasonInfo.isMatchPlaying is true it comes from the live match data. While filling team blocks,
 * ApplyTeamInfo records each side's league in shared fields, which SetActiveInterLeagueInfo then
 * compares, so that call must follow both team calls.
 */
using UnityEngine;

using Match;
using Season;
using System;

public class SeasonMatchPlayingStateUI : UIBase, SeasonStateInfoUI.IAction
{
    /// <summary>
    /// Serializable widget group for one side, so the away and home blocks can be wired in the
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class SeasonMatchPlayingTeamInfo
    {
        public UILabel label_FieldType;
        public UISprite sprite_TeamColor;
        public UITexture texture_TeamLogo;

        public void ApplyTeamInfo(TeamInfo teamInfo)
        {
            UIUtil.SetLabel(label_FieldType, GetFieldType(teamInfo.fieldType));
            SetTeamEmblem(texture_TeamLogo, teamInfo.teamID);
            SetTeamColor(teamInfo.teamNo);
        }

        /// <summary>
        /// Any field type other than Away or Home yields an empty label.
        /// </summary>
        string GetFieldType(FieldType eField)
        {
            switch (eField)
            {
                case FieldType.Away:
                    return Manage.Utility.GetString(900412);
                case FieldType.Home:
                    return Manage.Utility.GetString(900413);
            }

            return "";
        }

        /// <summary>
        /// With no team list entry the emblem name stays null and is still passed to
        /// GetTeamEmblemTexture; returns the same widget, or null when none is wired.
        /// </summary>
        UITexture SetTeamEmblem(UITexture ui, int teamID)
        {
            if (ui == null)
                return null;

            string teamEmblem = null;
            TeamListData teamListData = Manage.Utility.GetTeamListData(teamID);
            if (teamListData != null)
                teamEmblem = teamListData.teamLogo_Temp02;

            UIUtil.SetTexture(ui, Manage.Utility.GetTeamEmblemTexture(teamEmblem));
            return ui;
        }

        /// <summary>
        /// Color goes through the team group's main color id; when no color entry exists the sprite
        /// keeps its current color.
        /// </summary>
        void SetTeamColor(int teamNo)
        {
            TeamGroupData teamGroupData = TeamGroupTBL.GetData(teamNo);
            TeamColorData teamColorData = TeamColorTBL.GetData(teamGroupData.teamMainColorId);
            if (teamColorData != null)
                sprite_TeamColor.color = teamColorData.color;
        }
    }
 
    [SerializeField] Unit.StringUIs stringUIs;

    [SerializeField] UILabel label_SeasonTitle;
    [SerializeField] UILabel label_RoundNumber;
    [SerializeField] UILabel label_MatchInning;
    [SerializeField] UILabel label_MatchScore;

    [SerializeField] GameObject go_InterLeagueInfo;

    [SerializeField] SeasonMatchMissionUI uiMatchMission;

    [SerializeField] SeasonMatchPlayingTeamInfo uiAwayTeam;
    [SerializeField] SeasonMatchPlayingTeamInfo uiHomeTeam;

    /// <summary>
    /// Written only by ApplyTeamInfo on success paths; an early return leaves the previous value,
    /// and both start at 0, so they compare equal until set.
    /// </summary>
    int awayTeamLeague;
    int homeTeamLeague;

    SeasonManager seasonMgr { get { return SeasonManager.Inst; } }

    public override void Init()
    {
        base.Init();
        {
            SetDefaultUI();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Run once from Init; fills the first three stringUIs slots with fixed texts.
    /// </summary>
    void SetDefaultUI()
    {
        Unit.StringUIs.SetLabel(stringUIs, 0, Manage.Utility.GetString(911022));
        Unit.StringUIs.SetLabel(stringUIs, 1, Manage.Utility.GetString(911026));
        Unit.StringUIs.SetLabel(stringUIs, 2, Manage.Utility.GetString(911029));
    }

    public void Apply()
    {
        {
            SetSeriesName(seasonMgr.seriesType);
            // During a pennant race the user's match number replaces roundNumber.
            SetRoundNumber(!seasonMgr.isPennantRace ? seasonMgr.roundNumber : seasonMgr.GetUserMatchNo());
            SetResumeInfo(seasonMgr.resumeInfo);
            ApplyTeamInfo(uiAwayTeam, FieldType.Away, seasonMgr); //원정팀
            ApplyTeamInfo(uiHomeTeam, FieldType.Home, seasonMgr); //홈팀
            // Reads the leagues just stored by the two ApplyTeamInfo calls above.
            SetActiveInterLeagueInfo();

            SetMatchMission();
        }
    }

	/// <summary>
	/// Does not update the inter-league marker, even if the leagues change.
	/// </summary>
	public void Refresh()
	{
		ApplyTeamInfo(uiAwayTeam, FieldType.Away, seasonMgr); //원정팀
		ApplyTeamInfo(uiHomeTeam, FieldType.Home, seasonMgr); //홈팀
	}

	/// <summary>
	/// Returns false when a step of the lookup fails, but a false can come after the widgets were
	/// already updated.
	/// </summary>
	bool ApplyTeamInfo(SeasonMatchPlayingTeamInfo uiTeam, FieldType type, SeasonManager seasonMgr)
    {
        if (uiTeam == null)
            return false;

        // Pre-match path: builds a TeamInfo from the scheduled match's home or away team ID,
        // taking teamNo from the team list.
        if (seasonMgr.seasonInfo.isMatchPlaying == false)
        {
            Season.MatchPlay PU_match = seasonMgr.GetUserMatchPlay();
            if (PU_match == null)
                return false;

            Season.MatchInfo next = PU_match.matchInfo;
            if (next == null)
                return false;

            TeamInfo teamInfo = new TeamInfo();
            teamInfo.fieldType = type;
            teamInfo.teamID = (type == FieldType.Home) ? next.homeTeamID : next.awayTeamID;
            TeamListData data = Manage.Utility.GetTeamListData(teamInfo.teamID);
            if (data == null)
                return false;

            teamInfo.teamNo = data.teamNo;
            uiTeam.ApplyTeamInfo(teamInfo);

		    {
			    // League is stored only if a group entry exists, yet the method still returns true
			    // without one.
			    TeamGroupData PU_groupInfo = TeamGroupTBL.GetData(teamInfo.teamNo);
			    if (PU_groupInfo != null)
			    {
				    if (type == FieldType.Home)
				    {
					    homeTeamLeague = PU_groupInfo.teamLeague;
				    }
				    else
				    {
					    awayTeamLeague = PU_groupInfo.teamLeague;
				    }
			    }
		    }

            return true;
        }

        // Live path: the match team manager supplies the side's team, and its league comes from
        // the season team found by teamID.
        Match.TeamInfo PU_teamInfo = seasonMgr.matchDataMgr.teamMgr.GetTeam(type);
        if (PU_teamInfo == null)
            return false;

        uiTeam.ApplyTeamInfo(PU_teamInfo);

        Season.Team PU_teamData = seasonMgr.teamMgr.FindTeam(PU_teamInfo.teamID);
        if (PU_teamData == null)
            return false;

        if (type == FieldType.Home)
        {
            homeTeamLeague = PU_teamData.league;
        }     
        else
        {
            awayTeamLeague = PU_teamData.league;
        }

		return true;
    }

    void SetSeriesName(SeasonSeries series)
    {
        UIUtil.SetLabel(label_SeasonTitle, Season.App.Utility.GetSeasonSeriesName(series));
    }

    void SetRoundNumber(int roundNo)
    {
        UIUtil.SetLabel(label_RoundNumber, Manage.Utility.GetStringFormat(911021, roundNo));
    }

    void SetResumeInfo(Season.ResumeInfo info)
    {
        UIUtil.SetLabel(label_MatchInning, Season.App.Utility.GetSeasonInningTypeName(info.inning, info.inningType));
        // Away score comes first, e.g. away 3 and home 5 shows "3 : 5".
        UIUtil.SetLabel(label_MatchScore, string.Format("{0} : {1}", info.awayScore, info.homeScore));
    }

    void SetMatchMission()
    {
        uiMatchMission.Apply( seasonMgr.matchMission );
    }

    void SetActiveInterLeagueInfo()
    {
        // Marker shows only when the leagues differ, e.g. 1 and 2.
        if (awayTeamLeague == homeTeamLeague)
        {
            UIUtil.SetActive(go_InterLeagueInfo, false);
        }     
        else
        {
            UIUtil.SetActive(go_InterLeagueInfo, true);
        }
    }

    /// <summary>
    /// Opens the mission box read-only with the current mission and season level.
    /// </summary>
    public void OnClickMatchMission()
    {
        SeasonMatchMissionBoxUI.Open(SeasonMatchMissionBoxUI.Type.View, seasonMgr.matchMission, seasonMgr.seasonLevel);
    }
}
