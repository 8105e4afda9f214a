namespace Match
{
	/// <summary>
	/// Turn versus: local play of one side's turn against a saved opponent. The turn is the user's
	/// half: at its third out the inning's end goes to the server, whose answer shows the turn's
	/// result (the match's at its end, GamePlaySceneProtocol), and the game goes back to the
	/// turn-versus screen.
	/// </summary>
	public class TurnVersusPlayModule : SinglePlayModule
	{
		/// <summary> The turn's inning end was sent; its answer moves the game on. </summary>
		private bool isTurnSent;

		public override PlayModuleType GetModuleType() { return PlayModuleType.TurnVersus; }

		protected override void OnUpdateTurnEnd() {
			if (judge == null || gameInfo.outCount < 3) {
				base.OnUpdateTurnEnd();
				return;
			}
			if (isTurnSent || timer.Time <= admissionTime)
				return;
			isTurnSent = true;
			GameKeeper.OnSend_INGAME_INNINGCHANGE();
		}

		/// <summary> The turn's result is shown for a while, then the game is left. </summary>
		protected override void OnUpdateChangeInning() {
			if (timer.Time > infoTime)
				gameMgr.SetGameState(StateType.GameExit);
		}
	}
}
