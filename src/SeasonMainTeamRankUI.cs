/*
 * Shows the ranking table for the user team's own league and division. Init sets up the scroll
 * view's item pool and writes the five column headers. Apply takes the ranking from the
 * SeasonManager singleton. SetRankList then rebuilds the list with one row per team rank, in
 * stored order.
 */
using UnityEngine;

public class SeasonMainTeamRankUI : UIBase
{
    [SerializeField] private Unit.StringUIs stringUIs;

    [SerializeField] private Unit.ScrollViewUI uiScrollView;

    SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public override void Init()
    {
        base.Init();        
        // Pool must exist before SetRankList adds rows.
        uiScrollView.MakeGameObjectPool((int)SeasonTeamRankListItem.UIIndex.MAX, 1);

        SetDefaultUI();
    }

    void SetDefaultUI()
    {
        // Headers skip text ids 3 and 4, so label slot 3 shows header 5 and slot 4 shows header 6.
        Unit.StringUIs.SetLabel(stringUIs, 0, Manage.Utility.GetString((int)TextID.SeasonRank_TableHeader_0));    //Rank.
        Unit.StringUIs.SetLabel(stringUIs, 1, Manage.Utility.GetString((int)TextID.SeasonRank_TableHeader_1));    //Team.
        Unit.StringUIs.SetLabel(stringUIs, 2, Manage.Utility.GetString((int)TextID.SeasonRank_TableHeader_2));    //Fan
        Unit.StringUIs.SetLabel(stringUIs, 3, Manage.Utility.GetString((int)TextID.SeasonRank_TableHeader_5));    //Rate
        Unit.StringUIs.SetLabel(stringUIs, 4, Manage.Utility.GetString((int)TextID.SeasonRank_TableHeader_6));    //Diff.
    }

    public void Apply()
    {        
        SetRankList(seasonMgr.teamRanking.GetRanking(seasonMgr.userTeam.league, seasonMgr.userTeam.division));        
    }

    void SetRankList(Season.TeamRanking rank)
    {
        if (uiScrollView != null)
        {
            // Clears old rows so repeated Apply calls do not stack entries; an empty ranking
            // leaves the list empty.
            uiScrollView.RemoveAll();

            int idx = 0;

            while (rank.teamRanks.Count > idx)
            {
                SeasonTeamRankListItem rankItem = uiScrollView.AddItem<SeasonTeamRankListItem>();
                rankItem.Apply(rank.teamRanks[idx]);

                ++idx;
            }

            // Reposition lays out the new rows, then ResetPosition scrolls back to the start.
            uiScrollView.Reposition();
            uiScrollView.ResetPosition();
        }
    }
}
