/// <summary>
/// A name kept as its id in the player string table; the text is looked up on each read, so it
/// follows the name language setting.
/// </summary>
public class PlayerName
{
	public int stringID;

	public PlayerName(int stringID)
	{
		this.stringID = stringID;
	}

	public string GetString()
	{
		return Manage.Utility.GetPlayerString(stringID);
	}
}
