/*
 * Sends the app's requests to the FKP server and turns its answers into typed result objects.
 * Every request method except CreateBaseParametersWithDefaultValuesAsync validates its parameter
 * object. All of them except LoginAsync and UrlAbfragenAsync then get a session cookie for a bank
 * code, build a JSON body or query string, and pass it to InvokeAsync with an endpoint path and
 * HTTP method. LoginAsync posts the credentials and reads the token_HKISP cookie from the
 * NativeCookieHandler that CreateClient puts into each HttpClient. It stores that cookie and the
 * login parameters per BLZ, and GetLoginCookieAsync reads both to log in again when a cookie is
 * missing or expired. A bank code therefore needs one successful LoginAsync before any other call
 * for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using ModernHttpClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto.Parameters;
using UMappe.Configuration;
using UMappe.Helpers;
using UMappe.Models;
using UMappe.Services.FKP.Models;
using UMappe.Services.Security;
using UMappe.Services.Security.SecureVaultStorage;
using Xamarin.Forms;
using Settings = UMappe.Helpers.Settings;

namespace UMappe.Services.FKP
{
    /// <summary>
    /// FKP connection manager.
    /// </summary>
    public partial class FKPConnectionManager : IFKPConnectionManager
    {
        private readonly IConfigManager _configManager;

        private readonly IAppInfos _appInfos;

        private readonly IUMappeSecureStorage _secureStorage;

        /// <summary>
        /// Session cookies keyed by bank code (BLZ). LoginAsync writes them and GetLoginCookieAsync
        /// reads them, so all calls for one BLZ share a single session.
        /// </summary>
        private readonly Dictionary<string, Cookie> _cookies = new Dictionary<string, Cookie>();

        /// <summary>
        /// The last successful login parameters per BLZ, password included. GetLoginCookieAsync
        /// replays them to log in again once a stored cookie has expired.
        /// </summary>
        private readonly Dictionary<string, FKPLoginParameters> _loginParameters =
            new Dictionary<string, FKPLoginParameters>();

        /// <summary>
        /// A single cookie handler for the whole instance. CreateClient passes it to every
        /// NativeMessageHandler, so cookies from any response, including the login response, end up
        /// here.
        /// </summary>
        private readonly NativeCookieHandler _phttpHandler;

        /// <summary>
        /// Shared by every call to CreateRequestMessage to write request bodies.
        /// </summary>
        private static readonly JsonSerializer Serializer = new JsonSerializer();

        /// <summary>
        /// Initializes a new instance of the <see cref="FKPConnectionManager"/> class.
        /// </summary>
        /// <param name="secureStorage">Secure storage.</param>
        /// <param name="configManager">Config manager.</param>
        /// <param name="appInfos">App informations.</param>
        public FKPConnectionManager(IUMappeSecureStorage secureStorage, IConfigManager configManager, IAppInfos appInfos)
        {
            this._configManager = configManager;
            this._appInfos = appInfos;
            this._secureStorage = secureStorage;
            // Created once in the constructor rather than per request, so the login cookie stays
            // visible to LoginAsync after the login client is gone.
            this._phttpHandler = new NativeCookieHandler();
        }

        /// <summary>
        /// Create request params.
        /// </summary>
        /// <typeparam name="T">Method type.</typeparam>
        /// <returns>Params.</returns>
        public Task<T> CreateBaseParametersWithDefaultValuesAsync<T>()
            where T : FKPServiceRequestParametersBase, new()
        {
            T result = new T();
            // LoginBLZ comes from secure storage. Most request methods later pass it to
            // GetLoginCookieAsync, so it has to match the BLZ used in LoginAsync.
            result.LoginBLZ = _secureStorage.LoadFKPBankcode();

            // The push token is only sent when one exists and push messages are turned on. For
            // example, an empty DevicePushToken ends in the else branch with PushToken "1" and
            // PushAktiv "0", whatever the configuration says.
            if ((!String.IsNullOrEmpty(_appInfos.DevicePushToken)) && _configManager.UsePushMessages)
            {
                if (!_configManager.IsNeutralVersion)
                {
                    result.PushToken = _appInfos.DevicePushToken;
                    result.PushAktiv = "1";
                }
                else
                {
                    // In the neutral version, push is enabled only when a license exists and its
                    // InstituteCode passes BankCodes.IsSparkassenBankCode. A missing license or an
                    // empty code falls back to PushToken "1" and PushAktiv "0".
                    if ((_configManager.License != null) && (!String.IsNullOrEmpty(_configManager.License.InstituteCode)) &&
                        BankCodes.IsSparkassenBankCode(_configManager.License.InstituteCode))
                    {
                        result.PushToken = _appInfos.DevicePushToken;
                        result.PushAktiv = "1";
                    }
                    else
                    {
                        result.PushToken = "1";
                        result.PushAktiv = "0";
                    }
                }
            }
            else
            {
                result.PushToken = "1";
                result.PushAktiv = "0";
            }

            // Maps the Xamarin.Forms platform name to the lowercase OS value sent to the server.
            // Any platform other than Android or iOS is sent as "unknown".
            switch (_appInfos.RuntimePlatform)
            {
                case Device.Android:
                    result.OS = "android";
                    break;
                case Device.iOS:
                    result.OS = "ios";
                    break;
                default:
                    result.OS = "unknown";
                    break;
            }

            // All the work is synchronous; the result is only wrapped in a finished Task so the
            // method fits the async interface.
            return Task.FromResult<T>(result);
        }

        /// <summary>
        /// FKPs the login async.
        /// </summary>
        /// <returns>The login async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPLoginResult> LoginAsync(FKPLoginParameters parameters)
        {
            parameters.Validate();
            // Old entries for this BLZ are removed before the request. If the login then throws,
            // GetLoginCookieAsync finds neither a cookie nor parameters and raises FKPException
            // 800100, instead of reusing an old session.
            this._cookies.Remove(parameters.BLZ);
            this._loginParameters.Remove(parameters.BLZ);

            // Login sends no cookie and uses the FKPBaseUrl, since the flag is false. Mandant is
            // fixed at "100", and product id and version come from the configuration.
            FKPLoginResult result =
                await this.InvokeAsync<FKPLoginResult>("auth/login", HttpMethod.Post, null, new JObject()
                {
                    {"loginName", parameters.UserId},
                    {"password", parameters.Password},
                    {"mandant", "100"},
                    {"productId", this._configManager.FKPProductId},
                    {"version", this._configManager.FKPProductVersion},
                    {"bankCode", parameters.BLZ}
                }, doUseNativeConnectionHandler: false);

            // The session token is not taken from the result object. It is read from the shared
            // cookie handler, which got it from the login response; if no cookie has that name,
            // FirstOrDefault stores null.
            this._cookies[parameters.BLZ] = this._phttpHandler.Cookies.FirstOrDefault(x =>
                String.Equals(x.Name, "token_HKISP"));
            // Saved only after a successful request, so a failed login never stores parameters
            // that GetLoginCookieAsync would replay later.
            this._loginParameters[parameters.BLZ] = parameters;

            return result;
        }

        /// <summary>
        /// Status the abfragen async.
        /// </summary>
        /// <returns>The abfragen async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPStatusAbfragenResult> StatusAbfragenAsync(FKPStatusAbfragenParameters parameters)
        {
            parameters.Validate();
            // Looks up the session under the fixed bank code "000000000" rather than a BLZ from
            // the parameters. A login must have been stored under that key, or FKPException 800100
            // is thrown.
            Cookie loginCookie = await GetLoginCookieAsync("000000000");
            FKPStatusAbfragenResult result =
                await this.InvokeAsync<FKPStatusAbfragenResult>("user/status", HttpMethod.Get, loginCookie);
            return result;
        }

        /// <summary>
        /// Urls the abfragen async.
        /// </summary>
        /// <returns>The abfragen async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPUrlAbfragenResult> UrlAbfragenAsync(FKPUrlAbfragenParameters parameters)
        {
            parameters.Validate();
            // The only request method that needs no session cookie. The config path ends with the
            // requested BLZ, and doUseNativeConnectionHandler is true, the same flag name
            // CreateRequestMessage uses to pick FKPUrlAbfragenBaseUrl over FKPBaseUrl.
            FKPUrlAbfragenResult result =
                await this.InvokeAsync<FKPUrlAbfragenResult>(string.Concat("config/", parameters.BLZ), HttpMethod.Get,
                    null, doUseNativeConnectionHandler: true);
            return result;
        }

        /// <summary>
        /// Schluessels the enliefern async.
        /// </summary>
        /// <returns>The enliefern async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPSchluesselEinliefernResult> SchluesselEinliefernAsync(
            FKPSchluesselEinliefernParameters parameters)
        {
            parameters.Validate();
            Cookie loginCookie = await GetLoginCookieAsync(parameters.LoginBLZ);
            byte[] encryptedPrivateUserEncryptionKey = null;
            byte[] encryptedPrivateUserAuthenticationKey = null;
            byte[] encryptedPrivateUserSignatureKey = null;
            byte[] derivedPrivateUserSignatureKey = null;
            byte[] encryptedNewUserCredentialEncrypted = null;
            string newUserCredentialJson = null;
            string newUserCredential = null;
            byte[] salt = null;
            DerivedKey derivedKey = null;

            // The signature credential that gets sent is what
            // KeyConverter.GetPublicDerFromPrivateKey returns for the private signature key data,
            // not the raw private key bytes.
            derivedPrivateUserSignatureKey = KeyConverter.GetPublicDerFromPrivateKey(parameters.PrivateUserSignatureKey.Data);

            // There are two ways to protect the keys. With a one-time password, an AES key is
            // derived from that password and the salt. Without one, a random GUID string is the
            // derivation input, and that derived key is then RSA-encrypted for the server.
            if (!String.IsNullOrEmpty(parameters.OneTimePwd))
            {
                // PrivateEncryptionKey, PrivateAuthenticationKey, PrivateSignatureKey encrypted with OneTimePwd & Salt;
                salt = System.Text.Encoding.UTF8.GetBytes("UMAPPE");
                // All three keys are AES-encrypted with the same derived key and ANSI X9.23
                // padding. newUserCredential stays empty on this path, because the server is meant
                // to derive the key from the one-time password itself.
                derivedKey = KeyDerivator.Derive(parameters.OneTimePwd, salt);
                encryptedPrivateUserSignatureKey = CryptoHandler.AESEncrypt(derivedKey.Key, derivedPrivateUserSignatureKey, PaddingType.ANSI_X9_23);
                encryptedPrivateUserEncryptionKey = CryptoHandler.AESEncrypt(derivedKey.Key, parameters.PrivateUserEncryptionKey.Data, PaddingType.ANSI_X9_23);
                encryptedPrivateUserAuthenticationKey = CryptoHandler.AESEncrypt(derivedKey.Key, parameters.PrivateUserAuthenticationKey.Data, PaddingType.ANSI_X9_23);
                salt = null;
                derivedKey = null;
            }
            else
            {
                // Private keys encrypted with a random derived key; the derived key itself encrypted with the PublicEncryptionKey;
                RsaKeyParameters rsaKeyParameters_Authentication = null;
                String keyDerivatorInput = string.Empty;

                // When there is neither a one-time password nor a public encryption key, no branch
                // runs and the three encrypted arrays stay null. The check further down then
                // throws FKPException 100010.
                if ((parameters.PublicEncryptionKey != null) && (parameters.PublicEncryptionKey.Length > 0))
                {
                    rsaKeyParameters_Authentication =
                        CryptoHandler.CreateKeyParametersFromPublicKeyInfo(parameters.PublicEncryptionKey);
                    // A new GUID per call, so each upload uses a fresh derived key. The derived
                    // key leaves the device only in RSA-encrypted form.
                    keyDerivatorInput = System.Guid.NewGuid().ToString();
                    byte[] salt_Authentication = System.Text.Encoding.UTF8.GetBytes("UMAPPE");

                    DerivedKey derivedKey_Authentication =
                        KeyDerivator.Derive(keyDerivatorInput, salt_Authentication);

                    encryptedPrivateUserSignatureKey = CryptoHandler.AESEncrypt(
                        derivedKey_Authentication.Key, derivedPrivateUserSignatureKey, PaddingType.ANSI_X9_23
                    );

                    encryptedPrivateUserEncryptionKey =
                        CryptoHandler.AESEncrypt(derivedKey_Authentication.Key, parameters.PrivateUserEncryptionKey.Data,
                            PaddingType.ANSI_X9_23);

                    encryptedPrivateUserAuthenticationKey =
                        CryptoHandler.AESEncrypt(derivedKey_Authentication.Key,
                            parameters.PrivateUserAuthenticationKey.Data, PaddingType.ANSI_X9_23);

                    // The AES key is RSA-encrypted with the public encryption key parsed above.
                    // Later it becomes the base64 newusercredential field, so the holder of the
                    // matching private key can decrypt the three uploaded keys.
                    encryptedNewUserCredentialEncrypted = CryptoHandler.RsaEncryptOrDecryptWithKeyParameters(true,
                        derivedKey_Authentication.Key, rsaKeyParameters_Authentication);
                    derivedKey_Authentication = null;
                    keyDerivatorInput = null;
                    salt_Authentication = null;
                    rsaKeyParameters_Authentication = null;
                }
            }

            // A guard for the case where neither branch produced ciphertext. Without it,
            // Convert.ToBase64String would get null further down.
            if ((encryptedPrivateUserEncryptionKey == null) || (encryptedPrivateUserAuthenticationKey == null) ||
                (encryptedPrivateUserSignatureKey == null))
            {
                throw new FKPException(100010);
            }

            // Builds the inner credential document from the encryption and authentication
            // ciphertexts. Below it is UTF-8 encoded and base64'd again, so it travels as one
            // opaque string in the credential field.
            newUserCredentialJson =
                new JObject()
                {
                    {"CipheredCredential", System.Convert.ToBase64String(encryptedPrivateUserEncryptionKey)},
                    {"CipheredAuthenticationCredential", System.Convert.ToBase64String(encryptedPrivateUserAuthenticationKey)},
                }.ToString();

            newUserCredential = String.Empty;
            // Stays an empty string on the one-time-password path. It is only filled when an
            // RSA-encrypted key exists.
            if ((encryptedNewUserCredentialEncrypted != null) && (encryptedNewUserCredentialEncrypted.Length > 0))
            {
                newUserCredential = System.Convert.ToBase64String(encryptedNewUserCredentialEncrypted);
            }

            // Normalised so that the otpid field of the JSON body carries an empty string instead
            // of a JSON null.
            if (string.IsNullOrEmpty(parameters.OtpId))
            {
                parameters.OtpId = string.Empty;
            }

            // The upload goes out as a PUT to user/schluessel with the session cookie.
            // mobiletanrequired is always "1", and version number, customer ids, push settings and
            // all credentials are nested inside the "client" object.
            FKPSchluesselEinliefernResult result = await this.InvokeAsync<FKPSchluesselEinliefernResult>("user/schluessel", HttpMethod.Put, loginCookie,
                new JObject()
                {
                    {
                        "client",
                        new JObject()
                        {
                            {"mobiletanrequired", "1"},
                            {"versionnumber", this._configManager.VersionNumber},
                            {"kundenid", parameters.KundenId},
                            {"teilnehmerid", parameters.TeilnehmerId},
                            {"otpid", parameters.OtpId},
                            {"bankcode", parameters.BLZ},
                            {"bic", parameters.BIC},
                            {"pushtoken", parameters.PushToken},
                            {"pushaktiv", parameters.PushAktiv},
                            {"os", parameters.OS},
                            {"newusercredential", newUserCredential},
                            {
                                "signaturecredential",
                                System.Convert.ToBase64String(encryptedPrivateUserSignatureKey)
                            },
                            {"status", parameters.Status},
                            {
                                "credential",
                                System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(newUserCredentialJson))
                            },
                            {"kartenseriennummer", parameters.KartenSerienNummer}
                        }
                    }
                }
            );
            encryptedPrivateUserEncryptionKey = null;
            encryptedPrivateUserAuthenticationKey = null;
            encryptedPrivateUserSignatureKey = null;
            derivedPrivateUserSignatureKey = null;
            encryptedNewUserCredentialEncrypted = null;
            newUserCredentialJson = null;
            newUserCredential = null;
            salt = null;
            derivedKey = null;

            return result;
        }

        /// <summary>
        /// Pushs the konfiguration enliefern async.
        /// </summary>
        /// <returns>The konfiguration enliefern async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPPushKonfigurationEinliefernResult> PushKonfigurationEinliefernAsync(
            FKPPushKonfigurationEinliefernParameters parameters)
        {
            parameters.Validate();
            // The body uses the same client envelope as the other PUT calls, but carries only
            // identity and push fields. It is used to update the push token, push flag and OS for
            // an existing setup.
            Cookie loginCookie = await GetLoginCookieAsync(parameters.LoginBLZ);

            FKPPushKonfigurationEinliefernResult result = await this.InvokeAsync<FKPPushKonfigurationEinliefernResult>("user/pushkonfiguration", HttpMethod.Put, loginCookie,
                new JObject()
                {
                    {
                        "client",
                        new JObject()
                        {
                            {"mobiletanrequired", "1"},
                            {"versionnumber", this._configManager.VersionNumber},
                            {"kundenid", parameters.KundenId},
                            {"teilnehmerid", parameters.TeilnehmerId},
                            {"bankcode", parameters.BLZ},
                            {"bic", parameters.BIC},
                            {"pushtoken", parameters.PushToken},
                            {"pushaktiv", parameters.PushAktiv},
                            {"os", parameters.OS},
                        }
                    }
                }
            );

            return result;
        }

        /// <summary>
        /// Schluesseles the einliefern bank async.
        /// </summary>
        /// <returns>The einliefern bank async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPSchluesselEinliefernBankResult> SchluesselEinliefernBankAsync(
            FKPSchluesselEinliefernBankParameters parameters)
        {
            parameters.Validate();
            Cookie loginCookie = await GetLoginCookieAsync(parameters.LoginBLZ);
            // Same double encoding as in SchluesselEinliefernAsync, but the two fields here hold
            // the bank's public encryption and authentication keys, base64'd unencrypted.
            string userCredentialJson =
                new JObject()
                {
                    {"CipheredCredential", System.Convert.ToBase64String(parameters.PublicBankEncryptionKey.Data)},
                    {"CipheredAuthenticationCredential", System.Convert.ToBase64String(parameters.PublicBankAuthenticationKey.Data)},
                }.ToString();

            FKPSchluesselEinliefernBankResult result =
                await this.InvokeAsync<FKPSchluesselEinliefernBankResult>("auth/bank", HttpMethod.Put, loginCookie,
                    new JObject()
                    {
                        {
                            "client",
                            new JObject()
                            {
                                {"mobiletanrequired", "1"},
                                {"versionnumber", this._configManager.VersionNumber},
                                {"kundenid", parameters.KundenId},
                                {"teilnehmerid", parameters.TeilnehmerId},
                                {"bankcode", parameters.BLZ},
                                {"bic", parameters.BIC},
                                {"pushtoken", parameters.PushToken},
                                {"pushaktiv", parameters.PushAktiv},
                                {"os", parameters.OS},
                                {
                                    "credential",
                                    System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(userCredentialJson))
                                },
                                {"status", parameters.Status}
                            }
                        }
                    }
                );
            return result;
        }

        /// <summary>
        /// Initialisierungs the abfragen async.
        /// </summary>
        /// <returns>The abfragen async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPInitialisierungAbfragenResult> InitialisierungAbfragenAsync(
            FKPInitialisierungAbfragenParameters parameters)
        {
            parameters.Validate();
            // Logs in with parameters.BLZ, not LoginBLZ like most other calls. For this request
            // both values have to point to a BLZ that was used in LoginAsync.
            Cookie loginCookie = await GetLoginCookieAsync(parameters.BLZ);

            // A GET request has no body, so every field goes into the query string. Note the key
            // here is spelled "versionnummer", while the JSON bodies use "versionnumber".
            FKPInitialisierungAbfragenResult result =
                await this.InvokeAsync<FKPInitialisierungAbfragenResult>(
                    string.Concat("auth/status?", "versionnummer=", this._configManager.VersionNumber, "&kundenid=",
                        parameters.KundenId, "&teilnehmerid=", parameters.TeilnehmerId, "&bankcode=", parameters.BLZ,
                        "&bic=", parameters.BIC, "&pushtoken=", parameters.PushToken, "&pushaktiv=",
                        parameters.PushAktiv, "&os=", parameters.OS), HttpMethod.Get, loginCookie);
            return result;
        }

        /// <summary>
        /// Schluesseles the sperren async.
        /// </summary>
        /// <returns>The sperren async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPSchluesselSperrenResult> SchluesselSperrenAsync(FKPSchluesselSperrenParameters parameters)
        {
            parameters.Validate();
            Cookie loginCookie = await GetLoginCookieAsync(parameters.LoginBLZ);

            // Sent as a POST rather than a PUT. So CreateRequestMessage does not add the
            // x-postdata-type header for this body.
            FKPSchluesselSperrenResult result = await this.InvokeAsync<FKPSchluesselSperrenResult>(
                "user/schluessel/sperre", HttpMethod.Post, loginCookie,
                new JObject()
                {
                    {
                        "client",
                        new JObject()
                        {
                            {"mobiletanrequired", "1"},
                            {"versionnumber", this._configManager.VersionNumber},
                            {"kundenid", parameters.KundenId},
                            {"teilnehmerid", parameters.TeilnehmerId},
                            {"bankcode", parameters.BLZ},
                            {"bic", parameters.BIC},
                            {"pushtoken", parameters.PushToken},
                            {"pushaktiv", parameters.PushAktiv},
                            {"os", parameters.OS},
                        }
                    }
                }
            );

            return result;
        }

        /// <summary>
        /// Auftrags the get art async.
        /// </summary>
        /// <returns>The get art async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPAuftragGetArtResult> AuftragGetArtAsync(FKPAuftragGetArtParameters parameters)
        {
            parameters.Validate();
            // Like InitialisierungAbfragenAsync, the session is looked up with parameters.BLZ, not
            // parameters.LoginBLZ.
            Cookie loginCookie = await GetLoginCookieAsync(parameters.BLZ);

            FKPAuftragGetArtResult result = await this.InvokeAsync<FKPAuftragGetArtResult>(string.Concat("auftrag/get/art?", "versionnummer=", this._configManager.VersionNumber, "&kundenid=", parameters.KundenId, "&teilnehmerid=", parameters.TeilnehmerId, "&bankcode=", parameters.BLZ, "&bic=", parameters.BIC, "&pushtoken=", parameters.PushToken, "&pushaktiv=", parameters.PushAktiv, "&os=", parameters.OS), HttpMethod.Get, loginCookie);
            return result;
        }

        /// <summary>
        /// Auftrags the get auftrag detail async.
        /// </summary>
        /// <returns>The get auftrag detail async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPAuftragGetAuftragDetailResult> AuftragGetAuftragDetailAsync(
            FKPAuftragGetAuftragDetailParameters parameters)
        {
            parameters.Validate();
            Cookie loginCookie = await GetLoginCookieAsync(parameters.LoginBLZ);
            // The benutzerkennung query parameter is filled from parameters.SegmentId, and
            // auftragid picks out the single order to fetch.
            FKPAuftragGetAuftragDetailResult result =
                await this.InvokeAsync<FKPAuftragGetAuftragDetailResult>(
                    string.Concat("auftrag/get/auftragdetail?", "versionnummer=", this._configManager.VersionNumber,
                        "&kundenid=", parameters.KundenId, "&teilnehmerid=", parameters.TeilnehmerId, "&bankcode=",
                        parameters.BLZ, "&bic=", parameters.BIC, "&pushtoken=", parameters.PushToken, "&pushaktiv=",
                        parameters.PushAktiv, "&os=", parameters.OS, "&auftragid=", parameters.AuftragId, "&benutzerkennung=",
                        parameters.SegmentId), HttpMethod.Get, loginCookie);
            return result;
        }

        /// <summary>
        /// Auftrags the get zu unterschreiben async.
        /// </summary>
        /// <returns>The get zu unterschreiben async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPAuftragGetZuUnterschreibenResult> AuftragGetZuUnterschreibenAsync(
            FKPAuftragGetZuUnterschreibenParameters parameters)
        {
            parameters.Validate();
            Cookie loginCookie = await GetLoginCookieAsync(parameters.LoginBLZ);
            // Fetches the orders that still need a signature from bankauftrag/pending. The filter
            // value from the parameters is added to the shared query string.
            FKPAuftragGetZuUnterschreibenResult result =
                await this.InvokeAsync<FKPAuftragGetZuUnterschreibenResult>(
                    string.Concat("bankauftrag/pending?", "versionnummer=", this._configManager.VersionNumber,
                        "&kundenid=", parameters.KundenId, "&teilnehmerid=", parameters.TeilnehmerId, "&bankcode=",
                        parameters.BLZ, "&bic=", parameters.BIC, "&pushtoken=", parameters.PushToken, "&pushaktiv=",
                        parameters.PushAktiv, "&os=", parameters.OS, "&filter=", parameters.Filter), HttpMethod.Get,
                    loginCookie);
            return result;
        }

        /// <summary>
        /// Auftrags the unterschrift einreichen async.
        /// </summary>
        /// <returns>The unterschrift einreichen async.</returns>
        /// <param name="parameters">Parameters.</param>
        public async Task<FKPAuftragUnterschriftEinreichenResult> AuftragUnterschriftEinreichenAsync(
            FKPAuftragUnterschriftEinreichenParameters parameters)
        {
            parameters.Validate();
            Cookie loginCookie = await GetLoginCookieAsync(parameters.LoginBLZ);
            // Submits the signature for one order. It goes to bankauftrag/pending/sign, together
            // with the order hash and signature status the server expects for that order.
            FKPAuftragUnterschriftEinreichenResult result = await this.InvokeAsync<FKPAuftragUnterschriftEinreichenResult>("bankauftrag/pending/sign", HttpMethod.Put, loginCookie, new JObject()
            {
                {
                    "client",
                    new JObject()
                    {
                        {"mobiletanrequired", "1"},
                        {"versionnumber", this._configManager.VersionNumber},
                        {"kundenid", parameters.KundenId},
                        {"teilnehmerid", parameters.TeilnehmerId},
                        {"bankcode", parameters.BLZ},
                        {"bic", parameters.BIC},
                        {"pushtoken", parameters.PushToken},
                        {"pushaktiv", parameters.PushAktiv},
                        {"os", parameters.OS},
                        {"auftragid", parameters.AuftragId},
                        {"signatur", parameters.Signatur},
                        {"auftraghash", parameters.AuftragHash},
                        {"signaturstatus", parameters.SignaturStatus}
                    }
                }
            });

            return result;
        }

        /// <summary>
        /// Returns a cookie for the BLZ that has not expired, logging in again when needed. For
        /// example, with an expired cookie and stored parameters it calls LoginAsync once and
        /// returns the new cookie. With no stored parameters, it throws FKPException 800100.
        /// </summary>
        private async Task<Cookie> GetLoginCookieAsync(string blz)
        {
          Cookie loginCookie;

          bool cookieExists = this._cookies.TryGetValue(blz, out loginCookie);
          
          // The OR short-circuits, so Expired is only read when a cookie was found.
          if(!cookieExists || loginCookie.Expired)
          {
            // The stored parameters are read before LoginAsync runs. LoginAsync removes them first
            // and puts them back only when the login succeeds.
            if (this._loginParameters.TryGetValue(blz, out FKPLoginParameters loginParameters))
            {
              await this.LoginAsync(loginParameters);
            }
            else
            {
              throw new FKPException(800100);
            }
          }

          // The login-method should have added a new cookie to the _cookies-Dictionary, therefore
          // we have to fetch it again
          if (!this._cookies.TryGetValue(blz, out loginCookie) || loginCookie.Expired)
          {
              throw new FKPException(800100);
          }

          return loginCookie;
        }

        private HttpClient CreateClient()
        {
            // Each call builds a new HttpClient that authenticates with the client certificate
            // (PFX data and passphrase) from the configuration. All of them share _phttpHandler,
            // so cookies set in one request are seen by the others.
            return new HttpClient(new NativeMessageHandler(false, new TLSConfig()
            {
                ClientCertificate = new ClientCertificate()
                {
                    RawData = _configManager.FKPClientCertPfx,
                    Passphrase = _configManager.FKPClientCertPfxPassword
                }
            }, this._phttpHandler));
        }

        private HttpRequestMessage CreateRequestMessage(
            string endPoint, HttpMethod method, object body = null, bool doUseNativeConnectionHandler = false)
        {
            // The base URL is chosen by the flag: FKPUrlAbfragenBaseUrl when it is true, otherwise
            // FKPBaseUrl. The endpoint, query string included, is appended to it unchanged.
            HttpRequestMessage result =
                new HttpRequestMessage(method,
                                       (doUseNativeConnectionHandler)
                                           ? _configManager.FKPUrlAbfragenBaseUrl + endPoint
                                           : _configManager.FKPBaseUrl + endPoint);

            // Every request gets a new GUID nonce. It is also stored in the app-wide Settings, so
            // Settings.FKPNonce always holds the nonce of the last request made.
            Helpers.Settings.FKPNonce = Guid.NewGuid().ToString();
            result.Headers.Add("x-upvs-nonce", Helpers.Settings.FKPNonce);

            // The x-upvs-date header holds the milliseconds since the Unix epoch in UTC. For
            // example, 1970-01-01 00:00:01 UTC gives "1000".
            long curTimeMillis = (long) (DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
            result.Headers.Add("x-upvs-date", curTimeMillis.ToString());

            bool addContent = body != null;
            if (addContent)
            {
                MemoryStream ms = new MemoryStream();
                // Writes UTF-8 without a BOM, with leaveOpen set to true. Disposing the writer
                // flushes the JSON into ms but leaves ms open for StreamContent to read.
                using (JsonTextWriter jw = new JsonTextWriter(new StreamWriter(ms, new UTF8Encoding(false), 1024, true)))
                {
                    jw.Formatting = Formatting.None;
                    Serializer.Serialize(jw, body);
                }

                // Goes back to the start of the stream; otherwise StreamContent would begin
                // reading at the end and send an empty body.
                ms.Seek(0, SeekOrigin.Begin);

                result.Content = new StreamContent(ms);
                result.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                // The length is set from the buffered stream, so the body is sent with a known
                // Content-Length.
                result.Content.Headers.ContentLength = ms.Length;

                bool isPutRequest = (method == HttpMethod.Put);
                if (isPutRequest)
                {
                    // Only PUT requests with a body get this extra header, so POST bodies such as
                    // login and the sperre request do not carry it.
                    result.Headers.Add("x-postdata-type", "application/json");
                }
            }

            return result;
        }
    }
}
