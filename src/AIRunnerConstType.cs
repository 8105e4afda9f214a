/// <summary>
/// Column index of the runner constants row in AIRunnerConstTBL.
/// </summary>
public enum AIRunnerConstType
{
	USE_OVERRUN_PATH_OFFSET,
	Halfway_FlyBall_Range_Min,
	Halfway_Distance_near,
	Halfway_FlyBall_Range_Max,
	Halfway_Distance_normal,
	Halfway_Distance_far,
	ADVANCE_Run_Max,
	ADVANCE_Run_Min,
	RunnerSpeedRevision1_B,
	RunnerSpeedRevision1,
	WorstBaseRun100MeterTime,
	BestBaseRun100MeterTime,
	NextBaseRunJudgment,
	LEAD_DEFAULT_DISTANCE,
	LEAD_MAXIMUM_DISTANCE
}
