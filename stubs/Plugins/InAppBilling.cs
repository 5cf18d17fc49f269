// Stand-in for Plugin.InAppBilling: the store answers as for a user who has not paid. Only a test's own call to
// CrossInAppBilling.SetPurchaseForTest puts a purchase into the store.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        private static readonly StoreBilling Store = new StoreBilling();

        public static IInAppBilling Current => Store;

        /// <summary>For tests only: the store then holds this purchase (as if the user had bought the product).</summary>
        public static void SetPurchaseForTest(InAppBillingPurchase purchase)
        {
            lock (Store.Purchases)
            {
                Store.Purchases.RemoveAll(p => p.ProductId == purchase.ProductId);
                Store.Purchases.Add(purchase);
            }
        }

        /// <summary>For tests only: removes every purchase set by <see cref="SetPurchaseForTest"/>.</summary>
        public static void ClearPurchasesForTest()
        {
            lock (Store.Purchases)
            {
                Store.Purchases.Clear();
            }
        }

        private class StoreBilling : IInAppBilling
        {
            /// <summary>The price the store lists for every product.</summary>
            private const string LocalizedPrice = "9,99 €";

            internal readonly List<InAppBillingPurchase> Purchases = new List<InAppBillingPurchase>();

            public Task<bool> ConnectAsync(bool shouldUseAsyncCalls = true) => Task.FromResult(true);

            public Task DisconnectAsync() => Task.CompletedTask;

            public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
            {
                var products = productIds.Select(id => new InAppBillingProduct { ProductId = id, LocalizedPrice = LocalizedPrice });
                return Task.FromResult(products.ToList().AsEnumerable());
            }

            public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
            {
                lock (Purchases)
                {
                    return Task.FromResult(Purchases.ToList().AsEnumerable());
                }
            }

            /// <summary>The user does not pay: the purchase ends as cancelled by the user, unless a test set one.</summary>
            public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null)
            {
                lock (Purchases)
                {
                    var purchase = Purchases.FirstOrDefault(p => p.ProductId == productId);
                    if (purchase != null)
                    {
                        return Task.FromResult(purchase);
                    }
                }
                return Task.FromException<InAppBillingPurchase>(
                    new InAppBillingPurchaseException(PurchaseError.UserCancelled, "The purchase was cancelled by the user."));
            }

            public Task<bool> AcknowledgePurchaseAsync(string purchaseToken)
            {
                lock (Purchases)
                {
                    return Task.FromResult(Purchases.Any(p => p.PurchaseToken == purchaseToken));
                }
            }
        }
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(bool shouldUseAsyncCalls = true);

        Task DisconnectAsync();

        Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds);

        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);

        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null);

        Task<bool> AcknowledgePurchaseAsync(string purchaseToken);
    }

    /// <summary>Checks a purchase's signature (the app gets none: DependencyService finds no implementation).</summary>
    public interface IInAppBillingVerifyPurchase
    {
    }

    public enum ItemType
    {
        InAppPurchase,
        Subscription
    }

    public enum PurchaseState
    {
        Purchased,
        Canceled,
        Refunded,
        Failed,
        Deferred,
        PaymentPending,
        Unknown
    }

    public enum PurchaseError
    {
        BillingUnavailable,
        UserCancelled,
        DeveloperError,
        ItemUnavailable,
        GeneralError,
        InvalidProduct,
        FeatureNotSupported
    }

    public class InAppBillingProduct
    {
        public string ProductId { get; set; }

        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }

        public PurchaseState State { get; set; }

        public string PurchaseToken { get; set; }

        public DateTime TransactionDateUtc { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error, string message)
            : base(message)
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }
}
