/// <summary>
/// Ball event report kinds run from 0 to 3, and Max is 4, one past the last.
/// </summary>
public enum ObjectReportType
{
	BallImpact = 0,
	BallEnd = 1,
	BallDead = 2,
	BallInfieldFlyJudgeTiming = 3,
	Max = 4,
}
