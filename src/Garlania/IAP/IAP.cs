using System.Collections.Generic;

namespace Garlania.IAP
{
    /// <summary>
    /// Callbacks of the store (IIAP).
    /// </summary>
    public static class IAP
    {
        public delegate void OnInitialize(Result result);
        public delegate void OnGetProducts(Result result, List<Product> lstProduct);
        public delegate void OnPurchase(Result result);
        /// <summary>
        /// Purchases paid but not yet given to the player are handed on again.
        /// </summary>
        public delegate void OnRemain(Result result);
    }
}
