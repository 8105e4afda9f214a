/*
 * Sub-scene that closes out a season when entered. It picks a handler by the manager's series
 * type, then either moves to the season result state or plays out every remaining post-season
 * series. Those series run in a fixed order, wild card, semi playoff, playoff, then final, each
 * through OnResultSeries, which simulates rounds on the shared SeasonManager until that series
 * ends. Afterwards it records the final-series MVP, marks the season as SeriesResult and sends the
 * post-season reward request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

using Unit;

public class SeasonFinishScene : SeasonSubScene
{
    public SeasonFinishScene(SeasonScene root): base(root, SeasonSubScene.Type.SeasonFinish) {}

    public override void Enter()
    {
        base.Enter();

        // Every listed case shows a message and then continues, except SeasonResult at level 1.
        // Any other series type leaves the scene idle.
        switch (seasonMgr.seriesType) {
        case SeasonSeries.SeasonResult:	OnFailedPostSeason();	break;
        case SeasonSeries.PostSeason_A:	OnFailedKoreanSeries();	break;
        case SeasonSeries.PostSeason_B:	OnFailedPlayOff();		break;
        case SeasonSeries.PostSeason_C:	OnFailedWildCard();		break;
        case SeasonSeries.PostSeason_S:	OnFinishKoreanSeries();	break;
        case SeasonSeries.SeriesResult:	OnFinishPostSeason();	break;
        }
    }

    public override void Exit()
    {
        base.Exit();
    }

    public override bool OnBack() { return true; }

    void OnFailedPostSeason()
    {
		// Level 1 or lower skips the message. For example, level 1 goes straight to the
		// SeasonResult state.
		if (1 < seasonMgr.seasonInfo.seasonLevel)
			MessageUI.Active(911136, 3.0f);
		OnFinishSeason();
    }

    void OnFailedWildCard()
    {
        MessageUI.Active(911137, 3.0f);
        OnFinishPostSeason();
    }

    void OnFailedPlayOff()
    {
        MessageUI.Active(911138, 3.0f);
        OnFinishPostSeason();
    }

    void OnFailedKoreanSeries()
    {
        MessageUI.Active(911139, 3.0f);
        OnFinishPostSeason();
    }

    void OnFinishKoreanSeries()
    {
        // seriesRank is cast to a series type. Only PostSeason_S and SeriesResult are accepted;
        // any other value logs, pauses the editor and returns before any series is simulated.
        SeasonSeries series = (SeasonSeries)seasonInfo.seriesRank;

        switch (series) {
        case SeasonSeries.PostSeason_S:		MessageUI.Active(911141, 3.0f);	break;
        case SeasonSeries.SeriesResult:		MessageUI.Active(911140, 3.0f);	break;
        default:
            Debug.LogError(GameUtility.JLocalize(876330324));
            Debug.Break();
            return;
        }

        OnFinishPostSeason();
    }

    void OnFinishSeason()
    {
        // To Season Result
        sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult, true);
    }

    void OnFinishPostSeason()
    {
        if (!seasonMgr.isValid) {
            Debug.LogError(GameUtility.JLocalize(311336988));
            Debug.Break();
        }

        // With no bracket yet, rankings are frozen and the manager is reset to round 0 of
        // PostSeason_C before ApplyPostSeason is called.
        if (!seasonMgr.postSeason.isValid) {
            // 팀 순위 리스트를 고정시킨다.
            seasonMgr.teamRanking.ApplyUniqueRank();

            seasonMgr.Reset(SeasonSeries.PostSeason_C, 0, SeasonMatchStatus.Waiting);

            if (!seasonMgr.ApplyPostSeason()) {
                Debug.LogError(GameUtility.JLocalize(876330324));
                Debug.Break();
            }
        }

        // Wild Card ~ Korean Series 순으로 처리
        if (!OnResultWildCard()) {
            Debug.LogError(GameUtility.JLocalize(2880703041));
            Debug.Break();
        }

        if (!OnResultSemiPlayOff()) {
            Debug.LogError(GameUtility.JLocalize(2880703041));
            Debug.Break();
        }

        if (!OnResultPlayOff()) {
            Debug.LogError(GameUtility.JLocalize(876330324));
            Debug.Break();
        }

        if (!OnResultKoreanSeries()) {
            Debug.LogError(GameUtility.JLocalize(3798131653));
            Debug.Break();
        }

        OnSeasonResult();
    }

    bool OnResultWildCard()
    {
        return OnResultSeries(SeasonSeries.PostSeason_C, true);
    }

    bool OnResultSemiPlayOff()
    {
        return OnResultSeries(SeasonSeries.PostSeason_B, true);
    }

    bool OnResultPlayOff()
    {
        return OnResultSeries(SeasonSeries.PostSeason_A, true);
    }

    bool OnResultKoreanSeries()
    {
        return OnResultSeries(SeasonSeries.PostSeason_S, true);
    }

    /// <summary>
    /// Returns true at once for a series that has already ended. A series that is not yet enabled
    /// is first opened with ApplyNextSeries. Rounds are then simulated one at a time, numbered from
    /// 0: each is reset to Waiting, scheduled, finished with isRandom, and scored, until
    /// IsSeriesEnding reports the end. Any step returning false stops the loop with false. Each of
    /// the four wrappers passes isRandom as true.
    /// </summary>
    bool OnResultSeries(SeasonSeries type, bool isRandom = true)
    {
        int roundNo = 0;
        Season.PostSeason postSeason = seasonMgr.postSeason;
        if (!postSeason.isValid)
            return false;

        if (postSeason.IsSeriesEnding(type))
            return true;

        if (!postSeason.IsSeriesEnable(type)) {
            if (!seasonMgr.ApplyNextSeries(type))
                return false;
        }

        // 시리즈 시퀀스에 따라 해당 시리즈 종료
        while (!postSeason.IsSeriesEnding(type)) {
            // 다음 라운드 진행
            seasonMgr.Reset(type, roundNo++, SeasonMatchStatus.Waiting);

            // 다음 라운드 스케쥴 진행
            if (!seasonMgr.ApplyNextRound())
                return false;

            if (!seasonMgr.ApplyRoundFinish(false, isRandom))
                return false;

            // 라운드 결과 갱신
			if (!seasonMgr.ApplyRoundResult())
				return false;
        }

        return true;
    }

    void OnSeasonResult()
    {
        // 한국시리즈 MVP
        int winTeamID = seasonMgr.postSeason.GetTeamIDByResult(SeasonSeries.PostSeason_S, 1);
        // The champion is the team with result 1 in PostSeason_S. If the MVP award fails, only a
        // warning is logged and the season still finishes.
        if (!seasonMgr.playerAwardMgr.ApplyFinalSerisMVP(seasonMgr.teamMgr.FindTeam(winTeamID)))
            Debug.LogWarningFormat("Invalid ranking to save a final series MVP.(season:{0})", seasonMgr.seasonYear);

        // 시즌 처리 완료
        seasonMgr.Reset(SeasonSeries.SeriesResult, 0, SeasonMatchStatus.Waiting);

        // 포스트시즌 보상 진행
        sceneProtocol.OnSend_R_SEASON_POSTSEASON_REWARD();
    }
}
