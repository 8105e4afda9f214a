namespace Match
{
	/// <summary>
	/// Watching a local AI match: both teams are played by the AI.
	/// </summary>
	public class SingleViewPlayModule : SingleAIPlayModule
	{
		public override PlayModuleType GetModuleType() { return PlayModuleType.SingleView; }
	}
}
