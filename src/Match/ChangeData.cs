namespace Match
{
	/// <summary>
	/// One substitution as it is sent and received: the player going out and the one coming in.
	/// </summary>
	public class ChangeData
	{
		public int inPlayerID { get; set; }
		public int outPlayerID { get; set; }

		public ChangeData() { }

		public ChangeData(int outPlayerID, int inPlayerID)
		{
			this.outPlayerID = outPlayerID;
			this.inPlayerID = inPlayerID;
		}
	}
}
