namespace Match
{
	/// <summary>
	/// A runner on base and the pitcher charged with him.
	/// </summary>
	public class xRunnerData
	{
		public int playerID;
		public int pitcherID;

		public xRunnerData(int playerID, int pitcherID)
		{
			this.playerID = playerID;
			this.pitcherID = pitcherID;
		}
	}
}
