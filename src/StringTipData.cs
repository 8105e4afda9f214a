/// <summary>
/// Holds a guide number and five strings for one tip.
/// </summary>
public class StringTipData
{
    public int guideNum;
    public string[] szString = new string[5];
}
