/// <summary>
/// Child object names and text pieces the record screens put together.
/// </summary>
public static class Name
{
	public const string NULL		= "";
	public const string H_LINE		= "-";
	public const string V_LINE		= "|";
	public const string LABEL_VALUE	= "label_Value";
}
