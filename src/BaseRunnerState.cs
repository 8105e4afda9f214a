/// <summary>
/// Which bases are occupied.
/// </summary>
public enum BaseRunnerState
{
	None,
	Base1B,
	Base2B,
	Base3B,
	Base1B2B,
	Base1B3B,
	Base2B3B,
	BaseFull
}
