/// <summary>
/// Holds one exchange slot's kind, number, reward and point cost.
/// </summary>
public class EquipExchangeTBLData
{
	public int slotKind;
	public int slotNo;
	public int rewardItemUID;
	public int rewardItemCount;
	public int exchangeNeedPoint;
}
