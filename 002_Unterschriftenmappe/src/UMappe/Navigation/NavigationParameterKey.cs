namespace UMappe.Navigation
{
    /// <summary>
    /// Keys of the navigation parameters passed between the pages of the account importer, creator and migrator.
    /// </summary>
    public static class NavigationParameterKey
    {
        public const string MigrationMode = nameof(MigrationMode);
        public const string Account = nameof(Account);
        public const string MemberId = nameof(MemberId);
        public const string CustomerId = nameof(CustomerId);
        public const string BlzBic = nameof(BlzBic);
        public const string HostId = nameof(HostId);
        public const string Url = nameof(Url);
        public const string BankName = nameof(BankName);
    }
}
