/// <summary>
/// Mission package step states run from None at 0 through Error at 7, and Max is 8.
/// </summary>
public enum MissionPackage_StepState
{
	None = 0,
	NotPurchase = 1,
	Lock = 2,
	Progress = 3,
	Ready_Reward = 4,
	Ready_Over = 5,
	Complete = 6,
	Error = 7,
	Max = 8,
}
