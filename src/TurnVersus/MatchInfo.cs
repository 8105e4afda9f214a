namespace TurnVersus
{
	/// <summary>
	/// One turn match as the match list shows it: the two users, the score and whose turn it is.
	/// </summary>
	public class MatchInfo
	{
		public uint matchIDx;
		public int awayUserIDx;
		public int homeUserIDx;
		public int awayTeamScore;
		public int homeTeamScore;
		public int latestInningScore;
		public string otherTeamName = string.Empty;
		public int otherTeamID;
		public int countryCode;
		public int inning;
		public Match.InningType inningType;
		public double remainTurnTime;
		public Match.InningType pushInningType;

		/// <summary> True when the user plays the home side. </summary>
		public bool isUserHome { get; private set; }
		public int userScore { get { return isUserHome ? homeTeamScore : awayTeamScore; } }
		public int otherScore { get { return isUserHome ? awayTeamScore : homeTeamScore; } }
		/// <summary> The user bats in the bottom half when home, in the top half when away. </summary>
		public bool isUserTurn { get { return inningType == (isUserHome ? Match.InningType.Bottom : Match.InningType.Top); } }
		public ExpireTimer turnTimer { get; private set; }

		public MatchInfo()
		{
			turnTimer = new ExpireTimer();
		}

		/// <summary>
		/// Works out the user's side and starts the turn's clock once the fields are read.
		/// </summary>
		public void Adjust()
		{
			isUserHome = homeUserIDx == Singleton<UserBase>.Inst.nUserKey;
			turnTimer.Active(System.Math.Max(0d, remainTurnTime));
		}
	}
}
