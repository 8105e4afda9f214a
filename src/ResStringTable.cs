/// <summary>
/// Fixed resource names the tables refer to: the word a table writes for "no sprite", and the
/// sprite shown in its place (none). There is one set, whatever the index asked for.
/// </summary>
public class ResStringTable
{
	static readonly ResStringTable inst = new ResStringTable();

	public readonly string NONE = "none";
	public readonly string SPRITE_NONE = string.Empty;

	public static ResStringTable Get(int index)
	{
		return inst;
	}
}
