/*
 * Builds and maintains the burger menu: a list of localized entries, one of which is marked as
 * selected. The list is rebuilt whenever the view model reports a property change, unless an
 * existing entry's description already matches the looked-up text. Tapping an entry either
 * navigates to its path with tracking or, for the logout entry, logs out on the main thread. The
 * migration entry is inserted just before logout, and only while a migration is necessary and
 * unfinished.
 */
namespace UMappe.ViewModels;

using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Configuration;
using Navigation;
using Persistence.ContextMgmt;
using Prism.Commands;
using Prism.Navigation;
using Services.Localization;
using Xamarin.Forms.Internals;
using Settings = Helpers.Settings;

public class MenuPageViewModel : BaseViewModel
{
    #region Attributes

    private readonly IPersistenceContextBase _persistenceContext;
    /// <summary>
    /// The language updater also acts as a lookup table: indexing it with a key returns the
    /// localized text used for entry descriptions.
    /// </summary>
    private readonly ILanguageUpdater _languageTable;
    private readonly IConfigManager _configManager;

    private ICommand _logoutCommand;
    private ICommand _tappedCommand;
    private ObservableCollection<BurgerMenuItem> _burgerMenuItems;
    private BurgerMenuItem _selectedItem;

    #endregion


    #region Properties

    public ICommand LogoutCommand => _logoutCommand ??= new DelegateCommand(Logout);

    public ICommand NavigateCommand => _tappedCommand ??= new DelegateCommand(NavigateAsync);

    public ObservableCollection<BurgerMenuItem> BurgerMenuItems
    {
        get => _burgerMenuItems;
        set
        {
            _burgerMenuItems = value;
            RaisePropertyChanged(nameof(BurgerMenuItems));
        }
    }

    public BurgerMenuItem SelectedItem
    {
        get => _selectedItem;
        set
        {
            _selectedItem = value;
            RaisePropertyChanged(nameof(SelectedItem));
        }
    }

    private bool HasMigrationAssistantEnabled
    {
        get
        {
            if (!Settings.MigrationNecessary) return false;

            return !Settings.MigrationFinished;
        }
    }

    public string VersionInfo => $"V{_configManager.VersionNumber} b{_configManager.BuildNumber}";

    #endregion


    #region Constructor

    public MenuPageViewModel(
        INavigationService navigationService,
        IPersistenceContextBase persistenceContext,
        ILanguageUpdater languageUpdater,
        IConfigManager configManager)
        : base(navigationService, languageUpdater)
    {
        _persistenceContext = persistenceContext;
        _languageTable = languageUpdater;
        _configManager = configManager;
        // Building here gives the menu its entries and a first selection before any binding reads
        // them.
        SetBurgerMenuItems();
    }

    #endregion


    #region Events

    /// <summary>
    /// Every property change, including those raised by this class's own setters, runs the rebuild
    /// check in SetBurgerMenuItems.
    /// </summary>
    protected override void OnPropertyChanged(PropertyChangedEventArgs args)
    {
        base.OnPropertyChanged(args);
        SetBurgerMenuItems();
    }

    #endregion


    #region Methods

    private void SetBurgerMenuItems()
    {
        // Compares each description ordinally with the text looked up under the key
        // "SelectedItem". When the list is still null on the first call, the == true check yields
        // false, so the list gets built.
        var isCurrentLanguage = BurgerMenuItems?.Any(x => string.CompareOrdinal(x.Description, _languageTable[nameof(SelectedItem)]) == 0) == true;
        if (isCurrentLanguage) return;

        // A new collection is assigned instead of clearing the old one, which raises a single
        // change notification for the whole list. The order written here is the display order.
        BurgerMenuItems =
        [
            new BurgerMenuItem
            {
                // Orders comes first and starts out selected, so it becomes the default selection
                // below.
                Type = BurgerMenuItemType.Orders,
                Description = _languageTable[nameof(BurgerMenuItemType.Orders)],
                NavigationPath = Navigation.NavigationPath.Orders,
                Icon = "order.svg",
                SeparatorVisible = true,
                Selected = true
            },
            new BurgerMenuItem
            {
                Type = BurgerMenuItemType.Bankaccounts,
                Description = _languageTable[nameof(BurgerMenuItemType.Bankaccounts)],
                NavigationPath = Navigation.NavigationPath.Settings_Bankaccounts,
                Icon = "bank.svg",
                SeparatorVisible = true
            },
            new BurgerMenuItem
            {
                Type = BurgerMenuItemType.Contact,
                Description = _languageTable[nameof(BurgerMenuItemType.Contact)],
                NavigationPath = Navigation.NavigationPath.ContactAndInformation,
                Icon = "information.svg",
                SeparatorVisible = true
            },
            new BurgerMenuItem
            {
                Type = BurgerMenuItemType.Settings,
                Description = _languageTable[nameof(BurgerMenuItemType.Settings)],
                NavigationPath = Navigation.NavigationPath.Settings,
                Icon = "settings.svg",
                SeparatorVisible = true
            },
        ];

        // Adding migration here, before logout, keeps logout as the last entry whether or not
        // migration shows.
        if (HasMigrationAssistantEnabled)
            BurgerMenuItems.Add(
                new BurgerMenuItem
                {
                    Type = BurgerMenuItemType.Migration,
                    Description = _languageTable[nameof(BurgerMenuItemType.Migration)],
                    NavigationPath = Navigation.NavigationPath.AccountMigratorStart,
                    Icon = "account_migrator.svg",
                    SeparatorVisible = true,
                });

        // Logout has no navigation path; NavigateAsync recognises it by its Type instead.
        BurgerMenuItems.Add(
            new BurgerMenuItem
            {
                Type = BurgerMenuItemType.Logout,
                Description = _languageTable[nameof(BurgerMenuItemType.Logout)],
                Icon = "signout.svg",
            }
        );

        // On the first build, the first entry (Orders) becomes the selection and the method
        // returns without refreshing the version label. On later rebuilds, the previous
        // selection's Type is copied onto the new entries' Selected flags.
        if (SelectedItem == null)
        {
            SelectedItem = BurgerMenuItems.First();
            return;
        }
        else
        {
            BurgerMenuItems?.ForEach(x => x.Selected = x.Type == SelectedItem.Type);
        }

        // Posted to the main thread to tell bindings that VersionInfo may have changed after a
        // rebuild that kept an existing selection.
        Xamarin.Forms.Device.BeginInvokeOnMainThread(Action);

        void Action() => RaisePropertyChanged(nameof(VersionInfo));
    }

    private void NavigateAsync()
    {
        // This command acts on the entry that was just set as SelectedItem, so it relies on a
        // non-null selection.
        var isLogoutEntry = SelectedItem.Type == BurgerMenuItemType.Logout;
        if (!isLogoutEntry)
        {
            // The Selected flags are updated before navigating, so the highlighted entry matches
            // the page being opened.
            BurgerMenuItems?.ForEach(x => x.Selected = x.Type == SelectedItem.Type);
            NavigationService.NavigateAsyncWithTracking(SelectedItem.NavigationPath);
        }
        else
        {
            Logout();
        }
    }

    private void Logout()
    {
        Xamarin.Forms.Device.BeginInvokeOnMainThread(Action);

        void Action()
        {
            _persistenceContext.Logout();
            Settings.HasDisplayedBiometricAuthentication = true;
            NavigationService.NavigateToLoginPage();
        }
    }

    #endregion
}
