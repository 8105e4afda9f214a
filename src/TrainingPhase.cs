/// <summary>
/// Training steps of a player card; the enchant level opens them in order
/// (ManageTrainingStepTBL.GetEnableMaxPhaseByEnchant).
/// </summary>
public enum TrainingPhase
{
	None,
	Phase_1,
	Phase_2,
	Max,

	PhysicalStrength = Phase_1,
}
