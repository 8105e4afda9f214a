/*
 * Auction enums for the outcome of registering a sale, and for the length of a week.
 */
namespace Auction
{
    public enum AuctionRegistState
    {
        /// <summary>
        /// None is -1, so zero is the first real state, Sale.
        /// </summary>
        None = -1,

        Sale = 0,
        SaleFail,
        SaleOk,
    }

    public enum WeekType
    {
        Count = 7,
    }
}
