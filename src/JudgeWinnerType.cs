/// <summary>
/// Match outcome values: Win is 0, Lose is 1 and Draw is 2.
/// </summary>
public enum JudgeWinnerType
{
	Win = 0,
	Lose = 1,
	Draw = 2,
}
