/*
 * Sends a license check to a License Management System endpoint and turns the reply into the
 * stored license state. Both public ExecuteLMSRequest overloads go through SendLMSRequest. It
 * builds a JSON POST body from device details, distinct bank codes from the account provider and
 * the stored license. A successful, parseable reply updates the License object, the killswitch,
 * the branding bank code and the first license date held in Settings. A failed send, a non-success
 * status or unparseable JSON leaves them untouched and yields false. The path, product name,
 * platform name and distribution values come from Xamarin.Essentials device info.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using UMappe.Entities;
using UMappe.Resources;
using UMappe.Enums;
using Newtonsoft.Json;
using UMappe.Diagnostics;
using UMappe.Helpers;
using UMappe.Services.Provider;
using UMappe.Services.Security.SecureVaultStorage;
using UMappe.Configuration;

namespace UMappe.Services.LMS
{
    /// <summary>
    /// Manager class to execute all License Management System requests
    /// </summary>
    public class LMSManager : ILMSManager
    {
        private readonly IConfigManager configManager;
        private readonly IAccountProvider accountProvider;
        private readonly IUMappeSecureStorage secureStorage;
        /// <summary>
        /// Sends the POST request; any exception it throws is caught and logged in SendLMSRequest
        /// rather than passed to the caller.
        /// </summary>
        private readonly SFServicesHttpClient httpClient;

        /// <summary>
        /// LMS constructor to init objects
        /// </summary>
        /// <param name="secureStorage">secure storage class that provides save functinality for credentials</param>
        /// <param name="httpClient">http client class that provides InAppBilling related network requests</param>
        public LMSManager(IConfigManager configManager, IAccountProvider accountProvider, IUMappeSecureStorage secureStorage, SFServicesHttpClient httpClient)
        {
            // Dependencies are only stored here; no request is made until ExecuteLMSRequest is
            // called.
            this.configManager = configManager;
            this.accountProvider = accountProvider;
            this.secureStorage = secureStorage;

            this.httpClient = httpClient;
        }

        /// <summary>
        /// Built once, when the static fields are initialized, from ProductName and PlatformName,
        /// so the device values are fixed for the lifetime of the process; SendLMSRequest appends
        /// it to the configured base URL.
        /// </summary>
        private static readonly string LMSPath = string.Concat(n.a(82687), ProductName, n.a(82658), PlatformName);

        private static string ProductName
        {
            get
            {
                // The name is put together from four parts: a fixed start, a piece chosen for iOS
                // versus any other platform, a piece chosen for phone versus any other idiom, and
                // a fixed end. For example, an iOS tablet takes the iOS branch and the non-phone
                // branch.
                string text = n.a(82523);
                bool flag = Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.iOS;
                if (flag)
                {
                    text += n.a(82519);
                }
                else
                {
                    text += n.a(82515);
                }
                bool flag2 = Xamarin.Essentials.DeviceInfo.Idiom == Xamarin.Essentials.DeviceIdiom.Phone;
                if (flag2)
                {
                    text += n.a(82511);
                }
                else
                {
                    text += n.a(82507);
                }
                text += n.a(82503);
                return text;
            }
        }

        /// <summary>
        /// Only Android gets the first value; iOS and every other platform get the second.
        /// </summary>
        private static string PlatformName => Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.Android ? n.a(82495) : n.a(82499);

        private static string LanguageCode
        {
            get
            {
                string result;
                // This is a two-way choice: one matching Settings.Language value maps to the first
                // code, and every other language, including null, falls back to the second.
                if (Settings.Language == n.a(82487))
                {
                    result = n.a(82472);
                }
                else
                {
                    result = n.a(82477);
                }
                return result;
            }
        }

        private string Distribution
        {
            get
            {
                // Four outcomes come from two questions: whether the device is iOS, and whether
                // the config marks a neutral version. For example, Android with a non-neutral
                // build ends in the last branch.
                bool flag = Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.iOS;
                string result;
                if (flag)
                {
                    bool flag2 = configManager.IsNeutralVersion;
                    if (flag2)
                    {
                        result = n.a(82462);
                    }
                    else
                    {
                        result = n.a(82475);
                    }
                }
                else
                {
                    bool flag3 = configManager.IsNeutralVersion;
                    if (flag3)
                    {
                        result = n.a(82436);
                    }
                    else
                    {
                        result = n.a(82449);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Get all locale bank codes
        /// </summary>
        private List<string> GetBankCodes()
        {
            // The list also serves as the duplicate filter: the Where below is lazy, so each code
            // is checked against this list as the foreach fills it.
            List<string> bankcodes = new List<string>();
            List<AccountEntity> accounts = accountProvider.GetAllAccounts();

            // A null result from the provider is treated as no accounts, which gives an empty
            // list.
            if (accounts == null)
            {
                accounts = new List<AccountEntity>();
            }

            // Accounts whose BankCodes is null contribute nothing. Example: accounts with codes
            // [A, B] and [B, C] yield A and B; the second B is skipped because it was already
            // added; then C is added, giving [A, B, C] in first-seen order.
            IEnumerable<string> uniqueBankCodes = accounts.SelectMany(account => account.BankCodes ?? new List<string>(), (account, bankCode) =>
            {
                return new
                {
                    Account = account,
                    BankCode = bankCode
                };
            }).Where(account => bankcodes.IndexOf(account.BankCode) == -1)
            .Select(account => account.BankCode);

            // Enumerating here drives the lazy query. Materializing it first, with ToList for
            // example, would check every code against the still-empty list and keep duplicates.
            foreach (string bankCode in uniqueBankCodes)
            {
                bankcodes.Add(bankCode);
            }

            return bankcodes;
        }

        /// <summary>
        /// Execute LMS requests
        /// </summary>
        /// <returns><c>true</c>, if LMS request was executed, <c>false</c> otherwise.</returns>
        public async Task<bool> ExecuteLMSRequest()
        {
            // An empty key makes SendLMSRequest fall back to the institute code stored with the
            // current license. The result only says whether a reply was processed, not whether a
            // valid license exists.
            return await SendLMSRequest(string.Empty);
        }

        /// <summary>
        /// Execute LMS requests with the given key
        /// </summary>
        /// <returns><c>true</c>, if LMS request was executed and a valid license is stored, <c>false</c> otherwise.</returns>
        /// <param name="key">valid product code</param>
        public async Task<bool> ExecuteLMSRequest(string key)
        {
            bool executed = await SendLMSRequest(key);

            // A processed reply alone is not enough: the stored license must exist, must not be
            // expired and must not be Privileged. A reply that marks the license Privileged, as
            // states 0 and 6 can, therefore returns false.
            return executed
                && Settings.License != null
                && !Settings.License.Expired
                && Settings.License.Type != (int)LicenseTypes.Privileged;
        }

        /// <summary>
        /// Send the LMS request and store the received license information
        /// </summary>
        /// <returns><c>true</c>, if LMS request was executed, <c>false</c> otherwise.</returns>
        /// <param name="key">product code or empty</param>
        private async Task<bool> SendLMSRequest(string key)
        {
            // Works on the stored license object, or on a fresh one when none exists; nothing is
            // written back to Settings unless a reply is parsed.
            License license = Settings.License;
            if (license == null)
            {
                license = new License();
            }

            // keyOrBen carries the supplied key or, when that is null or empty, the InstituteCode
            // saved by an earlier successful request.
            LMSRequestData lmsrequestdata = new LMSRequestData
            {
                uid = license.Uuid,
                keyOrBen = string.IsNullOrEmpty(key) ? license.InstituteCode : key,
                deviceName = Xamarin.Essentials.DeviceInfo.Name,
                distribution = Distribution,
                blzs = GetBankCodes(),
                clientOsVersion = Xamarin.Essentials.DeviceInfo.VersionString,
                lang = LanguageCode,
                productVersion = configManager.VersionNumber
            };

            // The context field is set only when all three stored values are non-empty; otherwise
            // it keeps its default.
            if (!string.IsNullOrEmpty(secureStorage.LoadFKPBankcode()) && !string.IsNullOrEmpty(secureStorage.LoadFKPUserID()) && !string.IsNullOrEmpty(secureStorage.LoadFKPPassword()))
            {
                lmsrequestdata.context = n.a(82652);
            }

            // Trimming both sides of the join gives exactly one slash between base URL and path,
            // whether or not the base ends with a slash or the path starts with one. The using
            // block disposes the request when the method returns.
            using (HttpRequestMessage request = new HttpRequestMessage
            {
                RequestUri = new Uri(string.Concat(configManager.LMSBaseUrl.TrimEnd('/'), "/", LMSPath.TrimStart('/'))),
                Method = HttpMethod.Post,
                Content = new StringContent(JsonConvert.SerializeObject(lmsrequestdata), Encoding.UTF8, n.a(82648))
            })
            {
                HttpResponseMessage httpResponseMessage = null;
                string content = null;
                LMSResponseData result = null;

                try
                {
                    httpResponseMessage = await httpClient.SendAsync(request);
                }
                catch (System.Net.Http.HttpRequestException ex)
                {
                    // Network failures are logged as information and other exceptions as errors.
                    // In both cases the response stays null and the method returns false.
                    Trace.TraceInformation(n.a(82633), new Dictionary<string, string>
                    {
                        {
                            n.a(82600),
                            ex.Message
                        },
                        {
                            n.a(82592),
                            ex.Source
                        },
                        {
                            n.a(82591),
                            ex.StackTrace
                        }
                    });
                }
                catch (Exception e)
                {
                    Trace.TraceError(n.a(82578), e, CustomExceptionTypes.LMS_ERROR, null);
                }

                // A non-success status code skips parsing and returns false.
                if (httpResponseMessage != null && httpResponseMessage.IsSuccessStatusCode)
                {
                    content = await httpResponseMessage.Content.ReadAsStringAsync();
                    try
                    {
                        // Malformed JSON is logged and leaves result null, which also ends in
                        // false.
                        result = JsonConvert.DeserializeObject<LMSResponseData>(content);
                    }
                    catch (JsonException ex)
                    {
                        Trace.TraceInformation(n.a(82565), new Dictionary<string, string>
                        {
                            {
                                n.a(82600),
                                ex.Message
                            },
                            {
                                n.a(82592),
                                ex.Source
                            },
                            {
                                n.a(82591),
                                ex.StackTrace
                            }
                        });
                    }

                    if (result != null)
                    {
                        int state = result.state;// State of license
                        // Only states 0, 4, 6 and 7 change the type or expiry. Any other state
                        // leaves both as they were but still applies the remaining updates below.
                        switch (state)
                        {
                            case 0:
                                // State 0 marks the license Privileged but keeps an existing Trial
                                // type.
                                if (license.Type != (int)LicenseTypes.Trial)
                                {
                                    license.Type = (int)LicenseTypes.Privileged;
                                }
                                break;
                            case 4://Valid license
                                license.Expired = false;
                                // For a valid license the key decides the type. Two specific keys
                                // mean Trial. Otherwise an 8-character key means Full and any
                                // other length means NMPaid; a 12-character key, for example,
                                // gives NMPaid. With no key but a bank code the type is Full; with
                                // neither, the type is left unchanged.
                                if (!string.IsNullOrEmpty(result.licenseKey))//Type of license
                                {
                                    if (result.licenseKey == n.a(82789) ||
                                        result.licenseKey == n.a(82777))//Trial                                    
                                    {
                                        license.Type = (int)LicenseTypes.Trial; //Trial
                                    }
                                    else
                                    {
                                        switch (result.licenseKey.Length)//LN8 key has 8 digits, else its unlock key
                                        {
                                            case 8:
                                                license.Type = (int)LicenseTypes.Full; //Full - LM8
                                                break;
                                            default:
                                                license.Type = (int)LicenseTypes.NMPaid; //NM paid - LMUnlock
                                                break;
                                        }
                                    }
                                }
                                else if (!string.IsNullOrEmpty(result.blz))
                                {
                                    license.Type = (int)LicenseTypes.Full; //Full - BLZ login
                                }
                                break;
                            case 6://Product does not support license management system
                                license.Type = (int)LicenseTypes.Privileged; //Privileged
                                break;
                            case 7://Product is Killswitched
                                // State 7 only sets Expired; the type is kept.
                                license.Expired = true;
                                break;
                        }

                        // Stored so that a later keyless ExecuteLMSRequest sends the same key or
                        // bank code back as keyOrBen.
                        license.InstituteCode = string.IsNullOrEmpty(result.licenseKey) ? result.blz : result.licenseKey;

                        // BrandingBLZ is replaced only when the caller supplied a key and the
                        // reply names a bank code.
                        if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(result.blz))
                        {
                            Settings.BrandingBLZ = result.blz;
                        }

                        // Hotline details are copied only when present; otherwise the license
                        // keeps its previous values.
                        if (result.hotline != null)
                        {
                            license.Ben = result.hotline.ben;
                            license.ContactText = result.hotline.hoText;
                            license.Phone = result.hotline.phone;
                            license.Text = result.hotline.text;
                            license.SupportedProduct = result.hotline.supportedProduct;
                            license.ContactFormAllowed = result.hotline.contactFormAllowed;
                        }

                        // Each parsed reply replaces the killswitch, or clears it when the reply
                        // has none.
                        if (result.killswitch != null)
                        {
                            Settings.Killswitch = new Entities.Killswitch
                            {
                                Action = result.killswitch.action,
                                ExpDuration = result.killswitch.expDuraton,
                                Text = result.killswitch.text
                            };
                        }
                        else
                        {
                            Settings.Killswitch = null;
                        }

                        // BankCode is always overwritten, possibly with null, while
                        // BankCodesPossible is replaced only when the reply lists some.
                        license.BankCode = result.blz;
                        if (result.blzPossible != null)
                        {
                            license.BankCodesPossible = result.blzPossible.ToArray();
                        }

                        // Assigning back is needed because license may be a new object that is not
                        // yet stored in Settings.
                        Settings.License = license;

                        // MinValue marks a date that was never set, so the first successful reply
                        // records the time once and later calls keep it.
                        if (Settings.FirstLicenseDate == DateTime.MinValue)
                        {
                            Settings.FirstLicenseDate = DateTime.UtcNow;
                        }

                        // Returns true for every parsed reply, whatever its state; callers that
                        // need a usable license check it as the keyed overload does.
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
