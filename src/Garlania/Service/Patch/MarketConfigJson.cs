using System.Collections.Generic;
using hive;

namespace Garlania.Service.Patch
{
    /// <summary>
    /// marketConfig: per store, the oldest version still allowed to play and the message shown to
    /// older ones.
    /// </summary>
    public class MarketConfigJson
    {
        public class MarketConfig
        {
            /// <summary>
            /// Store code, as IAPType numbers them.
            /// </summary>
            public int market;
            /// <summary>
            /// Versions up to this one ("1-0-0") must update; empty for none.
            /// </summary>
            public string mustUpdate;
            public string mustUpdateMessage;
        }

        public List<MarketConfig> markets;

        /// <summary>
        /// Null when the store has no entry.
        /// </summary>
        public MarketConfig GetMarketConfig(IAPType market)
        {
            if (markets == null)
                return null;

            for (int i = 0; i < markets.Count; ++i)
            {
                if (markets[i].market == (int)market)
                    return markets[i];
            }
            return null;
        }
    }
}
