/// <summary>
/// Label display options: none, or labels, values and percents, each alone or combined.
/// </summary>
public static class WMG_Enums
{
    public enum labelTypes
    {
        None = 0,
        Labels_Only,
        Labels_Percents,
        Labels_Values,
        Labels_Values_Percents,
        Values_Only,
        Percents_Only,
        Values_Percents,
    }
}
