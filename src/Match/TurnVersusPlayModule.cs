namespace Match
{
	/// <summary>
	/// Turn versus: local play of one side's turn against a saved opponent.
	/// </summary>
	public class TurnVersusPlayModule : SinglePlayModule
	{
		public override PlayModuleType GetModuleType() { return PlayModuleType.TurnVersus; }
	}
}
