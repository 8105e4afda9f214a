/*
 * Tracks a legend card's build state and timer through write-only setters, and prices finishing a
 * card still in manufacture.
 */
namespace Legend
{
	#region 카드 인포
	public class CardInfo
	{
		public int legendUID; // 고유번호 LegendItem 
		public CardState cardState; // 카드 제작 상태

		public ExpireTimer timer = new ExpireTimer();

		public byte btCardState
		{
			set { cardState = (CardState)value; }
		}

		public double remainTime
		{
			set { timer.Active((float)value); }
		}

		public int cashCount
		{
			get { return GetCashCount(); }
		}

		int GetCashCount()
		{
			if (cardState != CardState.Manufacture) return 0;

			int nCount = GameCommonTBL.GetData(GameCommonData.LEGEND_MAKING_UNIT_CASH);			// 가격
			int nTime = GameCommonTBL.GetData(GameCommonData.LEGEND_MATKING_UNIT_TIME);		// 가격당 소요 시간(분단위)

			int minutes = (int)timer.totalMinutes;
			// Integer division counts whole nTime blocks, and one more block is always charged:
			// with nTime 10, 25 minutes costs 3 × nCount.
			return (minutes / nTime + 1) * nCount;
		}
	}
	#endregion
}
