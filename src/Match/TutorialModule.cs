namespace Match
{
	/// <summary>
	/// The tutorial match: local play from the situation of the team's tutorial setup
	/// (TutorialInGameTBL: the score, the inning and its half, the count and the outs), over which
	/// the tutorial's steps (TutorialUI, with this module as what its actions drive) are shown from
	/// the first batter on. A step that waits on the play goes on when that play happens: the pitch
	/// awaited, the ball away, or the pitch judged (each hook below names its steps).
	/// </summary>
	public class TutorialModule : SinglePlayModule
	{
		/// <summary> The tutorial step that drives this match. </summary>
		public TutorialAction_InGame tutorialAction;
		/// <summary> Set by the tutorial step when its timed part may run: the AI pitcher's next pitch, which stops in flight until the swing. </summary>
		public bool bTime;

		private bool isTutorialOpen;
		private bool isLeadAwaited;
		/// <summary> The bases the user's fielder has thrown the ball in play to, not yet played. </summary>
		private readonly System.Collections.Generic.List<BaseType> throws = new System.Collections.Generic.List<BaseType>();

		public override PlayModuleType GetModuleType() { return PlayModuleType.Tutorial; }

		/// <summary> The fielder's throws (the tutorial's base steps) come to this module; its steal is safe, as its other plays are forced. </summary>
		public override bool Initialize()
		{
			base.Initialize();
			judge.forcedSteal = true;
			gameInterface.AddDelegate("OnThrow", args => throws.Add((BaseType)args[0]));
			return true;
		}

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
			while (gameInfo.outCount < data.OutCount)
				gameInfo.IncOutCount();
			// With a runner the batter before the setup's stands on first.
			if (data.Runner > 0)
				judge.PutRunner(attackTeam.batters[(attackTeam.curBattingOrder + Team.BATTER_COUNT - 1) % Team.BATTER_COUNT], 0);
			gameInterface.OnRefreshScoreBoard();
		}

		protected override void OnEnterBatterAdmission()
		{
			base.OnEnterBatterAdmission();
			if (isTutorialOpen)
				return;
			isTutorialOpen = true;
			// The setup's count is the first batter's.
			TutorialInGameData data = TutorialInGameTBL.GetData(gameMgr.homeTeam.teamInfo.teamID);
			if (data != null)
			{
				gameInfo.SetStrikeCount(data.StrikeCount);
				gameInfo.SetBallCount(data.BallCount);
				gameInterface.OnRefreshScoreBoard();
			}
			TutorialUI.Open(this, false);
		}

		/// <summary>
		/// The pitch is awaited: the opening step and the hits' follow-ups go on, the hold once it holds a
		/// runner, and the inning change once the user's team is up. An AI pitcher throws only the pitch
		/// that a step lets go (bTime), the steal's pitch once the steal step has sent the runner.
		/// </summary>
		protected override void OnUpdatePitchAndSteal()
		{
			if (defenseTeam.isAI == false || (bTime && tutorialAction.playingType != (int)TutorialAction_InGame.Type.PitchAndSteal2))
				base.OnUpdatePitchAndSteal();
			GoOn(TutorialAction_InGame.Type.Init, TutorialAction_InGame.Type.swing, TutorialAction_InGame.Type.field);
			if (gameInfo.holdBase != BaseType.Max && playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + (int)gameInfo.holdBase) != null)
				GoOn(TutorialAction_InGame.Type.stealDefender);
			if (attackTeam.isMyTeam)
				GoOn(TutorialAction_InGame.Type.InningChange);
			// The catcher's lead picks the pitch as the pitch is awaited: at the lead step it is awaited anew, the hold kept.
			if (Waits(TutorialAction_InGame.Type.lead) && isLeadAwaited == false)
			{
				isLeadAwaited = true;
				BaseType hold = gameInfo.holdBase;
				gameMgr.SetGameState(StateType.PitchAndSteal);
				gameInfo.holdBase = hold;
			}
		}

		/// <summary> The tutorial's forced pitch goes to its spot, and the AI batter takes it. </summary>
		protected override void OnEnterThrowWait()
		{
			base.OnEnterThrowWait();
			if (gameMgr.gameForce.isActive && gameMgr.gameForce.pitchForce.isForcePitch)
			{
				gameInfo.pitchPos = gameMgr.gameForce.pitchForce.pitchPosition;
				gameInfo.aiSwing = false;
			}
		}

		/// <summary> Under the forced hit, the user's swing at this pitch hits it. </summary>
		protected override void OnEnterThrow()
		{
			base.OnEnterThrow();
			gameInfo.isHit = attackTeam.isMyTeam && gameMgr.gameForce.isActive && gameMgr.gameForce.hitForce.isForceHit;
		}

		/// <summary>
		/// The ball is away: the played steal and the last pitch's steps go on. A pitch that a step let go stops in
		/// flight until the swing, which is judged as the forced hit: a home run at the homerun step, else a single.
		/// </summary>
		protected override void OnUpdateThrow()
		{
			GoOn(TutorialAction_InGame.Type.PitchAndSteal3, TutorialAction_InGame.Type.homerun);
			if (gameInfo.isSteal)
				GoOn(TutorialAction_InGame.Type.steal1);
			// The catcher's lead pitch is hit on the ground (the lead step's forced hit): the user's fielder has it.
			if (Waits(TutorialAction_InGame.Type.lead) && timer.Time > throwTime * 2f)
			{
				ballMgr.DestroyBall();
				gameInfo.hitResult = HitResult.GroundBall;
				gameMgr.SetGameState(StateType.Control);
				return;
			}
			if (bTime && gameInfo.isSwing == false)
				return;
			judge.forcedHomerun = gameInfo.isSwing && gameInfo.isHit && tutorialAction != null
				? tutorialAction.playingType == (int)TutorialAction_InGame.Type.homerunSwing : (bool?)null;
			base.OnUpdateThrow();
		}

		protected override void OnExitThrow()
		{
			base.OnExitThrow();
			bTime = false;
		}

		/// <summary> The ball in play is fielded: the lead step goes on, to the throws. </summary>
		protected override void OnEnterControl()
		{
			throws.Clear();
			GoOn(TutorialAction_InGame.Type.lead);
		}

		/// <summary>
		/// Each throw to a base puts the runner forced there out and its step goes on; the throw to first puts
		/// the batter out and ends his at-bat.
		/// </summary>
		protected override void OnUpdateControl()
		{
			bool batterOut = false;
			foreach (BaseType toBase in throws)
				batterOut |= judge.ThrowOut(toBase);
			if (throws.Count == 0)
				return;
			throws.Clear();
			SyncRunners();
			gameInterface.OnRefreshScoreBoard();
			GoOn(TutorialAction_InGame.Type.Base2, TutorialAction_InGame.Type.Base1);
			if (batterOut || gameInfo.outCount >= 3)
			{
				attackTeam.IncBattingOrder();
				gameMgr.SetGameState(StateType.TurnEnd);
			}
		}

		protected override void OnEnterThrowEnd()
		{
			base.OnEnterThrowEnd();
			OnJudged();
		}

		protected override void OnEnterTurnEnd()
		{
			base.OnEnterTurnEnd();
			OnJudged();
		}

		protected override void OnEnterScore()
		{
			base.OnEnterScore();
			OnJudged();
		}

		/// <summary> The pitch is judged: the throws and the swings that wait on it go on. </summary>
		private void OnJudged()
		{
			GoOn(TutorialAction_InGame.Type.StartThrow, TutorialAction_InGame.Type.swing2, TutorialAction_InGame.Type.homerunSwing);
		}

		/// <summary> A step of one of these actions that waits on the play goes on. </summary>
		private void GoOn(params TutorialAction_InGame.Type[] types)
		{
			if (Waits(types))
				tutorialAction.SetResume();
		}

		/// <summary> True when the step of one of these actions waits on the play. </summary>
		private bool Waits(params TutorialAction_InGame.Type[] types)
		{
			return tutorialAction != null && tutorialAction.isWaiting
				&& System.Array.IndexOf(types, (TutorialAction_InGame.Type)tutorialAction.playingType) >= 0;
		}
	}
}
