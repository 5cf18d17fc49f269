/*
 * A Prism view model for the page where the user enters or edits the connection details of a
 * banking account: member ID, customer ID, bank code, host ID, URL and bank name. On a new account
 * it normalises the IDs and checks that the bank supports the required EBICS version. It then
 * passes the details to the authentication password page. On an existing account it writes only
 * the fields that really differ into the account's alternate values and saves it. The same page
 * also drives three key actions for an existing account: fetching and confirming the bank's public
 * keys, changing the user's keys, and disabling the account. For FKP-origin accounts, the key
 * actions also forward the result to the FKP service. Each command runs its work through Task.Run,
 * so every property setter posts its change notification back to the main thread.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Prism.AppModel;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using UMappe.Entities;
using UMappe.Models;
using UMappe.Navigation;
using UMappe.Services.DialogService;
using UMappe.Services.EbicsTransaction;
using UMappe.Services.Localization;
using UMappe.Services.Provider;
using UMappe.Services.Security;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;
using Xamarin.Forms;
using UMappe.Services.FKP;
using UMappe.Services.FKP.Models;
using DialogParameters = Prism.Services.Dialogs.DialogParameters;

namespace UMappe.ViewModels.AccountCreator
{
    /// <summary>
    /// Navigation parameters fill the [AutoInitialize] properties through IAutoInitialize. The page
    /// mode comes from NavigatedFrom, and SelectedAccount decides which key-management controls are
    /// shown.
    /// </summary>
    public class AccountCreatorDetailsPageViewModel : BaseViewModel, IAutoInitialize
    {
        #region -- Private properties --
        /// <summary>
        /// Injected services, kept for the lifetime of the view model; localization is the same
        /// ILanguageUpdater instance that is passed to the base class.
        /// </summary>
        private readonly IAccountProvider accountProvider;
        private readonly IUMappeSecureStorage secureStorage;
        private readonly ILanguageUpdater localization;
        private readonly IBankNameProvider bankNameProvider;
        private readonly IEbicsTransactionManager ebicsTransactionManager;
        private readonly IDialogService dialogService;
        private readonly ICredentialService credentialsService;
        private readonly IAuthenticator authenticator;
        private readonly IFKPConnectionManager fkpConnectionManager;
        #endregion

        #region -- Protected/Internal Fields --
        /// <summary>
        /// Variable denoting if the customer Id was changed by user
        /// </summary>
        bool isCustomerChanged = false;
        /// <summary>
        /// Variable denoting if the url Id was changed by user
        /// </summary>
        bool isUrlChanged = false;
        /// <summary>
        /// Variable denoting if the memberId was changed by user
        /// </summary>
        bool isMemberChanged = false;
        /// <summary>
        /// Variable denoting if the hostId was changed by user
        /// </summary>
        bool isHostIdChanged = false;
        /// <summary>
        /// The Command to navigate to the next page
        /// </summary>
        public ICommand NextCommand => navigateToNextPageCommand;
        /// <summary>
        /// Created in the constructor as a DelegateCommand with CanNavigateToNextPage as its guard.
        /// The casts to DelegateCommand elsewhere in this class depend on that.
        /// </summary>
        private readonly ICommand navigateToNextPageCommand;
        /// <summary>
        /// The Command to Refresh the public bank keys
        /// </summary>
        public ICommand RefreshPublicBankKeysCommand => refreshPublicBankKeysCommand;
        private readonly ICommand refreshPublicBankKeysCommand;
        /// <summary>
        /// The Command to Change the key for the Account
        /// </summary>
        public ICommand ChangeKeysForAccountCommand => changeKeysForAccountCommand;
        private readonly ICommand changeKeysForAccountCommand;
        /// <summary>
        /// The Command to Disable the Account
        /// </summary>
        public ICommand DisableAccountCommand => disableAccountCommand;
        private readonly ICommand disableAccountCommand;
        /// <summary>
        /// The Command executed when the HostId is changed
        /// </summary>
        public ICommand HostIdChangedCommand => hostIdChangedCommand ?? (hostIdChangedCommand = new DelegateCommand(() =>
        {
            // Raised by the view when the host ID entry is edited. The flag only arms the
            // comparison in IsHostIdChanged; the Next button still stays disabled unless the text
            // really differs from the stored value.
            isHostIdChanged = true;
            ((DelegateCommand)NextCommand).RaiseCanExecuteChanged();
        }));
        /// <summary>
        /// Backing field for the lazily created command, built on the first read of
        /// HostIdChangedCommand.
        /// </summary>
        private ICommand hostIdChangedCommand;

        /// <summary>
        /// The Command executed when the URL is changed
        /// </summary>
        public ICommand UrlChangedCommand => urlChangedCommand ?? (urlChangedCommand = new DelegateCommand(() =>
        {
            // Same pattern as the host ID: arms IsUrlChanged and asks the Next command to re-query
            // CanNavigateToNextPage.
            isUrlChanged = true;
            ((DelegateCommand)NextCommand).RaiseCanExecuteChanged();
        }));
        private ICommand urlChangedCommand;
        /// <summary>
        /// The Command executed when the customer ID is changed
        /// </summary>
        public ICommand CustomerChangedCommand => customerChangedCommand ?? (customerChangedCommand = new DelegateCommand(() =>
        {
            // Arms IsCustomerChanged. In edit mode, CanNavigateToNextPage only looks at the IDs
            // after one of these flags has been set.
            isCustomerChanged = true;
            ((DelegateCommand)NextCommand).RaiseCanExecuteChanged();
        }));
        private ICommand customerChangedCommand;
        /// <summary>
        /// The Command executed when the member ID is changed
        /// </summary>
        public ICommand MemberChangedCommand => memberChangedCommand ?? (memberChangedCommand = new DelegateCommand(() =>
        {
            // Arms IsMemberChanged. The flag is never cleared in this class, so once set, it stays
            // set for the life of the view model.
            isMemberChanged = true;
            ((DelegateCommand)NextCommand).RaiseCanExecuteChanged();
        }));
        private ICommand memberChangedCommand;
        #endregion

        #region -- Public properties --
        /// <summary>
        /// Property containing the previous window
        /// </summary>
        [AutoInitialize(nameof(NavigatedFrom))]
        public string NavigatedFrom
        {
            // Holds the name of the page the navigation came from, as passed in the navigation
            // parameters.
            get => navFrom;
            set
            {
                navFrom = value;
                // An ordinal comparison against the account list page name switches the page into
                // edit mode. Any other origin, null included, leaves IsEditAccount false.
                IsEditAccount = string.CompareOrdinal(navFrom, "AccountListPage") == 0;
                // Coming from the settings page sets fetching infos to true. Through the
                // IsAccountEnabledFetchingInfos setter, this can start a save at once if the value
                // differs from the selected account's.
                IsAccountEnabledFetchingInfos = string.CompareOrdinal(navFrom, "SettingsForAccountPage") == 0;
            }
        }
        private string navFrom;

        /// <summary>
        /// Property denoting if the account fetches infos
        /// </summary>
        public bool IsAccountEnabledFetchingInfos
        {
            get => isAccountEnabledFetchingInfos;
            set
            {
                // Returns early on an unchanged value, so neither the save below nor a
                // notification runs for a repeated assignment.
                if (value == isAccountEnabledFetchingInfos)
                    return;

                isAccountEnabledFetchingInfos = value;

                // When the new value differs from SelectedAccount.EnabledFetchingInfos, the
                // account is saved right away in the background. If no account is selected, the
                // lifted comparison of bool against null counts as a difference.
                if (IsEnabledFetchingInfosChanged())
                    Task.Run(async () => await NavigateToNextPageAsync());

                // The notification is posted to the main thread because this setter can run on a
                // Task.Run worker.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(IsAccountEnabledFetchingInfos)));
            }
        }
        private bool isAccountEnabledFetchingInfos;

        /// <summary>
        /// Property denoting if the user is editing an account
        /// </summary>
        public bool IsEditAccount
        {
            get => isEditAccount;
            set
            {
                // The flag is stored whatever the value. CanNavigateToNextPage and
                // NavigateToNextPageAsync branch on it, choosing between new-account and edit
                // behaviour.
                isEditAccount = value;
                // The toolbar text is set to the modify label on every assignment, whether the new
                // value is true or false. The save label is only the constructor's initial value.
                ToolbarItemText = localization[ConstantsProvider.ButtonModify];
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(IsEditAccount)));
            }
        }
        private bool isEditAccount;

        /// <summary>
        /// Property containing the ToolbarItemText (ok or modify)
        /// </summary>
        public string ToolbarItemText
        {
            get => toolbarItemText;
            set
            {
                toolbarItemText = value;
                // Notifies on the main thread so bindings update correctly when the setter is
                // called from a background task.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(ToolbarItemText)));
            }
        }
        private string toolbarItemText;

        /// <summary>
        /// Property containing the MemberId.
        /// </summary>
        [AutoInitialize(nameof(MemberId))]
        public string MemberId
        {
            get => memberId;
            set
            {
                // Every member ID change re-evaluates the Next command's guard, because a new
                // account needs a non-empty member ID to proceed.
                memberId = value;
                // Both the notification and RaiseCanExecuteChanged are posted to the main thread,
                // since NavigateToNextPageAsync rewrites this value from a worker thread.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(MemberId));
                    ((DelegateCommand)NextCommand).RaiseCanExecuteChanged();
                });
            }
        }
        private string memberId;

        /// <summary>
        /// Property containing the CustomerId
        /// </summary>
        public string CustomerId
        {
            get => customerId;
            set
            {
                // Like MemberId, a customer ID change re-queries CanNavigateToNextPage. For a new
                // account, both IDs must be non-empty.
                customerId = value;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    RaisePropertyChanged(nameof(CustomerId));
                    ((DelegateCommand)NextCommand).RaiseCanExecuteChanged();
                });
            }
        }
        private string customerId;

        /// <summary>
        /// Property containing the BlzBic
        /// </summary>
        [AutoInitialize(nameof(BlzBic))]
        public string BlzBic
        {
            get => blzBic;
            set
            {
                // Bank code or BIC as received; UpdateView fills it with the account's first bank
                // code.
                blzBic = value;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(BlzBic)));
            }
        }
        private string blzBic;

        /// <summary>
        /// Property containing the HostId
        /// </summary>
        [AutoInitialize(nameof(HostId))]
        public string HostId
        {
            get => hostId;
            set
            {
                // In NavigateToNextPageAsync, the host ID is passed with the bank code and URL to
                // the EBICS version query.
                hostId = value;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(HostId)));
            }
        }
        private string hostId;

        /// <summary>
        /// Property containing the URL
        /// </summary>
        [AutoInitialize(nameof(Url))]
        public string Url
        {
            get => url;
            set
            {
                // Compared by IsUrlChanged against the account's alternate URL, or else its
                // context URL.
                url = value;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(Url)));
            }
        }
        private string url;

        /// <summary>
        /// Property containing the BankName
        /// </summary>
        [AutoInitialize(nameof(BankName))]
        public string BankName
        {
            get => bankName;
            set
            {
                // Only displayed and forwarded to the next page; no check in this class reads it.
                bankName = value;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(BankName)));
            }
        }
        private string bankName;

        #region -- UI Auto-populate defaults --

        /// <summary>
        /// Property containing the selected account from the AccountListPageViewModel
        /// </summary>
        [AutoInitialize("Account")]
        public AccountEntity SelectedAccount
        {
            // Filled from the navigation parameter named "Account".
            get => selectedAccount;
            set
            {
                // UpdateView runs before the visibility flags are worked out. It copies the
                // account's values into the page properties and syncs
                // IsAccountEnabledFetchingInfos, so the setter for that flag sees no difference
                // and does not trigger a save.
                selectedAccount = value;
                if (value != null)
                    UpdateView(value);

                // Key management is offered only in edit mode for an account that exists and is
                // not disabled. The result depends on IsEditAccount already being set when this
                // setter runs.
                if (SelectedAccount != null && !SelectedAccount.Disabled && IsEditAccount)
                {
                    // Enabled account in edit mode: the key buttons are shown and active, the
                    // disabled note is hidden, and the bank-key confirmation note follows the
                    // account's NeedsNewBankKeysConfirmation flag.
                    KeyManagementVisible = true;
                    KeyManagementEnabled = true;
                    AccountDisabledNoteVisible = false;
                    AccountNeedsBankKeysConfirmationVisible = false;
                    AccountNeedsBankKeysConfirmationVisible = SelectedAccount != null && SelectedAccount.NeedsNewBankKeysConfirmation;
                }
                else
                {
                    // Every other case, including a null account or a new-account page, hides and
                    // disables the key management. The disabled note then shows only for a
                    // disabled account.
                    KeyManagementVisible = false;
                    KeyManagementEnabled = false;
                    AccountDisabledNoteVisible = SelectedAccount != null && SelectedAccount.Disabled;
                    AccountNeedsBankKeysConfirmationVisible = SelectedAccount != null && SelectedAccount.NeedsNewBankKeysConfirmation;
                }

                // The SelectedAccount change notification is posted to the main thread after all
                // dependent flags have been updated.
                Device.BeginInvokeOnMainThread(DidSelectedAccountChange);
            }
        }
        private AccountEntity selectedAccount;

        /// <summary>
        /// Property containing if the key management should be visible
        /// </summary>
        public bool KeyManagementVisible
        {
            get => keyManagementVisible;
            set
            {
                // Set false once DisableAccountAsync succeeds, so the key buttons disappear for
                // the now disabled account.
                keyManagementVisible = value;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(KeyManagementVisible)));
            }
        }
        private bool keyManagementVisible;

        /// <summary>
        /// Property containing the AccountDisabledNote
        /// </summary>
        public bool AccountDisabledNoteVisible
        {
            get => accountDisabledNoteVisible;
            set
            {
                // DisableAccountAsync also sets this true after a successful disable, without
                // reloading the account.
                accountDisabledNoteVisible = value;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(AccountDisabledNoteVisible)));
            }
        }
        private bool accountDisabledNoteVisible;

        /// <summary>
        /// Shows the note that new bank keys still await confirmation. FetchPublicBankKeysAsync
        /// sets it false when the user accepts the keys and true when the user declines them.
        /// </summary>
        public bool AccountNeedsBankKeysConfirmationVisible
        {
            get => accountNeedsBankKeysConfirmationVisible;
            set
            {
                accountNeedsBankKeysConfirmationVisible = value;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(AccountNeedsBankKeysConfirmationVisible)));
            }
        }
        private bool accountNeedsBankKeysConfirmationVisible;

        /// <summary>
        /// Property denoting if the key management is enabled
        /// </summary>
        public bool KeyManagementEnabled
        {
            get => keyManagementEnabled;
            set
            {
                // ChangeKeysForAccountAsync and DisableAccountAsync clear this for the whole of
                // their run and set it back at the end. While a key action is in progress, the
                // buttons cannot start a second one.
                keyManagementEnabled = value;
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(KeyManagementEnabled)));
            }
        }
        private bool keyManagementEnabled;
        #endregion
        #endregion

        #region -- Constructors --
        /// <summary>
        /// Constructor of the AccountCreatorDetailsPageModel
        /// </summary>
        public AccountCreatorDetailsPageViewModel(INavigationService navigationService,
                                                  IAccountProvider accountProvider,
                                                  IUMappeSecureStorage secureStorage,
                                                  ILanguageUpdater languageUpdater,
                                                  IBankNameProvider bankNameProvider,
                                                  IEbicsTransactionManager ebicsTransactionManager,
                                                  IDialogService dialogService,
                                                  ICredentialService credentialsService,
                                                  IAuthenticator authenticator,
                                                  IFKPConnectionManager fkpConnectionManager
                                                 ) : base(navigationService,
                                                          languageUpdater)
        {
            // The services are stored before the commands are built, because the command bodies
            // use them.
            this.accountProvider = accountProvider;
            this.secureStorage = secureStorage;
            this.localization = languageUpdater;
            this.bankNameProvider = bankNameProvider;
            this.ebicsTransactionManager = ebicsTransactionManager;
            this.dialogService = dialogService;
            this.credentialsService = credentialsService;
            this.authenticator = authenticator;
            this.fkpConnectionManager = fkpConnectionManager;

            // Each command starts its async method with Task.Run and does not await it. The work
            // runs off the UI thread, and exceptions stay in the returned task.
            navigateToNextPageCommand = new DelegateCommand(() => System.Threading.Tasks.Task.Run(NavigateToNextPageAsync), CanNavigateToNextPage);
            // The command has no CanExecute guard, so it can be invoked whether or not key
            // management is shown.
            refreshPublicBankKeysCommand = new DelegateCommand(() => System.Threading.Tasks.Task.Run(FetchPublicBankKeysAsync));
            changeKeysForAccountCommand = new DelegateCommand(() => System.Threading.Tasks.Task.Run(ChangeKeysForAccountAsync));
            disableAccountCommand = new DelegateCommand(() => System.Threading.Tasks.Task.Run(DisableAccountAsync));

            // The backing field is written directly, so no change notification is raised during
            // construction.
            toolbarItemText = localization[ConstantsProvider.ButtonSave];
        }
        #endregion

        #region -- Private helpers --
        /// <summary>
        /// Returns the session authentication password if one is set, and otherwise the stored
        /// authentication password; the result can be null or empty.
        /// </summary>
        private string getLastUsedPassword()
        {
            // Example: with no session password and a stored password, the stored one is returned;
            // once a session password exists, it is always preferred.
            return string.IsNullOrEmpty(credentialsService.SessionAuthenticationPassword) ?
                   credentialsService.AuthenticationPassword : credentialsService.SessionAuthenticationPassword;
        }

        /// <summary>
        /// Tries an FKP login with the stored user ID, password and bank code. It returns true only
        /// when the login result is non-null and reports success.
        /// </summary>
        private async Task<bool> TestFKPLoginAsync()
        {
            string userId = secureStorage.LoadFKPUserID();
            string password = secureStorage.LoadFKPPassword();
            string bankCodes = secureStorage.LoadFKPBankcode();

            // If any of the three stored values is null or empty, no login is attempted and the
            // result is false.
            if (!string.IsNullOrEmpty(userId) &&
                !string.IsNullOrEmpty(password) &&
                !string.IsNullOrEmpty(bankCodes))
            {
                FKPLoginParameters fkpLoginParameter = new FKPLoginParameters()
                {
                    BLZ = bankCodes,
                    UserId = userId,
                    Password = password
                };

                FKPLoginResult result = await fkpConnectionManager.LoginAsync(fkpLoginParameter);
                return result != null && result.Success;
            }

            return false;
        }

        /// <summary>
        /// Guard for the Next or Save command, re-queried whenever an ID setter or a change command
        /// calls RaiseCanExecuteChanged.
        /// </summary>
        private bool CanNavigateToNextPage()
        {
            // For a new account, both IDs only need to be non-empty; whitespace and letter case
            // are cleaned up later in NavigateToNextPageAsync.
            if (!IsEditAccount)
                return !string.IsNullOrEmpty(MemberId) &&
                       !string.IsNullOrEmpty(CustomerId);

            // In edit mode, at least one edited field must really differ from the stored value.
            // Typing and then restoring the original text keeps the command disabled.
            return IsHostIdChanged() ||
                   IsUrlChanged() ||
                   IsCustomerChanged() ||
                   IsMemberChanged();
        }

        /// <summary>
        /// Check if the fetching of infos differs from the selected account
        /// </summary>
        private bool IsEnabledFetchingInfosChanged()
        {
            // The comparison is bool against bool?, so a missing SelectedAccount always counts as
            // changed.
            return IsAccountEnabledFetchingInfos != SelectedAccount?.EnabledFetchingInfos;
        }

        /// <summary>
        /// Check if the host id was changed
        /// </summary>
        private bool IsHostIdChanged()
        {
            // Without a prior edit event, this returns false without reading SelectedAccount. Once
            // the flag is set, SelectedAccount and its Context are dereferenced and must not be
            // null.
            if (!isHostIdChanged)
                return false;

            string alternateHostId;

            // The stored value is the alternate host ID when one is set, and otherwise the context
            // host ID, the same precedence UpdateView uses to fill the field.
            if (!string.IsNullOrEmpty(SelectedAccount.AlternateHostID))
            {
                alternateHostId = SelectedAccount.AlternateHostID;
            }
            else if (!string.IsNullOrEmpty(SelectedAccount.Context.HostId))
            {
                alternateHostId = SelectedAccount.Context.HostId;
            }
            else
            {
                // If neither stored value exists, nothing is counted as changed, even when the
                // user typed a host ID.
                return false;
            }

            // Example: alternate empty, context "H1", entry "H2": the ordinal comparison differs,
            // so this returns true. Entry "h1" would also return true, because the comparison is
            // case-sensitive.
            return string.CompareOrdinal(HostId, alternateHostId) != 0;
        }

        /// <summary>
        /// Check if the url was changed
        /// </summary>
        private bool IsUrlChanged()
        {
            // Same rule as IsHostIdChanged: the edit flag must be set first, and SelectedAccount
            // must be present once it is.
            if (!isUrlChanged)
                return false;

            string alternateUrl;

            // The alternate URL takes precedence over the context URL, as in UpdateView.
            if (!string.IsNullOrEmpty(SelectedAccount.AlternateUrl))
            {
                alternateUrl = SelectedAccount.AlternateUrl;
            }
            else if (!string.IsNullOrEmpty(SelectedAccount.Context.Url))
            {
                alternateUrl = SelectedAccount.Context.Url;
            }
            else
            {
                // No stored URL at all means no change is reported.
                return false;
            }

            // An ordinal comparison, so any difference in characters or case counts as a change.
            return string.CompareOrdinal(Url, alternateUrl) != 0;
        }

        /// <summary>
        /// Check if the customer was changed
        /// </summary>
        private bool IsCustomerChanged()
        {
            // Armed only by CustomerChangedCommand.
            if (!isCustomerChanged)
                return false;

            string alternateCustomerId;

            // The customer ID is stored as the context's PartnerId, with AlternateCustomerID
            // overriding it when set.
            if (!string.IsNullOrEmpty(SelectedAccount.AlternateCustomerID))
            {
                alternateCustomerId = SelectedAccount.AlternateCustomerID;
            }
            else if (!string.IsNullOrEmpty(SelectedAccount.Context.PartnerId))
            {
                alternateCustomerId = SelectedAccount.Context.PartnerId;
            }
            else
            {
                return false;
            }

            // Note that a new-account flow normalises IDs to upper case, but this edit comparison
            // does not. A case-only edit therefore counts as a change.
            return string.CompareOrdinal(CustomerId, alternateCustomerId) != 0;
        }

        /// <summary>
        /// Check if the member was changed
        /// </summary>
        private bool IsMemberChanged()
        {
            // Armed only by MemberChangedCommand.
            if (!isMemberChanged)
                return false;

            string alternateMemberId;

            // The member ID is stored as the context's UserId, with AlternateMemberID overriding
            // it when set.
            if (!string.IsNullOrEmpty(SelectedAccount.AlternateMemberID))
            {
                alternateMemberId = SelectedAccount.AlternateMemberID;
            }
            else if (!string.IsNullOrEmpty(SelectedAccount.Context.UserId))
            {
                alternateMemberId = SelectedAccount.Context.UserId;
            }
            else
            {
                return false;
            }

            // Returns true only when the entered member ID differs ordinally from the effective
            // stored one.
            return string.CompareOrdinal(MemberId, alternateMemberId) != 0;
        }

        /// <summary>
        /// Method to update the UI with the selectedAccount
        /// </summary>
        private void UpdateView(AccountEntity selAcc)
        {
            // Each connection field shows the alternate value when it is non-empty, and otherwise
            // the value from the account's context. This is the same precedence the Is…Changed
            // checks compare against.
            Url = !string.IsNullOrEmpty(selAcc.AlternateUrl) ? selAcc.AlternateUrl : selAcc.Context.Url;
            HostId = !string.IsNullOrEmpty(selAcc.AlternateHostID) ? selAcc.AlternateHostID : selAcc.Context.HostId;
            MemberId = !string.IsNullOrEmpty(selAcc.AlternateMemberID) ? selAcc.AlternateMemberID : selAcc.Context.UserId;
            CustomerId = !string.IsNullOrEmpty(selAcc.AlternateCustomerID) ?
                selAcc.AlternateCustomerID : selAcc.Context.PartnerId;
            // Only the first bank code is shown; an empty list gives null.
            BlzBic = selAcc.BankCodes.FirstOrDefault();
            BankName = bankNameProvider.GetBankNameForAccount(selAcc);
            // Because SelectedAccount already holds this account, the fetching-infos setter finds
            // no difference and does not start a save.
            IsAccountEnabledFetchingInfos = selAcc.EnabledFetchingInfos;
        }

        /// <summary>
        /// Serves both modes. For a new account it validates the EBICS version and navigates on;
        /// for an existing account it saves the edited fields in place.
        /// </summary>
        private async Task NavigateToNextPageAsync()
        {
            if (!IsEditAccount)
            {
                // Spaces are removed and the IDs upper-cased before they are passed on; for
                // example " ab 12 " becomes "AB12". The values must be non-null here, which
                // CanNavigateToNextPage ensures for the command path.
                MemberId = MemberId.Replace(" ", "");
                MemberId = MemberId.ToUpper();
                CustomerId = CustomerId.Replace(" ", "");
                CustomerId = CustomerId.ToUpper();

                (string, object)[] parameters =
                {
                    (nameof(MemberId), MemberId),
                    (nameof(CustomerId), CustomerId),
                    (nameof(BlzBic), BlzBic),
                    (nameof(HostId), HostId),
                    (nameof(Url), Url),
                    (nameof(BankName), BankName),
                    (nameof(NavigatedFrom), ViewName.AccountCreatorDetailsPage)
                };

                // The bank is asked for its supported EBICS versions, using the bank code, URL and
                // host ID as entered. Navigation continues only if the required version is in that
                // list.
                List<string> supportedVersions = await ebicsTransactionManager.GetSupportedEBICSVersions(BlzBic, Url, HostId);
                if (supportedVersions.Contains(ConstantsProvider.SupportedEbicsVersion))
                {
                    // Navigation has to run on the main thread because this method runs on a
                    // Task.Run worker.
                    await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() =>
                    {
                        NavigationService.NavigateToAuthPasswordPage(parameters);
                    });
                }
                else
                {
                    // On an unsupported version, the page stays open and only an alert is shown.
                    await dialogService.DisplayAlertAsync(null,
                                                          localization[ConstantsProvider.MessageEbicsVersionNotSupported],
                                                          localization[ConstantsProvider.ButtonOk]);
                }
                return;
            }

            // Edit path: only the fields whose Is…Changed check holds are written, into the
            // alternate properties. The account's original context values are left as they are.
            AccountEntity acc = SelectedAccount;
            if (IsHostIdChanged())
                acc.AlternateHostID = HostId;
            if (IsUrlChanged())
                acc.AlternateUrl = Url;
            if (IsCustomerChanged())
                acc.AlternateCustomerID = CustomerId;
            if (IsMemberChanged())
                acc.AlternateMemberID = MemberId;
            if (IsEnabledFetchingInfosChanged())
                acc.EnabledFetchingInfos = IsAccountEnabledFetchingInfos;

            // Saving an edited account needs the derived keys for the private authentication and
            // signature keys, loaded from secure storage.
            DerivedKey authKey = secureStorage.LoadAesKey(KeyType.PrivateUserAuthenticationKey);
            DerivedKey signKey = secureStorage.LoadAesKey(KeyType.PrivateUserSignatureKey);
            // Save runs after every changed field has been copied, so a single save call persists
            // all edits together.
            accountProvider.Save(acc, authKey, signKey);

            // After a fetching-infos change, navigation goes back to the root page on the main
            // thread. The result of GoBackToRootAsync is discarded.
            if (IsEnabledFetchingInfosChanged())
                _ = await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() => NavigationService.GoBackToRootAsync());
        }
        #endregion

        #region -- Public overrides --
        /// <summary>
        /// Fetches the bank's public keys for the selected account. If they changed, it shows their
        /// versions and SHA-256 fingerprints so the user can accept or reject them.
        /// </summary>
        private async Task FetchPublicBankKeysAsync()
        {
            // If there is no password yet, the authentication password dialog is shown and the
            // password is read again. The dialog's own result is ignored; only the re-read value
            // matters.
            string password = getLastUsedPassword();
            if (string.IsNullOrEmpty(password))
            {
                _ = await dialogService.ShowDialog(ViewName.AuthenticationPasswordPage, new DialogParameters {
                    { "RequestPasswordChange", false}
                });
            }
            password = getLastUsedPassword();

            if (!string.IsNullOrEmpty(password))
            {
                // A password that fails authentication ends the method with no alert.
                if (!authenticator.Authenticate(password, KeyType.AuthenticationPasswordKey, out _))
                    return;

                // A false result from the fetch leads to the EBICS error alert in the final else.
                if (await ebicsTransactionManager.FetchPublicBankKeys(SelectedAccount, password))
                {
                    // The account is reloaded from storage without user keys, to see the keys and
                    // flags that the fetch stored. The lookup is by Id, and a match is expected.
                    AccountEntity storedAccount = accountProvider.GetAllAccountsWithNoUserKeys()
                                                                 .Find(account => account.Id == SelectedAccount.Id);
                    // Unchanged bank keys lead to the simple completion alert in the else branch.
                    if (storedAccount.BankKeysHaveChanged)
                    {
                        Key authenticationKey = storedAccount.GetKey(KeyType.PublicBankAuthenticationKey);
                        Key encryptionKey = storedAccount.GetKey(KeyType.PublicBankEncryptionKey);

                        // If either public bank key is missing, nothing is shown and the account
                        // is left as stored.
                        if (authenticationKey != null && encryptionKey != null)
                        {
                            RsaKeyParameters authenticationParameters = KeyConverter.GetPublicKeyParametersFromPublicKey(authenticationKey.Data);
                            // Each fingerprint is the SHA-256 hash of the RSA public key
                            // parameters, rendered as hex. BitConverter gives "AB-CD-…", and
                            // removing the dashes gives 64 uppercase hex characters for the 32
                            // hash bytes.
                            byte[] authenticationHash = KeyConverter.GenerateSHA256Hash(authenticationParameters);
                            string authenticationFingerprint = BitConverter.ToString(authenticationHash).Replace("-", "");
                            RsaKeyParameters encryptionParameters = KeyConverter.GetPublicKeyParametersFromPublicKey(encryptionKey.Data);
                            byte[] encryptionHash = KeyConverter.GenerateSHA256Hash(encryptionParameters);
                            string encryptionFingerprint = BitConverter.ToString(encryptionHash).Replace("-", "");

                            // The confirmation text is a localized template whose placeholders are
                            // replaced with both key versions and both fingerprints.
                            string message = localization[ConstantsProvider.MessageConfirmNewBankKeys];
                            message = message.Replace(ConstantsProvider.PlaceholderAuthenticationKeyVersion, authenticationKey.Version);
                            message = message.Replace(ConstantsProvider.PlaceholderEncryptionKeyVersion, encryptionKey.Version);
                            message = message.Replace(ConstantsProvider.PlaceholderAuthenticationKeyHash, authenticationFingerprint);
                            message = message.Replace(ConstantsProvider.PlaceholderEncryptionKeyHash, encryptionFingerprint);

                            if (await dialogService.DisplayAlertAsync(localization[ConstantsProvider.TitleConfirmNewBankKeys],
                                                                      message,
                                                                      localization[ConstantsProvider.ButtonAccept],
                                                                      localization[ConstantsProvider.ButtonDecline]))
                            {
                                // On acceptance, the stored account is read again and both public
                                // bank keys are copied onto SelectedAccount. The pending and
                                // changed flags are then cleared before saving.
                                storedAccount = accountProvider.GetAllAccountsWithNoUserKeys()
                                                               .Find(account => account.Id == SelectedAccount.Id);
                                authenticationKey = storedAccount.GetKey(KeyType.PublicBankAuthenticationKey);
                                encryptionKey = storedAccount.GetKey(KeyType.PublicBankEncryptionKey);
                                SelectedAccount.SetKey(KeyType.PublicBankAuthenticationKey, authenticationKey);
                                SelectedAccount.SetKey(KeyType.PublicBankEncryptionKey, encryptionKey);
                                SelectedAccount.NeedsNewBankKeysConfirmation = false;
                                SelectedAccount.BankKeysHaveChanged = false;
                                accountProvider.Save(SelectedAccount);
                                AccountNeedsBankKeysConfirmationVisible = false;

                                await dialogService.DisplayAlertAsync(localization[ConstantsProvider.TitleBankKeysAccepted],
                                    localization[ConstantsProvider.MessageBankKeysAccepted],
                                    localization[ConstantsProvider.ButtonOk]);
                            }
                            else
                            {
                                // On rejection, the account is marked as needing confirmation and
                                // both public bank keys are set to null. The note is then shown,
                                // so the user can fetch and confirm again later.
                                SelectedAccount.NeedsNewBankKeysConfirmation = true;
                                SelectedAccount.BankKeysHaveChanged = false;
                                SelectedAccount.SetKey(KeyType.PublicBankAuthenticationKey, null);
                                SelectedAccount.SetKey(KeyType.PublicBankEncryptionKey, null);
                                accountProvider.Save(SelectedAccount);
                                AccountNeedsBankKeysConfirmationVisible = true;

                                await dialogService.DisplayAlertAsync(localization[ConstantsProvider.TitleConfirmNewBankKeys],
                                    localization[ConstantsProvider.MessageBankKeysRejected],
                                    localization[ConstantsProvider.ButtonOk]);
                            }
                        }
                    }
                    else
                    {
                        // The keys did not change, so only the completion message is shown.
                        await dialogService.DisplayAlertAsync(localization[ConstantsProvider.MessageSubmitKeysSentCompleteTitle],
                            localization[ConstantsProvider.MessageSubmitKeysSentCompleteMessage],
                            localization[ConstantsProvider.ButtonOk]);
                    }
                }
                else
                {
                    // Reached when FetchPublicBankKeys returns false.
                    await dialogService.DisplayAlertAsync(localization[ConstantsProvider.TitleEbicsError],
                        localization[ConstantsProvider.MessageSubmitKeysSentFailedMessage],
                        localization[ConstantsProvider.ButtonOk]);
                }
            }
            else
            {
                // Reached when there is still no password after the password dialog.
                await dialogService.DisplayAlertAsync(localization[ConstantsProvider.MessageAuthenticationIsMissing],
                    localization[ConstantsProvider.MessagePasswordMissing],
                    localization[ConstantsProvider.ButtonOk]);
            }
        }

        /// <summary>
        /// Sends new user keys to the bank for the selected account after confirmation and both
        /// passwords. The authentication and encryption keys are changed first, then the signature
        /// key.
        /// </summary>
        private async Task ChangeKeysForAccountAsync()
        {
            // Key management is disabled for the whole operation and enabled again at the end, on
            // every path that returns normally.
            KeyManagementEnabled = false;

            string confirmMessage = localization[ConstantsProvider.VerifyBankOnlineAccessParametersPermissionMessage];
            // Accounts of SFirmSMB or FKP origin get an extra note appended after a blank line.
            // Both use the same account text, followed by a choice text specific to each origin.
            if (SelectedAccount.Origin == Origin.SFirmSMB)
                confirmMessage += Environment.NewLine + Environment.NewLine +
                                  localization[ConstantsProvider.MessageOriginSFirmSMBAccount] + Environment.NewLine +
                                  localization[ConstantsProvider.MessageOriginSFirmSMBChoice];
            else if (SelectedAccount.Origin == Origin.FKP)
                confirmMessage += Environment.NewLine + Environment.NewLine +
                                  localization[ConstantsProvider.MessageOriginSFirmSMBAccount] + Environment.NewLine +
                                  localization[ConstantsProvider.MessageOriginFKPChoice];

            // A declined permission skips straight to re-enabling key management.
            bool allow = await dialogService.DisplayAlertAsync(localization[ConstantsProvider.TitlePermissionToStoreBank],
                                                               confirmMessage,
                                                               localization[ConstantsProvider.ButtonAllow],
                                                               localization[ConstantsProvider.CancelButtonSpecial]);
            if (allow)
            {
                // Same password handling as FetchPublicBankKeysAsync: prompt once if empty, then
                // re-read.
                string password = getLastUsedPassword();
                if (string.IsNullOrEmpty(password))
                {
                    _ = await dialogService.ShowDialog(ViewName.AuthenticationPasswordPage, new DialogParameters {
                        { "RequestPasswordChange", false}
                    });
                }
                password = getLastUsedPassword();

                if (!string.IsNullOrEmpty(password))
                {
                    // The signature password dialog only queries the password for the account's
                    // user ID. An accepted result leaves it in SessionSignaturePassword.
                    DialogResult result = await dialogService.ShowDialog(ViewName.SignaturePasswordPage, new DialogParameters
                    {
                        { "UserID", SelectedAccount.Context.UserId },
                        { "IsSign", true },
                        { "IsOnlyQuerySignPassword", true }
                    });

                    if (result == DialogResult.ACCEPTED)
                    {
                        // The signature password is taken from the session and the session value
                        // is cleared at once, so it is held only in this local for the operation.
                        string signaturePassword = credentialsService.SessionSignaturePassword;
                        credentialsService.SessionSignaturePassword = string.Empty;

                        // Both passwords must authenticate. The derived keys they produce are then
                        // used to load the account with its private keys.
                        bool authenticationWorks = authenticator.Authenticate(password, KeyType.AuthenticationPasswordKey, out DerivedKey authenticationKey);
                        bool signatureWorks = authenticator.Authenticate(signaturePassword, KeyType.SignaturePasswordKey, out DerivedKey signatureKey);

                        if (authenticationWorks && signatureWorks)
                        {
                            AccountEntity selectedNewAccount = accountProvider.GetAllAccounts(authenticationKey, signatureKey)
                                                               .Find(account => account.Id == SelectedAccount.Id);
                            // The public encryption key, in DER form, is derived from the private
                            // encryption key before the change calls below run.
                            byte[] publicEncryptionKey = KeyConverter.GetPublicDerFromPrivateKey(selectedNewAccount.GetKey(KeyType.PrivateUserEncryptionKey).Data);

                            // The signature key change is only attempted if the authentication and
                            // encryption key change succeeded. A failure of the first call leaves
                            // signKeyChanged false.
                            bool authCryptKeysChanged = await ebicsTransactionManager.ChangeAuthCryptKeysForAccount(SelectedAccount, password, signaturePassword);
                            bool signKeyChanged = false;
                            if (authCryptKeysChanged)
                                signKeyChanged = await ebicsTransactionManager.ChangeSignKeyForAccount(SelectedAccount, password, signaturePassword);

                            if (authCryptKeysChanged && signKeyChanged)
                            {
                                // Only FKP-origin accounts, and only after a successful FKP login,
                                // also deliver their keys to the FKP service.
                                if (SelectedAccount.Origin == Origin.FKP)
                                {
                                    if (await TestFKPLoginAsync())
                                    {
                                        // The account is reloaded with the same derived keys after
                                        // the EBICS change, and its private keys are sent to FKP.
                                        selectedNewAccount = accountProvider.GetAllAccounts(authenticationKey, signatureKey)
                                                                            .Find(account => account.Id == SelectedAccount.Id);
                                        FKPSchluesselEinliefernParameters fkpSchluesselEinliefernParameters = await fkpConnectionManager.CreateBaseParametersWithDefaultValuesAsync<FKPSchluesselEinliefernParameters>();
                                        {
                                            // BankCodes must hold at least one entry here, since
                                            // the first one is read without a check.
                                            fkpSchluesselEinliefernParameters.BLZ = selectedNewAccount.BankCodes[0];
                                            fkpSchluesselEinliefernParameters.BIC = selectedNewAccount.BIC;
                                            fkpSchluesselEinliefernParameters.KundenId = selectedNewAccount.Context.PartnerId;
                                            fkpSchluesselEinliefernParameters.TeilnehmerId = selectedNewAccount.Context.UserId;
                                            fkpSchluesselEinliefernParameters.PrivateUserAuthenticationKey = selectedNewAccount.GetKey(KeyType.PrivateUserAuthenticationKey);
                                            fkpSchluesselEinliefernParameters.PrivateUserEncryptionKey = selectedNewAccount.GetKey(KeyType.PrivateUserEncryptionKey);
                                            fkpSchluesselEinliefernParameters.PrivateUserSignatureKey = selectedNewAccount.GetKey(KeyType.PrivateUserSignatureKey);
                                            fkpSchluesselEinliefernParameters.KartenSerienNummer = "1111";
                                            fkpSchluesselEinliefernParameters.Status = "0";
                                            fkpSchluesselEinliefernParameters.PublicEncryptionKey = publicEncryptionKey;
                                        }

                                        // Failures of the FKP delivery are caught and ignored, so
                                        // the completion alert below still shows after a
                                        // successful EBICS change.
                                        try
                                        {
                                            _ = await fkpConnectionManager.SchluesselEinliefernAsync(fkpSchluesselEinliefernParameters);
                                        }
                                        catch (FKPException) { }
                                        catch (Exception) { }
                                    }
                                }

                                await dialogService.DisplayAlertAsync(localization[ConstantsProvider.MessageKeyChangeSentCompleteTitle],
                                                                      localization[ConstantsProvider.MessageKeyChangeSentCompleteMessage],
                                                                      localization[ConstantsProvider.ButtonOk]);
                            }
                            else
                            {
                                // On failure, the message includes the transaction manager's last
                                // error text when there is one.
                                string msgConnectionFailed = ebicsTransactionManager.LastError,
                                       title = localization[ConstantsProvider.MessageNotChangeKeys],
                                       message = localization[ConstantsProvider.MessageChangeKeyError];

                                if (!string.IsNullOrEmpty(msgConnectionFailed))
                                {
                                    message = string.Format(localization[ConstantsProvider.MessageKeyChangeSentFailed],
                                        msgConnectionFailed);

                                    // If the error contains the user-unknown notice, a different
                                    // title and message are shown, naming the user ID, or a
                                    // localized placeholder when it is empty.
                                    if (msgConnectionFailed.Contains(Localization.NOTICE_USER_UNKNOWN))
                                    {
                                        string userId = SelectedAccount.Context.UserId;
                                        userId =
                                           string.IsNullOrEmpty(userId) ? localization[ConstantsProvider.MessageUnknownUserId] : userId;

                                        title = localization[ConstantsProvider.MessageUserIdTitle];
                                        message =
                                            string.Format(localization[ConstantsProvider.MessageSuccessfulLocalKeyChange], userId);
                                    }
                                }

                                await dialogService.DisplayAlertAsync(title,
                                                                      message,
                                                                      localization[ConstantsProvider.ButtonOk]);
                            }
                        }
                    }
                    else if (result == DialogResult.NOT_ACCEPTED)
                    {
                        await dialogService.DisplayAlertAsync(localization[ConstantsProvider.ErrorWrongPassword],
                                                              localization[ConstantsProvider.MessageOldPasswordNotCorrect],
                                                              localization[ConstantsProvider.ButtonOk]);
                    }
                }
                else
                {
                    await dialogService.DisplayAlertAsync(localization[ConstantsProvider.MessageAuthenticationIsMissing],
                        localization[ConstantsProvider.MessagePasswordMissing],
                        localization[ConstantsProvider.ButtonOk]);
                }
            }

            // Restores the buttons after every outcome of the dialogs and calls above that does
            // not throw.
            KeyManagementEnabled = true;
        }

        /// <summary>
        /// Disables the selected account at the bank after confirmation and both passwords. On
        /// success it also locks the keys with FKP for accounts of that origin, and switches the
        /// page to the disabled view.
        /// </summary>
        private async Task DisableAccountAsync()
        {
            // Key buttons stay disabled until the end of the method.
            KeyManagementEnabled = false;

            string confirmMessage = localization[ConstantsProvider.MessageAccountWillSelfDestruct];
            if (SelectedAccount.Origin == Origin.SFirmSMB)
                confirmMessage += Environment.NewLine + Environment.NewLine +
                                  localization[ConstantsProvider.MessageOriginSFirmSMBAccount] + Environment.NewLine +
                                  localization[ConstantsProvider.MessageOriginSFirmSMBChoice];
            else if (SelectedAccount.Origin == Origin.FKP)
                confirmMessage += Environment.NewLine + Environment.NewLine +
                                  localization[ConstantsProvider.MessageOriginSFirmSMBAccount] + Environment.NewLine +
                                  localization[ConstantsProvider.MessageOriginFKPChoice];

            // Same origin-specific note as in ChangeKeysForAccountAsync, with a warning text in
            // place of the permission text.
            if (await dialogService.DisplayAlertAsync(localization[ConstantsProvider.TitleAreYouSure],
                                                confirmMessage,
                                                localization[ConstantsProvider.ButtonOk],
                                                localization[ConstantsProvider.CancelButtonSpecial]))
            {
                string password = getLastUsedPassword();
                if (string.IsNullOrEmpty(password))
                {
                    _ = await dialogService.ShowDialog(ViewName.AuthenticationPasswordPage, new DialogParameters {
                        { "RequestPasswordChange", false}
                    });
                }
                password = getLastUsedPassword();

                if (!string.IsNullOrEmpty(password))
                {
                    DialogResult result = await dialogService.ShowDialog(ViewName.SignaturePasswordPage, new DialogParameters
                    {
                        { "UserID", SelectedAccount.Context.UserId },
                        { "IsSign", true },
                        { "IsOnlyQuerySignPassword", true }
                    });

                    // Only an accepted signature dialog continues. NOT_ACCEPTED shows the
                    // wrong-password alert, and any other result shows nothing.
                    if (result == DialogResult.ACCEPTED)
                    {
                        // The session signature password is moved into a local and cleared, as in
                        // the key change.
                        string signaturePassword = credentialsService.SessionSignaturePassword;
                        credentialsService.SessionSignaturePassword = string.Empty;

                        bool authenticationWorks = authenticator.Authenticate(password, KeyType.AuthenticationPasswordKey, out _);
                        bool signatureWorks = authenticator.Authenticate(signaturePassword, KeyType.SignaturePasswordKey, out _);

                        if (authenticationWorks && signatureWorks)
                        {
                            // DisableAccount receives both passwords. Its false result leads to
                            // the error reporting based on LastError.
                            if (await ebicsTransactionManager.DisableAccount(SelectedAccount, password, signaturePassword))
                            {
                                // FKP-origin accounts also get a key-lock request, sent only after
                                // a successful FKP login.
                                if (SelectedAccount.Origin == Origin.FKP)
                                {
                                    if (await TestFKPLoginAsync())
                                    {
                                        FKPSchluesselSperrenParameters fkpSchluesselSperrenParameters = await fkpConnectionManager.CreateBaseParametersWithDefaultValuesAsync<FKPSchluesselSperrenParameters>();
                                        fkpSchluesselSperrenParameters.BLZ = SelectedAccount.BankCodes[0];
                                        fkpSchluesselSperrenParameters.BIC = SelectedAccount.BIC;
                                        fkpSchluesselSperrenParameters.KundenId = SelectedAccount.Context.PartnerId;
                                        fkpSchluesselSperrenParameters.TeilnehmerId = SelectedAccount.Context.UserId;

                                        // Errors from the FKP lock request are caught and dropped,
                                        // so the success alert and view switch still happen.
                                        try
                                        {
                                            _ = await fkpConnectionManager.SchluesselSperrenAsync(fkpSchluesselSperrenParameters);
                                        }
                                        catch (FKPException) { }
                                        catch (Exception) { }
                                    }
                                }

                                await dialogService.DisplayAlertAsync(localization[ConstantsProvider.MessageAccountSendSDeactivSkeySent],
                                                            localization[ConstantsProvider.MessageAccountSendSDeactivSkey],
                                                            localization[ConstantsProvider.ButtonOk]);
                                // The page switches to the disabled state without reloading the
                                // account: key management is hidden and the disabled note is
                                // shown.
                                KeyManagementVisible = false;
                                AccountDisabledNoteVisible = true;
                            }
                            else
                            {
                                string msgConnectionFailed = ebicsTransactionManager.LastError,
                                       title = localization[ConstantsProvider.MessageNotDeactivateKeys],
                                       message = localization[ConstantsProvider.MessageDeactivKeyError];

                                if (!string.IsNullOrEmpty(msgConnectionFailed))
                                {
                                    message = string.Format(localization[ConstantsProvider.MessageSDeactivSkeyConnFailed],
                                                            msgConnectionFailed);

                                    // Same user-unknown handling as in the key change, with the
                                    // message for a local key deactivation.
                                    if (msgConnectionFailed.Contains(Localization.NOTICE_USER_UNKNOWN))
                                    {
                                        string userId = SelectedAccount.Context.UserId;
                                        userId =
                                            string.IsNullOrEmpty(userId) ? localization[ConstantsProvider.MessageUnknownUserId] : userId;

                                        title = localization[ConstantsProvider.MessageUserIdTitle];
                                        message = string.Format(localization[ConstantsProvider.MessageSuccessfulLocalKeyDeactiv], userId);
                                    }
                                }

                                await dialogService.DisplayAlertAsync(title,
                                                                      message,
                                                                      localization[ConstantsProvider.ButtonOk]);
                            }
                        }
                    }
                    else if (result == DialogResult.NOT_ACCEPTED)
                    {
                        await dialogService.DisplayAlertAsync(localization[ConstantsProvider.ErrorWrongPassword],
                                                              localization[ConstantsProvider.MessageOldPasswordNotCorrect],
                                                              localization[ConstantsProvider.ButtonOk]);
                    }
                }
                else
                {
                    await dialogService.DisplayAlertAsync(localization[ConstantsProvider.MessageAuthenticationIsMissing],
                        localization[ConstantsProvider.MessagePasswordMissing],
                        localization[ConstantsProvider.ButtonOk]);
                }
            }

            // Re-enables key management even after a successful disable, where it is already
            // hidden.
            KeyManagementEnabled = true;
        }

        /// <summary>
        /// Posted to the main thread by the SelectedAccount setter once all dependent visibility
        /// flags are set.
        /// </summary>
        private void DidSelectedAccountChange() => RaisePropertyChanged(nameof(SelectedAccount));

        #endregion
    }
}
