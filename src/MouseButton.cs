/// <summary>
/// Mouse buttons: Left is 0, Right is 1 and Middle is 2, and None at -1 means no button.
/// </summary>
public enum MouseButton
{
	None = -1,
	Left = 0,
	Right = 1,
	Middle = 2,
}
