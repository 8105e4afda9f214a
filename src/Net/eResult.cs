/// <summary>
/// The result byte of a shop purchase answer; 0 is success.
/// </summary>
public enum eResult
{
	R_SUCCESS = 0,
}
