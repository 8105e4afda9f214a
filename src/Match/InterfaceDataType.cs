namespace Match
{
	/// <summary>
	/// Game interface keys under which the match hands data to the screens.
	/// </summary>
	public static class InterfaceDataType
	{
		/// <summary> A new ball is pitched (the ball's data). </summary>
		public const string BallData = "OnBallData";

		/// <summary> A home run: args[0] is its distance. </summary>
		public const string HR = "OnHR";
	}
}
