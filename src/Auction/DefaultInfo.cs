/*
 * Holds one auction listing as a mutable record that callers reuse rather than reallocate. Clear
 * zeroes every field so a reused instance starts blank. Copy overwrites every field from another
 * instance.
 */
namespace Auction
{
    /// <summary>
    /// 경매 기본 정보: one card on the auction (trade number, card, price, how many).
    /// </summary>
    public class DefaultInfo
    {
        public long                 tradeNo;
        public int                  playerID;
        public byte                 enchant;
        public byte                 rank;
        public long                 price;
        public int                  count;

        public void Clear()
        {
            tradeNo                 = 0;
            playerID                = 0;
            enchant                 = 0;
            rank                    = 0;
            price                   = 0;
            count                   = 0;
        }

        /// <summary>
        /// Every field is a value type, so after the copy the two instances share nothing. A null
        /// info throws.
        /// </summary>
        public void Copy(DefaultInfo info)
        {
            tradeNo                 = info.tradeNo;
            playerID                = info.playerID;
            enchant                 = info.enchant;
            rank                    = info.rank;
            price                   = info.price;
            count                   = info.count;
        }
    }
}
