/// <summary>
/// A trade offer for one of the user's staff: the staff card offered in return.
/// </summary>
public class TradeStaffSuggestData
{
	public int offerIndex;
	public StaffBase staff;

	public TradeStaffSuggestData(int offerIndex, StaffBase staff)
	{
		this.offerIndex = offerIndex;
		this.staff = staff;
	}
}
