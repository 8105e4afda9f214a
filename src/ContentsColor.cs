/// <summary>
/// ContentsColorTBL uIDs of the colours the equipment screens use, passed as ints to GetColor.
/// </summary>
public static class ContentsColor
{
	public const int White = 8;
	public const int Normal = 22;
	public const int Red = 15;
	public const int Warning = 15;
	public const int Equip_SetStat_Ack = 13;
	public const int Equip_SetStat_Unack = 7;
}
