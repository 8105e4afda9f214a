/*
 * Fills a seven-row table of post-season game results for the user's series. Apply looks up the
 * user's schedule through the season singleton. For each game slot it decides from the current
 * round number whether that game is finished, then hands the row its match info. Each
 * MainPSGameResult row then writes into its labels either the user's side, score and outcome, or
 * placeholder text.
 */
using UnityEngine;
using DG.Tweening;

public class SeasonMainPSGameResultUI : UIBase
{
    [SerializeField] private Unit.StringUIs stringUIs;
    [SerializeField] private MainPSGameResult[] lstGameResult;

    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        SetDefaultUI();
    }

    private void SetDefaultUI()
    {
        Unit.StringUIs.SetLabel(this.stringUIs,
                                       0,
                                       Manage.Utility.GetString(911217));

        Unit.StringUIs.SetLabel(this.stringUIs,
                                       1,
                                       Manage.Utility.GetString(911218));

        Unit.StringUIs.SetLabel(this.stringUIs,
                                       2,
                                       Manage.Utility.GetString(911219));

        Unit.StringUIs.SetLabel(this.stringUIs,
                               3,
                               Manage.Utility.GetString(911220));
    }

    public void Apply()
    {
        Season.PostSeasonSchedule schedule = seasonMgr.postSeason.FindScheduleByUserMatch(seasonMgr.seriesType);

        // When no schedule is found, the rows keep whatever they showed before.
        if (schedule == null)
        {
            return;
        }

        Season.MatchInfo info = null;

        // The loop reads seven entries from lstGameResult, so the serialized array needs at least
        // seven rows.
        for (int i = 0; i < 7; i++)
        {
            bool gameOver = false;

            // A game counts as finished when it comes before the current round. With roundNumber
            // 3, slots 0 and 1 (games 1 and 2) show results and slots 2 to 6 show placeholders.
            if (seasonMgr.roundNumber - 1 > i)
            {
                gameOver = true;
                // info is assigned only for finished games. Unfinished rows receive the value left
                // from the last finished game, or null, and do not read it.
                info = schedule.matchSchedule.matchInfos[i];
            }

            this.lstGameResult[i].Apply(gameOver,
                                        i + 1,
                                        this.seasonMgr.roundNumber,
                                        info);
        }

    }

    [System.Serializable]
    public class MainPSGameResult
    {
        public UILabel label_Game;
        public UILabel label_FieldType;
        public UILabel label_Score;
        public UILabel label_Result;

        public void Apply(bool gameOver, int matchIndex, int currMatchNo, Season.MatchInfo info)
        {
            UIColor color = CustomColor.Color_06;

            UIUtil.SetLabel(this.label_Game,
                                  Manage.Utility.GetStringFormat(911021, matchIndex),
                                  color);

            if (gameOver == true)
            {
                // A finished game without match info returns after writing only the game number,
                // leaving the other labels unchanged.
                if (info == null)
                {
                    return;
                }

                FieldType fieldType = FieldType.Home;

                // The user is treated as home unless their team ID equals the away team ID.
                if(Singleton<UserBase>.Inst.TeamID == info.awayTeamID)
                {
                    fieldType = FieldType.Away;
                }

                int resultKey = 0;

                // Ties fall into the else branches: at 4 to 4, a home user gets key 900434 and an
                // away user gets 900433.
                if (fieldType == FieldType.Home)
                {
                    if (info.homeTeamScore > info.awayTeamScore)
                    {
                        color = CustomColor.Color_12;
                        resultKey = 900433;
                    }
                    else
                    {
                        resultKey = 900434;
                    }
                }
                else
                {
                    if (info.homeTeamScore > info.awayTeamScore)
                    {
                        resultKey = 900434;
                    }
                    else
                    {
                        resultKey = 900433;
                    }
                }

                string str_FieldType = "";

                if (fieldType == FieldType.Home)
                {
                    str_FieldType = Manage.Utility.GetString(900413);
                }
                else
                {
                    str_FieldType = Manage.Utility.GetString(900412);
                }

                string score = "";

                // Both formats take the away score first and the home score second; only the
                // format string ID differs by side.
                if (fieldType == FieldType.Home)
                {
                    score = Manage.Utility.GetStringFormat(911223,
                                                                info.awayTeamScore,
                                                                info.homeTeamScore);
                }
                else
                {
                    score = Manage.Utility.GetStringFormat(911222,
                                                                info.awayTeamScore,
                                                                info.homeTeamScore);
                }

                string result = Manage.Utility.GetString(resultKey);

                UIUtil.SetLabel(this.label_FieldType, str_FieldType, color);
                UIUtil.SetLabel(this.label_Score, score, color);
                UIUtil.SetLabel(this.label_Result, result, color);
            }
            else
            {
                // Unplayed games show the same placeholder text in all three labels.
                UIUtil.SetLabel(this.label_FieldType, Module_UI.DrawGameOverText(), color);
                UIUtil.SetLabel(this.label_Score, Module_UI.DrawGameOverText(), color);
                UIUtil.SetLabel(this.label_Result, Module_UI.DrawGameOverText(), color);
            }
        }
    }
}
