using UMappe.Resources.Strings;

namespace UMappe
{
    /// <summary>
    /// Keys of the texts (AppResources) of the signature password page, the error text of the EBICS transactions
    /// and the product name/version handed to the kernel configuration.
    /// </summary>
    public static class Strings
    {
        public const string To_ensure_the_security_of_your_electronical_signatures_we_advise_you = "To_ensure_the_security_of_your_electronical_signatures_we_advise_you";
        public const string read_more_here = "read_more_here";
        public const string Link_to_HelpPage = "Link_to_HelpPage";
        public const string Please_repeat_your_password_to_verify = "Please_repeat_your_password_to_verify";
        public const string Enter_a_new_password_to_sign_transactions = "Enter_a_new_password_to_sign_transactions";
        public const string Repeat_signature_password = "Repeat_signature_password";
        public const string Signaturepassword = "Signaturepassword";
        public const string Invalid_signature_password = "Invalid_signature_password";
        public const string Invalid_signature_password_message = "Invalid_signature_password_message";
        public const string Validation_failed_for_sign_passwords = "Validation_failed_for_sign_passwords";
        public const string Validation_failed_for_sign_passwords_description = "Validation_failed_for_sign_passwords_description";
        public const string Sign_password_too_weak = "Sign_password_too_weak";
        public const string Sign_password_too_weak_description = "Sign_password_too_weak_description";
        public const string SignkeyCreationFailed = "SignkeyCreationFailed";
        public const string Ok = "Ok";

        // Product name and version of the kernel configuration (same values as the DefaultKernelConfig() default)
        public const string Initialisation_DebugConfigurationFile = "nexxt.mobile";
        public const string Initialisation_DefaultKeyPassword = "5.0.0 r1.0.0.0";

        public static string Generic_ErrorCaughtPleaseReportThisError
            => AppResources.ResourceManager.GetString(nameof(Generic_ErrorCaughtPleaseReportThisError), AppResources.Culture);
    }
}
