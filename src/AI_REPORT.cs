/// <summary>
/// What an AI tells the judge: a runner reached his base, or a fielder caught or tagged at a base.
/// </summary>
public enum AI_REPORT
{
	eAR_ATTACKER_BASE_REACH,
	eAR_DEFENDER_BASE_CATCH,
	eAR_DEFENDER_BASE_TAG
}
