/*
 * Keeps four credentials in an injected secure store, each property reading or writing one fixed
 * key from the ICredentialService constants. Nothing is cached: every get and set goes straight to
 * the store, so a read returns whatever was last saved under that key. Removal works either on all
 * four keys at once or on one key chosen by the caller.
 */
namespace UMappe.Services.Security.Authentication
{
    using UMappe.Services.Security.SecureVaultStorage;

    public class CredentialService : ICredentialService
    {
        /// <summary>
        /// The store is the only state, and the class keeps no copy of any password.
        /// </summary>
        private readonly ISecureStorage _secureStorage;

        public CredentialService(ISecureStorage secureStorage)
        {
            _secureStorage = secureStorage;
        }

        public string AppPassword
        {
            get
            {
                return _secureStorage.GetValueForKey(ICredentialService.CREDENTIAL_HEADER_APP);
            }

            set
            {
                _secureStorage.SaveValueWithKey(ICredentialService.CREDENTIAL_HEADER_APP, value);
            }
        }

        public string AuthenticationPassword
        {
            get
            {
                return _secureStorage.GetValueForKey(ICredentialService.CREDENTIAL_HEADER_AUTHENTICATION);
            }

            set
            {
                _secureStorage.SaveValueWithKey(ICredentialService.CREDENTIAL_HEADER_AUTHENTICATION, value);
            }
        }

        public string SessionAuthenticationPassword
        {
            get
            {
                return _secureStorage.GetValueForKey(ICredentialService.CREDENTIAL_HEADER_SESSION_AUTHENTICATION);
            }

            set
            {
                _secureStorage.SaveValueWithKey(ICredentialService.CREDENTIAL_HEADER_SESSION_AUTHENTICATION, value);
            }
        }

        public string SessionSignaturePassword
        {
            get
            {
                return _secureStorage.GetValueForKey(ICredentialService.CREDENTIAL_HEADER_SESSION_SIGNATURE);
            }

            set
            {
                _secureStorage.SaveValueWithKey(ICredentialService.CREDENTIAL_HEADER_SESSION_SIGNATURE, value);
            }
        }

        /// <summary>
        /// Removes exactly the four keys the properties use, one call each, and leaves any other
        /// key in the store untouched.
        /// </summary>
        public void DeleteCredentials()
        {
            _secureStorage.DeleteValueWithKey(ICredentialService.CREDENTIAL_HEADER_APP);
            _secureStorage.DeleteValueWithKey(ICredentialService.CREDENTIAL_HEADER_AUTHENTICATION);
            _secureStorage.DeleteValueWithKey(ICredentialService.CREDENTIAL_HEADER_SESSION_AUTHENTICATION);
            _secureStorage.DeleteValueWithKey(ICredentialService.CREDENTIAL_HEADER_SESSION_SIGNATURE);
        }

        /// <summary>
        /// credentialType is passed on unchanged as the storage key, so only one of the
        /// CREDENTIAL_HEADER constants clears a value that a property above reads.
        /// </summary>
        public void DeleteCredential(string credentialType)
        {
            _secureStorage.DeleteValueWithKey(credentialType);
        }

        /// <summary>
        /// Answers from key presence via HasKey and never reads the stored value.
        /// </summary>
        public bool DoCredentialExist(string credentialType)
        {
            return _secureStorage.HasKey(credentialType);
        }
    }
}
