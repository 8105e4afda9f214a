/// <summary>
/// One friend, friend request or recommended team, as the friend packets send it.
/// </summary>
public class FriendData
{
	public int friendIndex;
	public int friendTeamNo;
	public byte friendDivision;
	public string friendName = string.Empty;
	public int nation;
	public int regIndex;
	public byte btOnline;
	public int clubKey;
	public int elapsedLoginTime;

	/// <summary>
	/// Whether a gift may be sent to or received from him today.
	/// </summary>
	public byte btSendOK;
	public byte btRecvOK;

	public bool isSendOK
	{
		get { return 0 < btSendOK; }
		set { btSendOK = (byte)(value ? 1 : 0); }
	}

	public bool isRecvOK
	{
		get { return 0 < btRecvOK; }
		set { btRecvOK = (byte)(value ? 1 : 0); }
	}
}
