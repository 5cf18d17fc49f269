/*
 * Wraps the in-app billing plugin to read the subscription price, buy the subscription and check
 * whether it is already owned. Each of these three billing methods connects on its own, does its
 * work and disconnects in a finally block, so no connection is shared between calls. Successful
 * results are written to Settings: a purchase ID taken from the purchase token, and a license
 * expiration one year after the transaction date. Billing exceptions are logged by severity, and
 * their message is kept in a field that callers read afterwards through
 * GetPurchaseExceptionMessage.
 */
using Plugin.InAppBilling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Runtime.ExceptionServices;
using UMappe.Configuration;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Diagnostics;
using Xamarin.Essentials;

namespace UMappe.Services.InAppPurchase
{
    public class InAppPurchaseManager : IInAppPurchaseManager
    {
        readonly IConfigManager configManager;
        /// <summary>
        /// Message of the most recent billing exception that carried one; it starts empty and is
        /// not reset when a later call succeeds.
        /// </summary>
        string purchaseException;

        public InAppPurchaseManager(IConfigManager configManager)
        {
            this.configManager = configManager;
            purchaseException = string.Empty;
        }

        string productId
        {
            get
            {
                // Picks one of four configured IDs by platform and the neutral-version flag; any
                // platform other than iOS gets an Android ID, so Android with IsNeutralVersion
                // false yields IAP_PRODUCT_ID_ANDROID.
                var productId = DeviceInfo.Platform == DevicePlatform.iOS ?
                (configManager.IsNeutralVersion ? ApplicationConfig.IAP_ReferenceVersion_PRODUCT_ID_iOS :
                ApplicationConfig.IAP_PRODUCT_ID_iOS) : (configManager.IsNeutralVersion ?
                ApplicationConfig.IAP_ReferenceVersion_PRODUCT_ID_ANDROID : ApplicationConfig.IAP_PRODUCT_ID_ANDROID);

                return productId;
            }
        }

        public string GetPurchaseExceptionMessage()
        {
            // Returns an empty string until a billing exception with a non-empty message has been
            // handled.
            return purchaseException;
        }

        /// <summary>
        /// Gets the monthly subscription price.
        /// </summary>
        /// <returns>The subscription price.</returns>
        public async Task<string> GetSubscriptionPrice()
        {
            var billing = CrossInAppBilling.Current;
            string price = string.Empty;

            try
            {
                var connected = await billing.ConnectAsync(shouldUseAsyncCalls: true);
                var productIds = new string[] { productId };
                // Starts empty so that a failed connection still reaches the price lookup below
                // without querying the store.
                IEnumerable<InAppBillingProduct> productInfos = Enumerable.Empty<InAppBillingProduct>();

                if (connected)
                {
                    productInfos = await billing.GetProductInfoAsync(ItemType.Subscription, productIds);
                } 

                // Without a connection or a matching product this yields null rather than the
                // empty initial value; only a caught exception leaves the result empty.
                price = productInfos?.FirstOrDefault()?.LocalizedPrice;
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                HandlePurchaseException(purchaseEx, "getSubscriptionPrice");
            }
            catch (Exception exception)
            {
                Trace.TraceError("getSubscriptionPrice Exception", exception, CustomExceptionTypes.IAP_ERROR);
            }
            finally
            {
                // Runs after success, failure or exception alike, so the next call always starts
                // with a fresh connection.
                await billing.DisconnectAsync(); 
            }

            return price;
        }

        /// <summary>
        /// Purchases the monthly subscription.
        /// </summary>
        /// <returns>true if purhase is successful, otherwise false.</returns>
        public async Task<bool> PurchaseSubscription()
        {
            var billing = CrossInAppBilling.Current;

            try
            {
                var connected = await billing.ConnectAsync(shouldUseAsyncCalls: true);

                if (!connected)
                {
                    return false;
                }

                // The verifier comes from whatever platform implementation is registered with
                // DependencyService and is handed to the plugin with the purchase request.
                var verifyPurchase = DependencyService.Get<IInAppBillingVerifyPurchase>();
                var purchase = await billing.PurchaseAsync(productId, ItemType.Subscription, verifyPurchase);

                // A null purchase is treated as not bought; nothing is written to Settings.
                if (purchase == null)
                {
                    return false;
                }
                else
                {
                    switch (purchase.State)
                    {
                        case PurchaseState.Purchased:
                            // The purchase is acknowledged before the ID and license are stored;
                            // if GetPurchaseID throws afterwards, the catch below makes the method
                            // return false.
                            await billing.AcknowledgePurchaseAsync(purchase.PurchaseToken);
                            Settings.PurchaseID = GetPurchaseID(purchase.PurchaseToken);
                            LicenseUpdate(purchase);
                            break;
                        case PurchaseState.Canceled:
                        case PurchaseState.Failed:
                            return false;
                        case PurchaseState.Refunded:
                            // A refund clears the purchase ID and replaces the stored license with
                            // a new, empty License object.
                            Settings.License = null;
                            Settings.PurchaseID = null;
                            Settings.License = new License();
                            return false;
                        case PurchaseState.Deferred:
                        case PurchaseState.PaymentPending:
                        case PurchaseState.Unknown:
                            // Pending or unknown purchases store the "INVALID" marker yet still
                            // fall through to return true.
                            Settings.PurchaseID = "INVALID";
                            break;
                        default:
                            Settings.PurchaseID = GetPurchaseID(purchase.PurchaseToken);
                            break;
                    }
                }

                return true;
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                HandlePurchaseException(purchaseEx, "purchaseSubscription");
            }
            catch (Exception exception)
            {
                Trace.TraceError("purchaseSubscription Exception", exception, CustomExceptionTypes.IAP_ERROR);
            }
            finally 
            {
                await billing.DisconnectAsync();
            }

            // Reached only when one of the catch blocks has handled an exception.
            return false;
        }

        ///<summary>
        ///If user subscribed, update expiration date and get purchase id
        ///</summary>
        public async Task<InAppPurchaseStates> WasSubscriptionPurchased()
        {
            var billing = CrossInAppBilling.Current;
            // This default is also returned when no matching subscription exists and when an
            // exception is caught, so callers cannot tell those cases from a real connection
            // failure.
            InAppPurchaseStates subscriptionState = InAppPurchaseStates.CONNECTIONFAILURE;

            try
            {
                var connected = await billing.ConnectAsync(shouldUseAsyncCalls: true);

                if (!connected)
                {
                    return InAppPurchaseStates.CONNECTIONFAILURE;
                }

                var purchase = await billing.GetPurchasesAsync(ItemType.Subscription);

                // Only the first owned subscription whose product ID matches the current platform
                // and version is considered.
                var subscription = purchase?.FirstOrDefault(p => p.ProductId == productId);

                if (subscription == null)
                {
                    return subscriptionState;
                }
                else if (subscription.State == PurchaseState.Deferred ||
                         subscription.State == PurchaseState.PaymentPending ||
                         subscription.State == PurchaseState.Unknown)
                {
                    // The "PENDING" marker is what lets a later call, once the store reports
                    // Purchased, acknowledge the purchase.
                    Settings.PurchaseID = "PENDING";
                    return InAppPurchaseStates.PENDING;
                }
                else if (subscription.State != PurchaseState.Purchased)
                {
                    return InAppPurchaseStates.NOTPURCHASED;
                }
                else
                {
                    // Acknowledgement happens only on the first check after a pending state;
                    // purchases bought directly were already acknowledged in PurchaseSubscription.
                    if (Settings.PurchaseID == "PENDING" && subscription.PurchaseToken != "")
                    {
                        await billing.AcknowledgePurchaseAsync(subscription.PurchaseToken);
                    }

                    // Without a token the stored ID is left as it was, for example still
                    // "PENDING".
                    if (!string.IsNullOrEmpty(subscription.PurchaseToken))
                    {
                        Settings.PurchaseID = GetPurchaseID(subscription.PurchaseToken);
                    }

                    LicenseUpdate(subscription);

                    subscriptionState = InAppPurchaseStates.PURCHASED;
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                HandlePurchaseException(purchaseEx, "wasSubscriptionPurchased");
            }
            catch (Exception exception)
            {
                Trace.TraceError("wasSubscriptionPurchased Exception", exception, CustomExceptionTypes.IAP_ERROR);
            }
            finally
            {
                await billing.DisconnectAsync();
            }

            return subscriptionState;
        }

        /// <summary>
        /// Get the expiration date for subscription. Valid for 1 year 
        /// </summary>
        private static void LicenseUpdate(InAppBillingPurchase response)
        {
            // Transactions dated at either DateTime boundary are ignored, which also keeps
            // AddYears from being called on DateTime.MaxValue.
            if (response.TransactionDateUtc <= DateTime.MinValue || response.TransactionDateUtc >= DateTime.MaxValue)
            {
                return;
            }

            // A transaction on day D gives an expiration of D plus one year; the time of day is
            // dropped further below.
            DateTime? subscriptionExpiration = response.TransactionDateUtc.AddYears(1);
            // When no license is stored, nothing is written, so the expiration is only updated on
            // an existing license object.
            bool? iSubscribeGetReq = Settings.License == null ? true : false;

            if (iSubscribeGetReq == true)
            {
                return;
            }

            License license = Settings.License;
            // Stored as text in the short date pattern of the current culture, so the written
            // format depends on the device locale.
            license.ExpirationDate = subscriptionExpiration.Value.Date.ToString("d");
            Settings.License = license;
        }

        private string GetPurchaseID(string token)
        {
            var purchaseID = string.Empty;

            // Only Android tokens are parsed; every other runtime platform keeps the token as the
            // ID.
            if (Device.RuntimePlatform == "Android")
            {
                if (string.IsNullOrEmpty(token))
                {
                    // A null or empty token is passed through unchanged.
                    purchaseID = token;
                }
                else
                {
                    // The token is base64 text. The text after "subscriptionId=" up to the next
                    // double quote is base64-decoded again, and the text after the first "xc" in
                    // that result, up to the next quote, becomes the ID. A missing quote or
                    // invalid base64 throws, and the calling methods catch and log it.
                    var tokenJSONDecoded = Encoding.UTF8.GetString(Convert.FromBase64String(token));
                    var startToken = "subscriptionId=";
                    var subString1 = tokenJSONDecoded.Substring(tokenJSONDecoded.IndexOf(startToken) + startToken.Length);
                    var subString1Decoded = Encoding.UTF8.GetString(Convert.FromBase64String(subString1.Substring(0, subString1.IndexOf("\""))));
                    var startToken2 = "xc";
                    var subString2 = subString1Decoded.Substring(subString1Decoded.IndexOf(startToken2) + startToken2.Length);
                    var subString3 = subString2.Substring(0, subString2.IndexOf("\""));
                    purchaseID = subString3;
                }
            }
            else //iOS
            {
                purchaseID = token;
            }

            return purchaseID;
        }

        void HandlePurchaseException(InAppBillingPurchaseException purchaseEx, string functionName)
        {
            // Five error kinds are logged as errors with the full exception; all others go out as
            // warnings carrying the message, the error code and the stack trace.
            switch (purchaseEx.PurchaseError)
            {
                case PurchaseError.DeveloperError:
                case PurchaseError.ItemUnavailable:
                case PurchaseError.GeneralError:
                case PurchaseError.InvalidProduct:
                case PurchaseError.FeatureNotSupported:
                    Trace.TraceError($"{GetType().Name} {functionName}", purchaseEx, CustomExceptionTypes.IAP_ERROR);
                    break;
                default:
                    Trace.TraceWarning($"{GetType().Name} {functionName} {purchaseEx.Message}", new Dictionary<string, string>
                    {
                        { "purchaseEx.Message", purchaseEx.Message },
                        { "ThrowExceptionAfterInstallation", purchaseEx.PurchaseError.ToString() },
                        { "StackTrace", purchaseEx.StackTrace }
                    });
                    break;
            }
           
            // An empty message keeps the previously stored one.
            if (!string.IsNullOrEmpty(purchaseEx.Message))
            {
                purchaseException = purchaseEx.Message;
            }
        }
    }
}
