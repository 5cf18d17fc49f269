/*
 * Maps every navigable page to a navigation key in the Prism container, and binds a view model
 * type to most of them. PlatformInitializer creates this class and calls RegisterTypes with its
 * own registry. The call only records navigation entries and registers no services. Pages without
 * a view model type are registered by themselves.
 */
namespace UMappe.Bootstrapping
{
    using ViewModels;
    using ViewModels.Orders;
    using ViewModels.Security;
    using Views;
    using Views.AccountImporter;
    using Views.AccountMigrator;
    using Views.Security;
    using Xamarin.Forms;
    using Prism;
    using Prism.Ioc;
    using UMappe.ViewModels.AccountCreator;

    /// <summary>
    /// Navigation initializer.
    /// </summary>
    public class NavigationInitializer : IPlatformInitializer
    {
        /// <summary>
        /// Each RegisterForNavigation call stores a mapping and creates no page, so the order of
        /// these lines does not affect which view model a page gets.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Navigation
            containerRegistry.RegisterForNavigation<PrivacyStatementPage, PrivacyStatementPageViewModel>();

            // Content pages
            containerRegistry.RegisterForNavigation<NavigationPage>();
            // NavigationPage and TabbedPage get no view model because navigation paths use them as
            // containers around content pages, for example NavigationPage/LoginPage.
            containerRegistry.RegisterForNavigation<TabbedPage>();

            // With no explicit name, each key is the page's class name, so renaming a page class
            // changes the string every caller must navigate to.
            containerRegistry.RegisterForNavigation<PrivacyPage, PrivacyPageViewModel>();
            containerRegistry.RegisterForNavigation<LicensePage, LicensePageViewModel>();
            containerRegistry.RegisterForNavigation<BuyLicensePage, BuyLicensePageViewModel>();
            containerRegistry.RegisterForNavigation<BankAccountsPage, BankAccountsPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountImporterStartPage, AccountImporterStartPageViewModel>();
            containerRegistry.RegisterForNavigation<SMBVideoPage>(); // Video page does not need a view-model
            containerRegistry.RegisterForNavigation<SFirmVideoPage>(); // Video page does not need a view-model
            containerRegistry.RegisterForNavigation<AccountImporterImportPasswordPage, AccountImporterImportPasswordPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountImporterSignPasswordPage, AccountImporterSignPasswordPageViewModel>();
            containerRegistry.RegisterForNavigation<AuthPasswordPage, AuthPasswordPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountImporterQRCodeScanPage, AccountImporterQRCodeScanPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountMigratorStartPage, AccountMigratorStartPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountImporterFinishedPage, AccountImporterFinishedPageViewModel>();
            containerRegistry.RegisterForNavigation<ContactPage, ContactPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountCreatorAccessParametersPage, AccountCreatorAccessParametersPageViewModel>();
            containerRegistry.RegisterForNavigation<ContactAndInformationPage, ContactAndInformationPageViewModel>();
            containerRegistry.RegisterForNavigation<OrdersPage, OrdersPageViewModel>();
            containerRegistry.RegisterForNavigation<OrderDetailsPage, OrderDetailsPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountCreatorDetailsPage, AccountCreatorDetailsPageViewModel>();
            containerRegistry.RegisterForNavigation<FirmenkundenportalPage, FirmenkundenportalPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountCreatorInitPage, AccountCreatorInitPageViewModel>();
            containerRegistry.RegisterForNavigation<SettingsPage, SettingsPageViewModel>();
            containerRegistry.RegisterForNavigation<ChangePasswordPage, ChangePasswordPageViewModel>();
            containerRegistry.RegisterForNavigation<ImprintPage, ImprintPageViewModel>();
            // The navigation key is LicenseTermsPage, even though its view model type is
            // LicenseRegulationsPageViewModel; callers navigate by the page name.
            containerRegistry.RegisterForNavigation<LicenseTermsPage, LicenseRegulationsPageViewModel>();
            containerRegistry.RegisterForNavigation<AutomaticLogoutPage, AutomaticLogoutPageViewModel>();
            containerRegistry.RegisterForNavigation<AuthenticationPasswordPage, AuthenticationPasswordPageViewModel>();
            containerRegistry.RegisterForNavigation<MenuPage, MenuPageViewModel>();
            // MenuPage and MenuPageIOS share MenuPageViewModel, so a change to that view model
            // affects both menu layouts.
            containerRegistry.RegisterForNavigation<MenuPageIOS, MenuPageViewModel>();
            containerRegistry.RegisterForNavigation<MenuMorePage, MenuMorePageViewModel>();
            containerRegistry.RegisterForNavigation<LoginPage, LoginPageViewModel>();
            containerRegistry.RegisterForNavigation<VersionHistoryPage, VersionHistoryPageViewModel>();
            containerRegistry.RegisterForNavigation<ExportPage, ExportPageViewModel>();

            // Like the video pages, this page is registered without a view model type, so this
            // call binds none to it.
            containerRegistry.RegisterForNavigation<FKPImportBankKeysConfirmationNeededDetailsPage>();
        }
    }
}
