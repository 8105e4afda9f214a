/*
 * Derives how many recruit tickets a price costs: count divides price by GPVal, rounding up, and
 * eventCount reduces that by the fraction set through SetEventPer, never going below one.
 */
namespace Auction
{
    /// <summary>
    /// 모병권 정보
    /// </summary>
    public class RecruitTicketInfo
    {
        public RecruitTicketInfo(DefaultInfo info, long GPVal)
        {
            this.playerID = info.playerID;
            this.enchant = info.enchant;
            this.rank = info.rank;
            this.price = info.price;
            this.GPVal = GPVal;
        }

        #region Properties

        public int playerID { get; private set; }
        public byte enchant { get; private set; }
        public byte rank { get; private set; }
        public long price { get; private set; }

        public long GPVal { get; private set; }

        public int count { get { return GetNeedCount(); } }

        public float eventPer { get; private set; }
        public int eventCount { get { return GetEventCount(); } }
        public bool isEvent { get { return eventPer > 0.0f; } }

        #endregion

        /// <summary>
        /// 이벤트 퍼센테이지 설정
        /// </summary>
        public void SetEventPer(byte eventPer)
        {
            // Stores the byte as a fraction, so 25 becomes 0.25; isEvent becomes true once this is
            // above zero.
            this.eventPer = eventPer / 100.0f;
        }

        /// <summary>
        /// 소요 모병권 갯수
        /// </summary>
        private int GetNeedCount()
        {
            // Ceiling division: price 250 with GPVal 100 gives 2 with remainder 50, so 3; a GPVal
            // of zero throws.
            if (price % GPVal != 0)
                return (int)((price / GPVal) + 1);
            return (int)(price / GPVal);
        }

        /// <summary>
        /// 소요 모병권 갯수 with Event Per
        /// </summary>
        private int GetEventCount()
        {
            // With count 3 and eventPer 0.25, 3 - 0.75 = 2.25 truncates to 2; zero or less becomes
            // one.
            int needCount = (int)(count - (count * eventPer));
            return needCount > 0 ? needCount : (int)1;
        }
    }
}
