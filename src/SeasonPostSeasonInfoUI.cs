/*
 * Shows the post-season summary panel: the difficulty name, the emblem of the current series and
 * the user team's win-loss count in that series, then lets the embedded game-result view refresh.
 * Init prepares the child view, and Apply reads everything from the SeasonManager it is given.
 */
using UnityEngine;
using Season;
using static AppAtlas;
using UnityEngine.UI;

public class SeasonPostSeasonInfoUI : UIBase
{
    [SerializeField]
    private SeasonMainPSGameResultUI ui_PSGameResult;
    [SerializeField]
    private UILabel label_LevelInfo;
    [SerializeField]
    private UISprite sprite_PostSeasonEmblem;
    [SerializeField]
    private UILabel label_MatchRecord;

    private SeasonInfo seasonInfo = null;
    
    public override void Init()
    {
        base.Init();

        if (null != ui_PSGameResult)
            ui_PSGameResult.Init();

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void SetDefaultUI()
    {

    }

    public void Apply(SeasonManager seasonMgr)
    {
        // Each setter reads straight from seasonMgr, so seasonMgr and its seasonInfo must be
        // non-null.
        SetLevelInfo(seasonMgr.seasonInfo);
        SetSeriesEmblem(seasonMgr.seriesType);
        SetRecordInfo(seasonMgr);

        if (null != ui_PSGameResult)
            ui_PSGameResult.Apply();
    }

    private void SetLevelInfo(SeasonInfo seasonInfo)
    {
        SeasonSettingDifficult settingDif = Season.Utility.GetSeasonDifficultData(seasonInfo.seasonLevel);

        // Resolves the difficulty's name string, then inserts it into format string 911036.
        string levelName = Manage.Utility.GetString(settingDif.nameStringID);

        UIUtil.SetLabel(label_LevelInfo, Manage.Utility.GetStringFormat(911036, new object[] { levelName }));
    }

    /// <summary>
    /// 시리즈(Advance, Change, Winner) 엠블럼 셋팅
    /// </summary>
    private void SetSeriesEmblem(SeasonSeries type)
    {
        PostSeasonMatchData data = null;

        data = Season.Utility.GetPostSeasonMatchData(type);
        if (null == data)
        {
            // With no match data, the emblem is left in whatever state it was in before.
            Debug.LogErrorFormat("[Season.Utility] Invalid SeasonSeries type : {0}", type);
            return;
        }

        // The sprite is shown before the atlas check, so a missing atlas or texture leaves it
        // visible with its previous sprite.
        UIUtil.SetActive(this.sprite_PostSeasonEmblem, true);
        sprite_PostSeasonEmblem.atlas = AppAtlas.Utility.GetSeasonEmblemAtlas();

        if (sprite_PostSeasonEmblem.atlas == null || sprite_PostSeasonEmblem.atlas.texture == null)
            return;

        UIUtil.SetSprite(sprite_PostSeasonEmblem, data.emblemName);
    }

    /// <summary>
    /// 포스트 시즌에서 사용자팀이 이긴 횟수 셋팅
    /// </summary>
    private void SetRecordInfo(SeasonManager seasonMgr)
    {
        PostSeasonSchedule schedule = seasonMgr.postSeason.FindScheduleByUserMatch(seasonMgr.seriesType);

        int myWinCount  = 0;
        int oppWinCount = 0;

        if(schedule == null)
            return;

        // The second team is tested for the user flag, and otherwise the first team is taken as
        // the user's. For example, if the first team has 3 wins and the user's second team has 1,
        // the label gets (1, 3).
        myWinCount  = (schedule.secondTeam.isUserTeam == true) ? schedule.secondTeam.winCount : schedule.firstTeam.winCount;
        oppWinCount = (schedule.secondTeam.isUserTeam == true) ? schedule.firstTeam.winCount : schedule.secondTeam.winCount;

        // If no schedule is found, the early return leaves the previous text in place.
        UIUtil.SetLabel(label_MatchRecord, Manage.Utility.GetStringFormat(911221, new object[] { myWinCount, oppWinCount }));
    }
}
