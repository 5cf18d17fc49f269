using UMappe.Resources.Strings;

namespace UMappe.Services.EBICS_Processor
{
    /// <summary>
    /// Keys of the texts (AppResources) shown after signing or cancelling orders.
    /// </summary>
    public static class StringLibrary
    {
        public const string OrderSuccessfullySigned = "SigningSuccessful";
        public const string OrdersSuccessfullySigned = "MultiSigningSuccessful";
        public const string OrderSuccessfullyCancelled = "CancelingSuccessful";
        public const string OrdersSuccessfullyCancelled = "MultiCancelingSuccessful";
        public const string ActionNotPossibleFailureRetry = "SigningCancelingError";
        public const string Close = "Close";

        public static string UnknownErrorCheckPasswordAndRetry
            => AppResources.ResourceManager.GetString(nameof(UnknownErrorCheckPasswordAndRetry), AppResources.Culture);
    }
}
