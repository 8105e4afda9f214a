/// <summary>
/// The running versus season: its number and end, and the match tickets with their refill timer.
/// </summary>
public class VersusDescInfo
{
	public int seasonNo;
	public ExpireTimer seasonExpireTime = new ExpireTimer();
	public int ticketCount;
	public int specialTicketCount;
	public ExpireTimer ticketRefillTime = new ExpireTimer();

	/// <summary>
	/// Set once the server has told the ticket counts; until then refills are not reported back.
	/// </summary>
	public bool isInitialize { get; private set; }

	public void SetTicketCount(int seasonTicket, int specialTicket)
	{
		ticketCount = seasonTicket;
		specialTicketCount = specialTicket;
		isInitialize = true;
	}
}
