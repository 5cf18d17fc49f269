using System.Threading.Tasks;

namespace UMappe.Services.InAppPurchase
{
    /// <summary>
    /// The subscription of the app in the store.
    /// </summary>
    public interface IInAppPurchaseManager
    {
        string GetPurchaseExceptionMessage();
        Task<string> GetSubscriptionPrice();
        Task<bool> PurchaseSubscription();
        Task<InAppPurchaseStates> WasSubscriptionPurchased();
    }
}
