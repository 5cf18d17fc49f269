namespace UMappe.Services.Marshaller
{
    public static class DTAZVToBankOrderInfoMarshallerErrorMessages
    {
        public const string COULD_NOT_MARSHALL_ACCOUNT_INFOS = "Could not marshall the account infos of the DTAZV file.";
        public const string COULD_NOT_MARSHALL_THE_FILE = "Could not marshall the DTAZV file.";
    }
}
