/// <summary>
/// Monthly pass tiers are numbered 1 to 3, and no tier has the value 0, so default(MonthlyPassTag)
/// matches no tier.
/// </summary>
public enum MonthlyPassTag
{
	Basic = 1,
	Premium = 2,
	Ruxury = 3,
}
