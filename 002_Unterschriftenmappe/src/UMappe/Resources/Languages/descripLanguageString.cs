namespace UMappe.Resources.Languages
{
    /// <summary>
    /// Keys of the texts (AppResources) of the settings page, and the names it hands to the credential and dialog services.
    /// </summary>
    public static class descripLanguageString
    {
        public const string Attention = "Attention";
        public const string Cancel = "Cancel";
        public const string Okay = "Ok";
        public const string ResetConfirmation = "ResetAppDialogText";
        public const string Privacy = "Privacy";
        public const string PrivacyInformation = "PrivacyInformation";
        public const string FKPCredentialsNotAccepted = "FKPCredentialsNotAccepted";
        public const string PushWithFKPCredentials = "PushWithFKPCredentials";

        // Name of the stored FKP credentials (as checked by the FKP settings page)
        public const string FKPCredentialsName = "CompanyAccessAccountCredentials";
        // Dialog that asks for the app password, and its parameter asking to update the FKP credentials
        public const string AppPasswordDialogName = "AppPasswordDialog";
        public const string UpdateFKPCredentials = "UpdateFKPCredentials";
    }
}
