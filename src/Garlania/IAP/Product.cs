namespace Garlania.IAP
{
    /// <summary>
    /// A store product: its id and its price in the player's store currency.
    /// </summary>
    public class Product
    {
        public string PID;
        public string currency;
        public double price;
        /// <summary>
        /// The price as the store writes it, with its currency sign.
        /// </summary>
        public string displayPrice;

        /// <summary>
        /// The price shown on a buy button: the number with its currency code when withCurrency is
        /// set, else the store's own text.
        /// </summary>
        public string GetUseMoney(bool withCurrency)
        {
            if (withCurrency)
                return string.Format("{0} {1}", price, currency);

            return displayPrice;
        }
    }
}
