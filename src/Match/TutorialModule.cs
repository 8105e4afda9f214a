namespace Match
{
	/// <summary>
	/// The tutorial match: local play from the situation of the team's tutorial setup
	/// (TutorialInGameTBL: the score, the inning and its half, the count and the outs), over which
	/// the tutorial's steps (TutorialUI, with this module as what its actions drive) are shown from
	/// the first batter on. A step that waits on the play goes on when the play is ready for it:
	/// the opening step once the pitch is awaited, a pitch step once the pitch is judged.
	/// </summary>
	public class TutorialModule : SinglePlayModule
	{
		/// <summary> The tutorial step that drives this match. </summary>
		public TutorialAction_InGame tutorialAction;
		/// <summary> Set by the tutorial step when its timed part may run. </summary>
		public bool bTime;

		private bool isTutorialOpen;
		private bool isPitchAwaited;

		public override PlayModuleType GetModuleType() { return PlayModuleType.Tutorial; }

		protected override void OnEnterMatchInfo()
		{
			base.OnEnterMatchInfo();

			// The user's team plays at home (TutorialLoader); its setup row gives the situation.
			TutorialInGameData data = TutorialInGameTBL.GetData(gameMgr.homeTeam.teamInfo.teamID);
			if (data == null)
				return;
			gameInfo.gameScore.SetInning(data.StartInning);
			gameInfo.gameScore.SetInningType((InningType)data.Starthalf);
			gameInfo.homeScore = data.Score[0];
			gameInfo.awayScore = data.Score[1];
			gameInfo.SetStrikeCount(data.StrikeCount);
			gameInfo.SetBallCount(data.BallCount);
			while (gameInfo.outCount < data.OutCount)
				gameInfo.IncOutCount();
			gameInterface.OnRefreshScoreBoard();
		}

		protected override void OnEnterBatterAdmission()
		{
			base.OnEnterBatterAdmission();
			if (isTutorialOpen)
				return;
			isTutorialOpen = true;
			TutorialUI.Open(this, false);
		}

		protected override void OnEnterPitchAndSteal()
		{
			base.OnEnterPitchAndSteal();
			isPitchAwaited = true;
		}

		protected override void OnUpdatePitchAndSteal()
		{
			base.OnUpdatePitchAndSteal();
			if (isPitchAwaited && tutorialAction != null && tutorialAction.isPause)
			{
				isPitchAwaited = false;
				tutorialAction.SetResume();
			}
		}

		protected override void OnEnterThrowEnd()
		{
			base.OnEnterThrowEnd();
			ResumeAfterPitch();
		}

		protected override void OnEnterTurnEnd()
		{
			base.OnEnterTurnEnd();
			ResumeAfterPitch();
		}

		/// <summary> A step waiting on the pitch goes on once it is judged. </summary>
		private void ResumeAfterPitch()
		{
			isPitchAwaited = false;
			if (tutorialAction != null && tutorialAction.isPause)
				tutorialAction.SetResume();
		}
	}
}
