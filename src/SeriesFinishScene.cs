/*
 * Finishes the current post-season series on entering the scene: it simulates every remaining
 * round locally and then sends one simulation report. If any check or step fails, Enter logs the
 * series type and pauses the editor. OnBack always returns true.
 */
using UnityEngine;
using System;
using LitJson;


public class SeriesFinishScene : SeasonSubScene
{
	public SeriesFinishScene(SeasonScene root) : base(root, SeasonSubScene.Type.SeriesFinish)
	{
	}

	public override void Enter()
	{
		base.Enter();

		if(! OnFinishPostSeasonSeries(seasonMgr.seriesType))
		{
			Debug.LogErrorFormat("Failed: Invalid AfterSeries Somethings.... = {0}", seasonMgr.seriesType);
			// Debug.Break pauses the editor player, and the return skips any further work.
			Debug.Break();
			return;
		}
	}

	public override void Exit()
	{
		base.Exit();
	}
	

	public override bool OnBack()
	{
		return true;
	}


	bool OnFinishPostSeasonSeries(SeasonSeries seriesType)
	{

		// The series must be valid, not yet ended and enabled; otherwise nothing is simulated or
		// sent.
		if(! seasonMgr.postSeason.isValid)
			return false;
		
		if(seasonMgr.postSeason.IsSeriesEnding(seriesType))
			return false;

		if(! seasonMgr.postSeason.IsSeriesEnable(seriesType))
			return false;

		// The report needs startRoundIndex, while roundIndex advances each pass; starting at 3,
		// two passes reset rounds 3 and 4.
		int startRoundIndex = seasonMgr.seasonInfo.roundIndex;
		int roundIndex = seasonMgr.seasonInfo.roundIndex;

		while(! seasonMgr.postSeason.IsSeriesEnding(seriesType))
		{
			seasonMgr.Reset(seriesType, roundIndex++, SeasonMatchStatus.Waiting);

			// Any false step aborts the loop, and no report is sent.
			if(! seasonMgr.ApplyNextRound())
				return false;

			if(! seasonMgr.ApplyRoundFinish(false, true))
				return false;

			if(! seasonMgr.ApplyRoundResult())
				return false;
		}

		// The report is sent only once the series has ended.
		sceneProtocol.OnSend_R_SEASON_POSTSEASON_SIMULATION(seriesType, startRoundIndex);

		return true;
	}


}
