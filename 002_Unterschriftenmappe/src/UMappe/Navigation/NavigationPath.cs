namespace UMappe.Navigation
{
    /// <summary>
    /// Navigation paths of the burger menu entries (<see cref="BurgerMenuItem.NavigationPath"/>), relative to the
    /// MenuPage: a MasterDetailPage takes the first segment as its new Detail.
    /// </summary>
    public static class NavigationPath
    {
        public const string Orders = "NavigationPage/OrdersPage";
        public const string Settings_Bankaccounts = "NavigationPage/BankAccountsPage";
        public const string ContactAndInformation = "NavigationPage/" + Pages.ContactAndInformation;
        public const string Settings = "NavigationPage/" + Pages.Settings;
        public const string AccountMigratorStart = "NavigationPage/" + Pages.AccountMigratorStartPage;
    }
}
