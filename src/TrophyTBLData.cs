/// <summary>
/// A plain row of trophy table fields, where iconName starts empty instead of null.
/// </summary>
public class TrophyTBLData
{
	public int UID;
	public int group;
	public int kind;
	public int difficulty;
	public int name;
	public int desc;
	public int type;
	public int condition;
	public string iconName = string.Empty;
	public int linkType_Scene;
	public int linkType_SubScene;
}
