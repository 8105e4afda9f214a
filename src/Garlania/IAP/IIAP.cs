/*
 * Store purchase contract. Initialize, GetProducts, Purchase and Remain pass their results back
 * through the delegates given to them, while ProductInfo and IsInitializedIAP return their values
 * directly.
 */
namespace Garlania.IAP
{
    public interface IIAP
    {
        void Initialize(IAP.OnInitialize onInitialize);
        void GetProducts(IAP.OnGetProducts onGetProducts);
        void Purchase(string PID, IAP.OnPurchase onPurchase);
        void Remain(IAP.OnRemain onRemain);
        Product ProductInfo(string PID);
        /// <summary>
        /// Records the outcome of initialization, which IsInitializedIAP then reports.
        /// </summary>
        void SetInitialiedIAP(bool isSuccess);
        bool IsInitializedIAP();
    }
}
