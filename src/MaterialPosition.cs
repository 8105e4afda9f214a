/// <summary>
/// Two material position codes: All_B is 100 and All_P is 200.
/// </summary>
public enum MaterialPosition
{
	All_B = 100,
	All_P = 200,
}
