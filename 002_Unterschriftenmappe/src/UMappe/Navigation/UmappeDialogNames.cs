namespace UMappe.Navigation
{
    /// <summary>
    /// Names of the dialogs registered in DialogInitializer.
    /// </summary>
    public static class UmappeDialogNames
    {
        /// <summary>Asks for the signature password and signs (or marks) an order.</summary>
        public const string KEY_PAGE = "SignPasswordDialog";
    }

    /// <summary>
    /// Names of the parameters of the dialogs, as their view models read them.
    /// </summary>
    public static class UmappeDialogParameterNames
    {
        public const string SIGNATURE_HOLDER_ID = "UserID";
        public const string BANK_ORDER_ENTITY = "Order";
        public const string IS_SIGNING_ORDER = "IsSign";
        public const string CONTRACT_TO_ACCEPT = "ContractToAccept";
    }
}
