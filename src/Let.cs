/// <summary>
/// What a legend player's record shows where the table holds no value (-1).
/// </summary>
public static class Let
{
	public const string NullData_Str = "-";
	public const string NullData_Str2 = "--";
	public const string PlayerStatus_None = "0";
	public const string PlayerStatus_None2 = "-";
}
