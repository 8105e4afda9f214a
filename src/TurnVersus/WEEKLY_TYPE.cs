namespace TurnVersus
{
	/// <summary>
	/// Slots of the weekly record, in the order the server sends them.
	/// </summary>
	public enum WEEKLY_TYPE
	{
		WIN = 0,
		WIN_SCORE_GAP,
		LOSE,
		CONTINUS_WIN,
		CONTINUS_LOSE,
		STRIKE_OUT,
		BUNT,
		THROW_ERROR,
		MAX,
	}
}
