/// <summary>
/// Input source values: None is -1, touch is 0 and mouse is 1.
/// </summary>
public enum InputType
{
	None = -1,
	Input_Touch = 0,
	Input_Mouse = 1,
}
