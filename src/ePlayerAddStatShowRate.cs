/// <summary>
/// The sign shown before a positive stat bonus.
/// </summary>
public static class ePlayerAddStatShowRate
{
	public const string PlayerAddStatShowRate = "+";
}
