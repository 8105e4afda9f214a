namespace Match
{
	/// <summary>
	/// One substitution in a match, in the order (seqNO) it was made.
	/// </summary>
	public class xChangeData
	{
		public int seqNO;
		public int outPlayerID;
		public int inPlayerID;

		public static int Compare(xChangeData left, xChangeData right)
		{
			return left.seqNO.CompareTo(right.seqNO);
		}
	}
}
