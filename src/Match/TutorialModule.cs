namespace Match
{
	/// <summary>
	/// The tutorial match: local play that the tutorial steps drive.
	/// </summary>
	public class TutorialModule : SinglePlayModule
	{
		/// <summary> The tutorial step that drives this match. </summary>
		public TutorialAction_InGame tutorialAction;
		/// <summary> Set by the tutorial step when its timed part may run. </summary>
		public bool bTime;

		public override PlayModuleType GetModuleType() { return PlayModuleType.Tutorial; }
	}
}
