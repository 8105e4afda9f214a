/// <summary>
/// Where an achievement stands: still going, reward waiting, or every level done.
/// </summary>
public enum AchievementState
{
	Progress,
	Reward,
	Complete,
}
