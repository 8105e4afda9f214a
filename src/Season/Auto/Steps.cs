using UnityEngine;

namespace Season.Auto
{
	/// <summary>
	/// Shared part of the automatic season steps: the player, its config and the live season
	/// scene. A step that finds no season scene stops the automatic play.
	/// </summary>
	public abstract class _StepBase : IState
	{
		protected AutoPlayer autoPlayer	{ get { return Singleton<AutoPlayer>.Inst; } }
		protected Config autoCfg		{ get { return autoPlayer.autoCfg; } }
		protected SeasonManager seasonMgr	{ get { return Singleton<SeasonManager>.Inst; } }
		protected SeasonScene scene		{ get { return Object.FindObjectOfType<SeasonScene>(); } }

		protected SeasonSubScene.Type currSubScene
		{
			get { return (scene != null && scene.sceneMgr != null) ? scene.sceneMgr.currentState : SeasonSubScene.Type.SeasonLoad; }
		}

		protected SeasonMainScene mainScene
		{
			get {
				if (scene == null || scene.sceneMgr == null || scene.sceneMgr.currentState != SeasonSubScene.Type.SeasonMain) {
					return null;
				}
				return scene.sceneMgr.currentObject as SeasonMainScene;
			}
		}

		public virtual void Enter() {}
		public virtual void Execute() {}
		public virtual void Exit() {}

		protected void Stop(string logInfo)
		{
			autoPlayer.LOG(autoPlayer.autoStep, logInfo);
			autoPlayer.Stop();
		}
	}

	/// <summary>
	/// Takes the config's play settings into the season.
	/// </summary>
	public class _Entry : _StepBase
	{
		public override void Execute()
		{
			if (scene == null || !seasonMgr.isValid) {
				Stop("no season to play");
				return;
			}
			seasonMgr.ApplyPlayType(autoCfg.playType, seasonMgr.playStyle, autoCfg.playQuick);
			seasonMgr.ApplyPlayRoster(autoCfg.playRoster);
			autoPlayer.Next(Step.RoundCheck);
		}
	}

	/// <summary>
	/// Waits for the season main screen; stops when the games are played or the season is over.
	/// </summary>
	public class _RoundCheck : _StepBase
	{
		public override void Execute()
		{
			if (scene == null) {
				Stop("season scene closed");
				return;
			}
			if (autoPlayer.curPlayCount >= autoPlayer.maxPlayCount) {
				Stop("done");
				return;
			}
			if (seasonMgr.isSeasonResult || SeasonSeries.SeriesResult <= seasonMgr.seriesType) {
				Stop("season over");
				return;
			}
			if (mainScene != null) {
				autoPlayer.Next(Step.MatchCheck);
			}
		}
	}

	/// <summary>
	/// A home-run derby or all-star round is played only when the config says so.
	/// </summary>
	public class _MatchCheck : _StepBase
	{
		public override void Execute()
		{
			if (seasonMgr.isPlayHRDerby) {
				if (!autoCfg.isPlayHRDerby) {
					Stop("home-run derby round");
					return;
				}
				seasonMgr.SetQuickHRDerby(true);
			} else if (seasonMgr.isPlayAllStar && !autoCfg.isPlayAllStar) {
				Stop("all-star round");
				return;
			}
			autoPlayer.Next(Step.MatchStart);
		}
	}

	/// <summary>
	/// Counts the game and starts it from the main screen.
	/// </summary>
	public class _MatchStart : _StepBase
	{
		public override void Execute()
		{
			SeasonMainScene main = mainScene;
			if (main == null) {
				Stop("season main screen is not open");
				return;
			}
			autoPlayer.Start();
			main.OnMatchStart();
			autoPlayer.Next(Step.MatchDoing);
		}
	}

	/// <summary>
	/// Waits for the game to end: a result screen, or the main screen again after a derby. The
	/// main screen counts only once the game has left it or the round has moved on, not while the
	/// start is still being answered.
	/// </summary>
	public class _MatchDoing : _StepBase
	{
		bool isLeftMain;
		SeasonSeries startSeries;
		int startRound;

		public override void Enter()
		{
			isLeftMain = false;
			startSeries = seasonMgr.seriesType;
			startRound = seasonMgr.roundNumber;
		}

		public override void Execute()
		{
			switch (currSubScene) {
			case SeasonSubScene.Type.MatchResult:
			case SeasonSubScene.Type.HRDerbyResult:
				autoPlayer.Next(Step.MatchResult);
				break;
			case SeasonSubScene.Type.SeasonMain:
				bool isMoved = isLeftMain || startSeries != seasonMgr.seriesType || startRound != seasonMgr.roundNumber;
				if (isMoved && !seasonMgr.isPlayHRDerby && seasonMgr.seasonInfo.isMatchWaiting && autoPlayer.curPlayCount > 0) {
					autoPlayer.Next(Step.NextRound);
				}
				break;
			default:
				isLeftMain = true;
				break;
			}
		}
	}

	/// <summary>
	/// Shows the result for resultViewTime seconds when the config asks for it.
	/// </summary>
	public class _MatchResult : _StepBase
	{
		float endTime;

		public override void Enter()
		{
			endTime = Time.time + (autoCfg.matchResult ? autoCfg.resultViewTime : 0f);
		}

		public override void Execute()
		{
			if (Time.time >= endTime) {
				autoPlayer.Next(Step.MatchResultEx);
			}
		}
	}

	/// <summary>
	/// Leaves the result screen for the next round.
	/// </summary>
	public class _MatchResultEx : _StepBase
	{
		public override void Execute()
		{
			if (scene == null) {
				Stop("season scene closed");
				return;
			}
			if (currSubScene == SeasonSubScene.Type.HRDerbyResult) {
				scene.sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
			} else {
				scene.OnNextRound(true);
			}
			autoPlayer.Next(Step.NextRound);
		}
	}

	/// <summary>
	/// Goes on with the next round, or stops when the config plays one round only.
	/// </summary>
	public class _NextRound : _StepBase
	{
		public override void Execute()
		{
			if (!autoCfg.isNextRound) {
				Stop("one round");
				return;
			}
			autoPlayer.Next(Step.RoundCheck);
		}
	}
}
