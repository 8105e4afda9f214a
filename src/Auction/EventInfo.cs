using UnityEngine;

namespace Auction
{
    /// <summary>
    /// 진행중인 이벤트 정보
    /// </summary>
    public class EventInfo
    {
        /// <summary>
        /// 모병 이벤트
        /// </summary>
        public byte btEventPer;
        /// <summary>
        /// 판매 이벤트
        /// </summary>
        public byte btEventSell;
        /// <summary>
        /// 모병권 이벤트
        /// </summary>
        public byte btEventTicketPer;

        public EventInfo()
        {

        }

        /// <summary>
        /// Copies all three event values from another instance field by field, so this object keeps
        /// its own values afterward; a null argument throws before any field changes.
        /// </summary>
        public void SetData(EventInfo info)
        {
            btEventPer = info.btEventPer;
            btEventSell = info.btEventSell;
            btEventTicketPer = info.btEventTicketPer;
        }
    }
}
