/// <summary>
/// The class grades a scouting report weighs a pitcher's pitches by.
/// </summary>
public enum eClassGrade
{
	S,
	A,
	B,
	C,
	D,
	MAX
}
