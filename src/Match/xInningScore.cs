namespace Match
{
	/// <summary>
	/// Runs a team scored in one inning.
	/// </summary>
	public class xInningScore
	{
		public int inning;
		public int score;

		public xInningScore(int inning, int score)
		{
			this.inning = inning;
			this.score = score;
		}
	}
}
