/*
 * Backs a secondary menu page. Commands send the user to the contact, settings or migration pages,
 * or log them out, and read-only properties work out whether the migration entry shows and build a
 * version label. The visibility comes from shared settings and the label from the configuration.
 * Navigation goes through helpers on the Prism navigation service. Logout clears the persistence
 * context before the login page is shown.
 */
namespace UMappe.ViewModels;

using System.Windows.Input;
using Configuration;
using Navigation;
using Persistence.ContextMgmt;
using Prism.Commands;
using Prism.Navigation;
using Services.Localization;
using Settings = Helpers.Settings;

public class MenuMorePageViewModel : BaseViewModel
{
    #region Attributes

    private readonly IPersistenceContextBase _persistenceContext;
    private readonly IConfigManager _configManager;
    private ICommand _tappedContactCommand;
    private ICommand _tappedSettingsCommand;
    private ICommand _tappedMigrationCommand;
    private ICommand _tappedLogoutCommand;

    #endregion


    #region Properties

    /// <summary>
    /// Each command is created on first read and cached in its field, so repeated reads from
    /// bindings get the same instance.
    /// </summary>
    public ICommand TappedContactCommand =>
        _tappedContactCommand ??= new DelegateCommand(NavigateToContactAndInformationPage);

    public ICommand TappedSettingsCommand => _tappedSettingsCommand ??= new DelegateCommand(NavigateToSettingsPage);

    public ICommand TappedMigrationCommand => _tappedMigrationCommand ??= new DelegateCommand(NavigateToMigration);

    public ICommand TappedLogoutCommand => _tappedLogoutCommand ??= new DelegateCommand(Logout);

    /// <summary>
    /// True only while the shared settings mark a migration as necessary and not yet finished.
    /// </summary>
    public bool IsMigrationAssistantEntryVisible
    {
        get
        {
            if (!Settings.MigrationNecessary) return false;

            return !Settings.MigrationFinished;
        }
    }

    /// <summary>
    /// For example, version 2.3 and build 41 produce "V2.3 b41".
    /// </summary>
    public string VersionInfo => $"V{_configManager.VersionNumber} b{_configManager.BuildNumber}";

    #endregion


    #region Constructor

    public MenuMorePageViewModel(
        INavigationService navigationService,
        IPersistenceContextBase persistenceContext,
        ILanguageUpdater languageUpdater,
        IConfigManager configManager)
        : base(navigationService, languageUpdater)
    {
        _persistenceContext = persistenceContext;
        _configManager = configManager;
    }

    #endregion


    #region Methods

    private void Logout()
    {
        // The logout steps are posted to the main thread, so they run after this call returns
        // rather than inside it.
        Xamarin.Forms.Device.BeginInvokeOnMainThread(Action);

        void Action()
        {
            // The context is logged out and the biometric flag is set to true before the login
            // page is opened.
            _persistenceContext.Logout();
            Settings.HasDisplayedBiometricAuthentication = true;
            NavigationService.NavigateToLoginPage();
        }
    }

    private void NavigateToContactAndInformationPage() => NavigationService.NavigateToContactAndInformationPage();

    private void NavigateToSettingsPage() => NavigationService.NavigateToSettingsPage();

    private void NavigateToMigration() => NavigationService.NavigateToAccountMigratorStartPage();

    #endregion
}
