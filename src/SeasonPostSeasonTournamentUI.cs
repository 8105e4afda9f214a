/*
 * Lays out a postseason bracket by mapping each schedule to a slot chosen from its series type,
 * its first team's league and the Config region flags. Each serialized slot object is wrapped once
 * in an Item that finds its two team rows. Apply(PostSeason) first hides every slot, which also
 * creates the missing wrappers. It then fills slots through the private Apply overloads, which
 * look a slot's Item up by GameObject. Inside an Item, Set writes logo, short name and win count
 * for one row, and shows the win line or lose mark once a series has ended.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonPostSeasonTournamentUI : UIBase
{
    /// <summary>
    /// Wraps one bracket slot with two team rows; every array is indexed 0 for the child named
    /// team1 and 1 for team2.
    /// </summary>
    public class Item
    {
        public GameObject go = null;
        public GameObject[] team = new GameObject[2];
        public UISprite[] logo = new UISprite[2];
        public UILabel[] name = new UILabel[2];
        public GameObject[] line = new GameObject[2];
        public UILabel[] wincount = new UILabel[2];
        public GameObject[] lose = new GameObject[2];

        public Item(GameObject _go)
        {
            go = _go;

            // A missing team child leaves that index null in every array, and Active skips null
            // rows.
            for(int nIndex = 0; nIndex < 2; ++nIndex)
            {
                Transform child = go.transform.Find("team" + (nIndex + 1).ToString());

                if(child != null)
                {
                    team[nIndex] = child.gameObject;
                    logo[nIndex] = child.Find("logo").GetComponent<UISprite>();
                    name[nIndex] = child.Find("teamname").GetComponent<UILabel>();

                    // The line and lose children are optional; Set returns before touching the
                    // markers when line is absent.
                    if (child.Find("line") != null)
                        line[nIndex] = child.Find("line").gameObject;
                    
                    wincount[nIndex] = child.Find("label_wincount").GetComponent<UILabel>();

                    if (child.Find("lose") != null)
                        lose[nIndex] = child.Find("lose").gameObject;
                }               
            }
        }

        public void Active(bool bShow)
        {
            for (int nIndex = 0; nIndex < 2; ++nIndex)
            {
                if (team[nIndex] != null)
                    team[nIndex].SetActive(bShow);
            }
        }

        /// <summary>
        /// For the S series the first team goes in the top row, while every other series puts the
        /// second team on top. A team counts as the winner only when winTeamID equals its teamID.
        /// </summary>
        public void Apply(Season.PostSeasonSchedule schedule)
        {
            Active(true);

            if (schedule.seriesType == SeasonSeries.PostSeason_S)
            {
                Set(schedule.firstTeam, 0, schedule.winTeamID == schedule.firstTeam.teamID ? true : false, schedule.isSeriesEnding);
                Set(schedule.secondTeam, 1, schedule.winTeamID == schedule.secondTeam.teamID ? true : false, schedule.isSeriesEnding);
            }
            else
            {
                Set(schedule.secondTeam, 0, schedule.winTeamID == schedule.secondTeam.teamID ? true : false, schedule.isSeriesEnding);
                Set(schedule.firstTeam, 1, schedule.winTeamID == schedule.firstTeam.teamID ? true : false, schedule.isSeriesEnding);
            }
        }

        /// <summary>
        /// Single-row form for a champion slot: row 0 is filled and bEnd is passed as true, so its
        /// markers are shown at once.
        /// </summary>
        public void Apply(Season.PostSeasonSchedule.TEAM team, bool bWin)
        {
            Active(true);

            Set(team, 0, bWin, true);
        }

        void Set(Season.PostSeasonSchedule.TEAM teamdata, int index, bool bWin, bool bEnd)
        {
            // A team ID with no team table entry hides only that row and leaves the other row as
            // it was.
            TeamListData list = TeamListTBL.GetData(teamdata.teamID);

            if (list == null)
            {
                team[index].SetActive(false);
                return;
            }

            TeamGroupData Group = TeamGroupTBL.GetData(Manage.Utility.GetTeamNoFromTeamID(teamdata.teamID));

            // logo

            UIUtil.SetSprite(AppAtlas.Utility.GetTeamSymbolAtlas(logo[index]), list.teamSymbol);

            // team name

            UIUtil.SetLabel(name[index], Manage.Utility.GetString(Group.teamNameShortNo));

            // wincount

            UIUtil.SetLabel(wincount[index], teamdata.winCount);

            // line lose 

            if (line[index] == null)
                return;

            // While a series is running both markers stay hidden. After it ends the winner shows
            // the line and the loser the lose mark, so bWin false gives line off and lose on.
            if (!bEnd)
            {
                line[index].SetActive(false);
                lose[index].SetActive(false);
            }
            else
            {
                line[index].SetActive(bWin);
                lose[index].SetActive(!bWin);
            }
        }
    }

    /// <summary>
    /// Slot objects assigned in the inspector and addressed by the indices chosen in
    /// Apply(PostSeason); CYVERA uses indices 0 to 9, so it needs at least ten entries.
    /// </summary>
    [SerializeField] GameObject[] SeriesItem;

    /// <summary>
    /// Item wrappers are cached by slot GameObject across calls, added lazily by Hide and searched
    /// linearly by the Apply overloads.
    /// </summary>
    List<Item> itemlist = new List<Item>();

    public void Apply(Season.PostSeason postSeason)
    {
        // Hiding every slot first also registers its Item. The later Apply(GameObject, ...)
        // lookups depend on this and do nothing for a slot that has no Item.
        for(int nIndex = 0; nIndex < SeriesItem.Length; ++nIndex)
        {
            Hide(SeriesItem[nIndex]);
        }

        // Holds the team IDs of the C series, two per series in schedule order, so the B series
        // below can tell whether they follow a C series.
        int[] itemList = new int[4];

        int nViewID = 0;

        for (int rowIndex = 0; rowIndex < postSeason.schedules.Count; ++rowIndex)
        {
            if (postSeason.schedules[rowIndex].seriesType != SeasonSeries.PostSeason_C)
                continue;

            itemList[nViewID++] = postSeason.schedules[rowIndex].firstTeamID;
            itemList[nViewID++] = postSeason.schedules[rowIndex].secondTeam.teamID;
        }

        for (int nIndex = 0; nIndex < postSeason.schedules.Count; ++nIndex)
        {
            TeamGroupData Group = TeamGroupTBL.GetData(Manage.Utility.GetTeamNoFromTeamID(postSeason.schedules[nIndex].firstTeam.teamID));

            if (Group == null)
                continue;

            if (postSeason.schedules[nIndex].seriesType == SeasonSeries.PostSeason_C)
            {
                // League 1 uses slots 0 to 3 and the other league uses 4 to 7; for example, a
                // league-1 A series on CYVERA lands in slot 3.
                nViewID = Group.teamLeague == 1 ? 0 : 4;
            }
            else if (postSeason.schedules[nIndex].seriesType == SeasonSeries.PostSeason_B)
            {
                // On CYVERA, a B series with either team from a C series goes to slot 1/5, otherwise
                // to slot 2/6. SYVIZO always uses slot 1.
                for (int ni = 0; ni < itemList.Length; ++ni)
                {
                    if (Config.isCYVERA)
                    {
                        if (itemList[ni] == postSeason.schedules[nIndex].firstTeamID
                            || itemList[ni] == postSeason.schedules[nIndex].secondTeam.teamID)
                        {
                            nViewID = Group.teamLeague == 1 ? 1 : 5;
                            break;
                        }

                        nViewID = Group.teamLeague == 1 ? 2 : 6;
                    }
                    else if (Config.isSYVIZO)
                    {
                        nViewID = 1;
                    }
                }
            }
            else if (postSeason.schedules[nIndex].seriesType == SeasonSeries.PostSeason_A)
            {
                if (Config.isCYVERA)
                {
                    nViewID = Group.teamLeague == 1 ? 3 : 7;
                }
                else if (Config.isSYVIZO)
                {
                    nViewID = 2;
                }
            }
            else if (postSeason.schedules[nIndex].seriesType == SeasonSeries.PostSeason_S)
            {
                // A nonzero winTeamID means a champion is decided, so the winner is also shown
                // alone in its own slot before the series slot is filled.
                if (postSeason.schedules[nIndex].winTeamID != 0)
                {
                    if (Config.isCYVERA)
                        nViewID = 9;
                    else if (Config.isSYVIZO)
                        nViewID = 4;
                    else if (Config.isCPBL)
                        nViewID = 1;

                    Apply(SeriesItem[nViewID], postSeason.schedules[nIndex].winTeam, true);
                }

                if (Config.isCYVERA)
                    nViewID = 8;
                else if (Config.isSYVIZO)
                    nViewID = 3;
                else if (Config.isCPBL)
                    nViewID = 0;
            }
            else
            {
                continue;
            }

            // Series types not handled above were skipped by continue, so only C, B, A and S
            // schedules reach this call.
            Apply(SeriesItem[nViewID], postSeason.schedules[nIndex]);
        }
    }

    /// <summary>
    /// On the first call for a GameObject no Item exists yet, so one is built and the method
    /// recurses once, now finding and deactivating it.
    /// </summary>
    void Hide(GameObject go)
    {
        for (int nIndex = 0; nIndex < itemlist.Count; ++nIndex)
        {
            if (itemlist[nIndex].go == go)
            {
                itemlist[nIndex].Active(false);
                return;
            }
        }

        itemlist.Add(new Item(go));

        Hide(go);
        
    }

    /// <summary>
    /// Forwards the schedule to the Item registered for go and does nothing when no Item matches.
    /// </summary>
    void Apply(GameObject go, Season.PostSeasonSchedule schedule)
    {
        for (int nIndex = 0; nIndex < itemlist.Count; ++nIndex)
        {
            if (itemlist[nIndex].go == go)
            {
                itemlist[nIndex].Apply(schedule);
                return;
            }
        }
    }

    /// <summary>
    /// Same lookup as above, but fills only the single champion row of the matched Item.
    /// </summary>
    void Apply(GameObject go, Season.PostSeasonSchedule.TEAM team, bool bWin)
    {
        for (int nIndex = 0; nIndex < itemlist.Count; ++nIndex)
        {
            if (itemlist[nIndex].go == go)
            {
                itemlist[nIndex].Apply(team, bWin);
                return;
            }
        }
    }
}
