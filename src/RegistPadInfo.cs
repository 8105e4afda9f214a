/// <summary>
/// One key of the auction's price pad: a digit, or the step up (High) or down (Low).
/// </summary>
public class RegistPadInfo
{
	public enum Type
	{
		Number,
		High,
		Low,
	}
}
