//-------------------------------------------------------------------------------
/// TeamAbilityBMBO.txt
//-------------------------------------------------------------------------------
public class TeamAbilityBMData
{
    public int cost;
    /// <summary>
    /// Stays -1 until TeamAbilityBMTBL.LoadData sets it from the row's first column.
    /// </summary>
    public int grade = -1;
}
