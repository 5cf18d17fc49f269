namespace UMappe.Services.Security.Authentication
{
    /// <summary>
    /// Passwords kept in the secure storage.
    /// </summary>
    public interface ICredentialService
    {
        /// <summary>Secure storage names of the passwords (the app password is the one the biometric login reads).</summary>
        const string CREDENTIAL_HEADER_APP = "pwdkey";
        const string CREDENTIAL_HEADER_AUTHENTICATION = "authpwkey";
        const string CREDENTIAL_HEADER_SESSION_AUTHENTICATION = "sessionauthpwkey";
        const string CREDENTIAL_HEADER_SESSION_SIGNATURE = "signaturepwkey";

        string AppPassword { get; set; }
        string AuthenticationPassword { get; set; }
        string SessionAuthenticationPassword { get; set; }
        string SessionSignaturePassword { get; set; }
        void DeleteCredential(string credentialType);
        bool DoCredentialExist(string credentialType);
    }
}
