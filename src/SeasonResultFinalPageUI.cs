/*
 * Fills the final season-result page: Init localizes the fixed labels and prepares two nested
 * serializable panel groups, and ApplyResult then fills the title bar, the final record and the
 * reward panel from the SeasonManager singleton. Init has to run before ApplyResult because the
 * reward item views are set up in RewardGroupUI.Init. The title bar reads seasonSetInfo, while the
 * record and reward groups read seasonInfo. OnNextPage plays the confirm sound and hands control
 * to whoever set onNextPage.
 */
using UnityEngine;
using Manage;
using Unit;
using Utility = Manage.Utility;

/// <summary>
/// シーズン結果確定ページ詳画面UI
/// </summary>
public class SeasonResultFinalPageUI : UIBase
{
    /// <summary>
    /// Inspector-assigned references; Init and ApplyResult use them without null checks.
    /// </summary>
    [SerializeField]
    private SeasonResultTopbarInfoUI uiTopbarInfo = null;
    [SerializeField]
    private FinalRecordGroupUI uiFinalRecordInfo = null;
    [SerializeField]
    private RewardGroupUI uiRewardInfo = null;
    [SerializeField]
    private UIButton button_Next = null;

    /// <summary>
    /// Raised by OnNextPage; when it is null, pressing next only plays the sound.
    /// </summary>
    public dgOnUIEvent onNextPage = null;

    /// <summary>
    /// Looked up from the singleton on every access, so each Apply call reads the manager's current
    /// data rather than a cached copy.
    /// </summary>
    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        // Reward slot views are initialized here, so skipping Init before ApplyResult leaves
        // uxRewardItems unprepared.
        uiFinalRecordInfo.Init();
        uiRewardInfo.Init();
        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void SetDefaultUI()
    {
        // The next button is enabled and given its localized caption once, at init time.
        UIUtil.SetButton(button_Next, true, Utility.GetString(900951));
    }

    #region 結果情報セット

    /// <summary>
    /// 結果反映
    /// </summary>
    public void ApplyResult()
    {
        // Each step pulls its own data from seasonMgr, so calling ApplyResult again refreshes all
        // three areas.
        SetTitlebarInfo();
        SetFinalRecordInfo();
        SetResultInfo();
    }

    #region タイトルバー情報

    void SetTitlebarInfo()
    {
        string screenTitle = Utility.GetString(911125);
        // Both subtitles stay empty when no difficulty data exists for the level, and the top bar
        // is still applied with just the screen title.
        string subTitle_Set = string.Empty;
        string subTitle_Season = string.Empty;

        SeasonSetInfo setInfo = seasonMgr.seasonSetInfo;

        // The level comes from seasonSetInfo here, whereas FinalRecordGroupUI takes it from
        // seasonInfo.
        SeasonSettingDifficult diffData = Season.Utility.GetSeasonDifficultData(setInfo.seasonLevel);
        if (diffData != null)
        {
            string modeName = Utility.GetString(diffData.nameStringID);

            subTitle_Set = Utility.GetStringFormat(911142, diffData.gameCount);
            subTitle_Season = Utility.GetStringFormat(911036, modeName);
        }

        uiTopbarInfo.Apply(screenTitle, subTitle_Set, subTitle_Season);
    }
    #endregion

    /// <summary>
    /// 最終記録情報
    /// </summary>
    void SetFinalRecordInfo()
    {
        uiFinalRecordInfo.Apply(seasonMgr);
    }

    /// <summary>
    /// リザルト情報
    /// </summary>
    void SetResultInfo()
    {
        uiRewardInfo.Apply(seasonMgr);
    }
    #endregion

    public void OnNextPage()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        // Guarded so an unset callback is simply skipped.
        if (null != onNextPage) { onNextPage(); }
    }

    #region 記録情報グループクラス

    /// <summary>
    /// Serializable so Unity stores these label references inline on the parent component, without
    /// a separate MonoBehaviour.
    /// </summary>
    [System.Serializable]
    class FinalRecordGroupUI
    {
        [SerializeField]
        UILabel label_RecordTitle = null;

        [SerializeField]
        UILabel label_LevelTitle = null;
        [SerializeField]
        UILabel label_LevelMainValue = null;

        [SerializeField]
        UILabel label_PennantRaceTitle = null;
        [SerializeField]
        UILabel label_PennantRaceMainValue = null;
        [SerializeField]
        UILabel label_PennantRaceSubValue = null;

        [SerializeField]
        UILabel label_PostSeasonTitle = null;
        [SerializeField]
        UILabel label_PostSeasonMainValue = null;
        [SerializeField]
        UILabel label_PostSeasonSubValue = null;

        public void Init()
        {
            // Only the static titles are set here; the values are filled later by Apply.
            UIUtil.SetLabel(label_RecordTitle, Utility.GetString(911126));

            UIUtil.SetLabel(label_LevelTitle, Utility.GetString(911008));
            UIUtil.SetLabel(label_PennantRaceTitle, Utility.GetString(911127));
            UIUtil.SetLabel(label_PostSeasonTitle, Utility.GetString(911128));
        }

        public void Apply(SeasonManager seasonMgr)
        {
            SeasonInfo sInfo = seasonMgr.seasonInfo;

            // Only the name string ID of this difficulty entry is used, to label the league level.
            SeasonSettingDifficult levelData = Season.Utility.GetSeasonDifficultData(sInfo.seasonLevel);

            //  リーグレベル
            UIUtil.SetLabel(label_LevelMainValue, GetSeasonLevelType(levelData.nameStringID));

            //  ペナントレース
            UIUtil.SetLabel(label_PennantRaceMainValue, GetPennatRaceRank(sInfo.pennatRaceRank));
            // Shows the user team's win, loss and draw counts from its rank info through format
            // 911... string 913011.
            UIUtil.SetLabel(label_PennantRaceSubValue, GetPennatRaceResult(seasonMgr.userTeam.rankInfo));

            //  ポストシーズン
            UIUtil.SetLabel(label_PostSeasonMainValue, GetPostSeasonRank(sInfo.seriesRank, sInfo.isHasPostSeason, seasonMgr.userTeamLeague));
            UIUtil.SetLabel(label_PostSeasonSubValue, GetPostSeasonResult(sInfo, seasonMgr.postSeason));
        }

        /// <summary>
        /// シーズンレベル種類を取得
        /// </summary>
        /// <param name="seasonNameID">シーズンレベルネームID</param>
        /// <returns></returns>
        string GetSeasonLevelType(int seasonNameID)
        {
            // A name ID of 0 shows the "----" placeholder instead of a string lookup; any other
            // ID, such as 911008, is resolved as a localized string.
            return seasonNameID == 0 ? "----" : Utility.GetString(seasonNameID);
        }

        /// <summary>
        /// シーズンレベル試合数を取得
        /// </summary>
        /// <param name="gameCount">シーズンゲーム試合数</param>
        /// <returns></returns>
        string GetSeasonLevelMatchCount(int gameCount)
        {
            return Utility.GetStringFormat(911034, gameCount);
        }

        /// <summary>
        /// ペナントレース順位
        /// </summary>
        /// <param name="ranking">順位</param>
        /// <returns></returns>
        string GetPennatRaceRank(int ranking)
        {
            return Utility.GetStringFormat(900414, ranking);
        }

        /// <summary>
        /// ペナントレース勝敗分
        /// </summary>
        /// <param name="rankInfo">Rank情報</param>
        /// <returns></returns>
        string GetPennatRaceResult(Season.TeamRankInfo rankInfo)
        {
            return Utility.GetStringFormat(913011, rankInfo.winCount, rankInfo.loseCount, rankInfo.drawCount);
        }

        /// <summary>
        /// ポストシーズン順位
        /// </summary>
        /// <param name="ranking">順位</param>
        /// <param name="isHasPostSeason">ポストシーズンをチェック</param>
        /// <returns></returns>
        string GetPostSeasonRank(int ranking, bool isHasPostSeason, int userTeamLeague)
        {
            // When the season had no postseason, the rank shows "----" whatever the ranking value
            // is.
            return isHasPostSeason ? Season.App.Utility.GetPostSeasonSeriseResultName(ranking, userTeamLeague) : "----";
        }

        /// <summary>
        /// ポストシーズンシリーズ結果
        /// </summary>
        /// <param name="sInfo">シーズン情報</param>
        /// <param name="postSeason">ポストシーズン</param>
        /// <returns></returns>
        string GetPostSeasonResult(SeasonInfo sInfo, Season.PostSeason postSeason)
        {
            // Every path that cannot produce a record ends in the same "----" placeholder: no
            // postseason object, no postseason flag, an unmatched series, a missing schedule, an
            // ineligible schedule or no user team.
            if (null == postSeason || false == sInfo.isHasPostSeason) { return "----"; }

            Season.PostSeasonSchedule schedule = null;

            // seriesRank is read as the furthest series reached; SeriesResult has no schedule of
            // its own, so it looks up the PostSeason_S schedule, and any value outside the five
            // listed cases falls to the default.
            SeasonSeries resultSeries = (SeasonSeries)sInfo.seriesRank;
            switch (resultSeries)
            {
                case SeasonSeries.PostSeason_C:
                    schedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_C);
                    break;
                case SeasonSeries.PostSeason_B:
                    schedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_B);
                    break;
                case SeasonSeries.PostSeason_A:
                    schedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_A);
                    break;
                case SeasonSeries.PostSeason_S:
                    schedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_S);
                    break;
                case SeasonSeries.SeriesResult:
                    schedule = postSeason.FindScheduleByUserMatch(SeasonSeries.PostSeason_S);
                    break;
                default: return "----";
            }

            if (null == schedule) { return "----"; }

            // The record is shown only for a schedule the user actually played that is also
            // enabled.
            if (false == schedule.isUserMatch || false == schedule.isSeriesEnable) { return "----"; }

            Season.PostSeasonSchedule.TEAM teamData = null;
            // firstTeam is checked before secondTeam, so the first entry flagged as the user team
            // supplies the counts.
            if (schedule.firstTeam.isUserTeam) { teamData = schedule.firstTeam; }
            else if (schedule.secondTeam.isUserTeam) { teamData = schedule.secondTeam; }

            if (null == teamData) { return "----"; }

            // The counts come from the user team's entry in that single series schedule, not from
            // the pennant race.
            return Utility.GetStringFormat(912090, teamData.winCount, teamData.loseCount, teamData.drawCount);
        }
    }
    #endregion

    #region ポイント情報グループクラス
    [System.Serializable]
    class RewardGroupUI
    {
        [SerializeField]
        UILabel label_UserActionPointTitle = null;
        [SerializeField]
        UILabel label_UserActionPointValue = null;

        [SerializeField]
        UILabel label_ActionPointRewardTitle = null;
        [SerializeField]
        Unit.ItemUnitUX[] uxRewardItems = null;
        [SerializeField]
        GameObject go_RewardEmptyGroup = null;
        [SerializeField]
        UILabel label_RewardEmptyDesc = null;

        [SerializeField]
        UILabel label_ResultDesc = null;
        [SerializeField]
        UILabel label_RewardDesc = null;

        public void Init()
        {
            UIUtil.SetLabel(label_UserActionPointTitle, Utility.GetString(911129));
            UIUtil.SetLabel(label_ActionPointRewardTitle, Utility.GetString(911130));
            UIUtil.SetLabel(label_RewardEmptyDesc, Utility.GetString(911163));

            UIUtil.SetLabel(label_ResultDesc, Utility.GetString(911131));
            UIUtil.SetLabel(label_RewardDesc, Utility.GetString(911106));

            // Each slot is set up with the same 64-size item resource and the shared tooltip
            // singleton.
            for (int i = 0; i < uxRewardItems.Length; i++)
            {
                uxRewardItems[i].Init(new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst);
            }
        }

        public void Apply(SeasonManager seasonMgr)
        {
            SetActionPointInfo(seasonMgr.seasonInfo.actionPoint);
            SetRewardItem(seasonMgr.seasonInfo);
        }

        void SetActionPointInfo(int actionPoint)
        {
            // The action point total is formatted as a money-style number.
            UIUtil.SetLabel(label_UserActionPointValue, Utility.GetMoneyText(actionPoint));
        }

        void SetRewardItem(SeasonInfo sInfo)
        {
            SeasonActionPointRewardData rewardData = SeasonActionPointRewardTBL.GetData(sInfo.seasonLevel);

            if (null == rewardData)
            {
                // With no reward table entry, a blank ItemUnit is applied to every slot so nothing
                // from an earlier Apply stays visible, and then the empty notice is shown.
                ItemUnit itemUnit = new ItemUnit();

                for (int i = 0; i < uxRewardItems.Length; i++)
                {
                    uxRewardItems[i].Apply(itemUnit, true, false);
                }

                UIUtil.SetActive(go_RewardEmptyGroup, true);
                return;
            }

            int count = 0;

            SeasonActionPointRewardData.Step rewardStep;

            for (int i = 0; i < uxRewardItems.Length; i++)
            {
                // Slot i shows reward step i as judged by the current action points; only steps
                // whose item is valid are counted.
                rewardStep = rewardData.GetRewardStep(i, sInfo.actionPoint);

                if (rewardStep.rewardItem.isValid)
                {
                    ++count;
                }

                // Invalid items are still applied, which lets each slot show the blank state
                // itself.
                uxRewardItems[i].Apply(rewardStep.rewardItem, true, false);
            }

            // The empty notice is shown only when no slot received a valid item: with 3 slots and
            // 0 valid items it appears, and with 1 valid item it is hidden.
            UIUtil.SetActive(go_RewardEmptyGroup, !(0 != count));
        }
    }
    #endregion
}
