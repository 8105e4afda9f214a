namespace Match
{
	/// <summary>
	/// One value of a player in a match (stamina left, for example).
	/// </summary>
	public class xPlayerValue
	{
		public int playerID;
		public int statValue;
	}
}
