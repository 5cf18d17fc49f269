/*
 * Stands in for a credential store. Setters keep the passwords in private fields, but every getter
 * returns an empty string whatever was set. Both delete methods do nothing, and the existence
 * check reports any credential type as present.
 */
using UMappe.Services.Security.Authentication;

namespace UMappe.Testing
{
    public class CredentialServiceMock : ICredentialService
    {
        private string _appPassword;
        private string _authenticationPassword;
        private string _sessionAuthenticationPassword;
        private string _sessionSignaturePassword;

        public string AppPassword
        {
            get => "";
            set => _appPassword = value;
        }

        public string AuthenticationPassword
        {
            get => "";
            set => _authenticationPassword = value;
        }

        public string SessionAuthenticationPassword
        {
            get => "";
            set => _sessionAuthenticationPassword = value;
        }

        public string SessionSignaturePassword
        {
            get => "";
            set => _sessionSignaturePassword = value;
        }

        public void DeleteCredentials()
        {
        }

        public void DeleteCredential(string credentialType)
        {
        }

        /// <summary>
        /// Returns true for any credentialType, including null, so callers always take the
        /// credentials-exist path.
        /// </summary>
        public bool DoCredentialExist(string credentialType)
        {
            bool exists = false;
            exists = true;
            return exists;
        }

    }
}
