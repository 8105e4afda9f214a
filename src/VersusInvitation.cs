/// <summary>
/// A friendly match invitation from a friend, kept until it is joined or runs out.
/// </summary>
public class VersusInvitation
{
	public uint exerciseID { get; private set; }
	public string friendName { get; private set; }
	public ExpireTimer remainTime { get; private set; }

	public VersusInvitation()
	{
		friendName = string.Empty;
		remainTime = new ExpireTimer();
	}

	/// <summary>
	/// An invitation can be joined while it has an id and time left.
	/// </summary>
	public bool isActive { get { return exerciseID != 0 && !remainTime.isExpire; } }

	public void Active(uint id, string name, int remainSecs)
	{
		exerciseID = id;
		friendName = name;
		remainTime.Active(remainSecs);
	}

	public void Inactive()
	{
		exerciseID = 0;
		friendName = string.Empty;
		remainTime.Reset();
	}
}
