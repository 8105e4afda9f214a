namespace Match
{
	/// <summary>
	/// Watching a local AI match: both teams are played by the AI.
	/// </summary>
	public class SingleViewPlayModule : SingleAIPlayModule
	{
		public override PlayModuleType GetModuleType() { return PlayModuleType.SingleView; }

		/// <summary> Each batter and each pitch start from a clean count and result, as the Single module's judge keeps them. </summary>
		protected override void OnEnterBatterAdmission() { base.OnEnterBatterAdmission(); judge.InitBatter(); }
		protected override void OnEnterPitchAndSteal() { gameInfo.ResetResult(); base.OnEnterPitchAndSteal(); }

		/// <summary> The watched pitch has no pitcher model to wind up: it reaches the plate on the throw's time and the Single module's judge calls it. </summary>
		protected override void OnEnterThrowStart() { }
		protected override void OnEnterThrow() { gameSound.PlaySound(EffectSoundType.PitchBall); }
		protected override void OnUpdateThrow() { JudgeThrow(); }
	}
}
