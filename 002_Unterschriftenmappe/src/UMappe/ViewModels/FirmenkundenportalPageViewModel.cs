/*
 * Backs a settings page for the company customer portal: it edits the portal user ID, password and
 * bank code, shows push and filter toggles, and turns push messages on or off. Each credential
 * setter marks the form as changed and re-evaluates CheckFKPCredentialsCommand, which writes the
 * three values to secure storage and then runs the connection check. OnNavigatedTo loads the
 * stored values and clears the changed flag afterwards, so the command stays disabled until the
 * user edits a field. Switching push on runs a confirmation and app-password dialog chain whose
 * result becomes the push setting; switching it off deletes the stored bank orders and push
 * notification items.
 */
using System;
using System.Threading.Tasks;
using Prism.Commands;
using Prism.Navigation;
using UMappe.Entities;
using UMappe.Helpers;
using UMappe.Persistence.Repositories;
using UMappe.Resources.Languages;
using UMappe.Services.Channel;
using UMappe.Services.DialogService;
using UMappe.Services.FKP;
using UMappe.Services.FKP.Models;
using UMappe.Services.Localization;
using UMappe.Services.Provider;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;
using Xamarin.Forms;

namespace UMappe.ViewModels
{
	public partial class FirmenkundenportalPageViewModel : BaseViewModel
	{
		private readonly IUMappeSecureStorage _secureStorage;
		private readonly IFKPConnectionManager _fkpConnectionManager;
		private readonly IDialogService _dialogService;
		private readonly ILanguageUpdater _languageUpdater;
		private readonly IChannelManager _channelManager;
		private readonly ICredentialService _credentialService;
		private readonly IAccountProvider _accountProvider;
		private readonly IBankOrderEntityRepository _bankOrderEntityRepository;
		private readonly IPushNotificationItemEntityRepository _pushNotificationItemEntityRepository;
		/// <summary>
		/// Set by every credential setter and cleared only in OnNavigatedTo; the command can run
		/// only while it is true.
		/// </summary>
		private bool _canSave;
		private string _userId;
		private string _password;
		private string _bankCode;
		private DelegateCommand _checkFKPCredentialsCommand;

		public string UserID
		{
			get => _userId;
			set
			{
				_userId = value;
				_canSave = true;
				CheckFKPCredentialsCommand.RaiseCanExecuteChanged();
				RaisePropertyChanged(nameof(UserID));
			}
		}

		public string Password
		{
			get => _password;
			set
			{
				_password = value;
				_canSave = true;
				CheckFKPCredentialsCommand.RaiseCanExecuteChanged();
				RaisePropertyChanged(nameof(Password));
			}
		}

		public string Bankcode
		{
			get => _bankCode;
			set
			{
				_bankCode = value;
				_canSave = true;
				CheckFKPCredentialsCommand.RaiseCanExecuteChanged();
				RaisePropertyChanged(nameof(Bankcode));
			}
		}

		/// <summary>
		/// Reads and writes the static Settings store directly, so the toggle has no backing field.
		/// </summary>
		public bool IsShowOnlyMarkedToggled
		{
			get
			{
				return Settings.FKPShowOnlyMarked;
			}
			set
			{
				Settings.FKPShowOnlyMarked = value;
				// Records that the filter setting was touched, in addition to storing the new
				// value.
				Settings.FKPShowOnlyMarkedChanged = true;
				// Raised through the main thread because the setting can be changed from outside
				// the UI thread.
				Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(IsShowOnlyMarkedToggled)));
			}
		}

		public bool IsPushToggled
		{
			get
			{
				return Settings.UsePushMessages;
			}
			set
			{
				// Turning push off stores false and clears local order and notification data at
				// once, before any background work.
				if (!value)
				{
					Settings.UsePushMessages = false;
					DeleteAllData();
					Xamarin.Forms.Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(IsPushToggled)));
				}

				Task.Run(async () =>
				{
					// Example: on false the setting was already set to false above, so it equals
					// value and no dialog runs; on true with the setting false the values differ
					// and the dialog chain starts.
					bool isUsePushMessagesChanged = !(Settings.UsePushMessages == value);
					if (isUsePushMessagesChanged)
					{
						await TriggerChannelRegistrationAsync();
					}
				});
			}
		}

		/// <summary>
		/// Push can be offered if fully initialised accounts exist or if any account comes from the
		/// portal origin.
		/// </summary>
		public bool IsPushAvailable =>
			_accountProvider.FullInitializedAccountsAvailable() || _accountProvider.GetAllAccounts().Exists(account => account.Origin == Origin.FKP);

		public FirmenkundenportalPageViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater, IUMappeSecureStorage secureStorage, IFKPConnectionManager fkpConnectionManager, IDialogService dialogService, IChannelManager channelManager, ICredentialService credentialService, IAccountProvider accountProvider, IBankOrderEntityRepository bankOrderEntityRepository, IPushNotificationItemEntityRepository pushNotificationItemEntityRepository)
			: base(navigationService, languageUpdater)
		{
			_secureStorage = secureStorage;
			_fkpConnectionManager = fkpConnectionManager;
			_dialogService = dialogService;
			_languageUpdater = languageUpdater;
			_channelManager = channelManager;
			_credentialService = credentialService;
			_accountProvider = accountProvider;
			_bankOrderEntityRepository = bankOrderEntityRepository;
			_pushNotificationItemEntityRepository = pushNotificationItemEntityRepository;
		}

		private void DeleteAllData()
		{
			_bankOrderEntityRepository.RemoveAll();
			_pushNotificationItemEntityRepository.RemoveAll();
		}


		private async Task TriggerChannelRegistrationAsync()
		{
			// The dialog result is stored directly: true only when the user confirms and the app
			// password dialog is accepted.
			Settings.UsePushMessages = await DoExistingFkpCredentialDelete();
			await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() => RaisePropertyChanged(nameof(IsPushToggled)));
		}

		/// <summary>
		/// Returns false on every path except an accepted app password dialog, and shows a warning
		/// alert for a rejected or failed authentication.
		/// </summary>
		private async Task<bool> DoExistingFkpCredentialDelete()
		{
			var result = await _dialogService.DisplayAlertAsync(_languageUpdater["deleteFKPHeader"], _languageUpdater["deleteFKPMessage"], _languageUpdater["deleteFKPOkButton"], _languageUpdater["deleteFKPCancelButton"]);
			if (!result)
			{
				return false;
			}

			// Without stored company access credentials, the user must first pass an app password
			// dialog that requires authentication.
			if (!_credentialService.DoCredentialExist("CompanyAccessAccountCredentials"))
			{
				var resultCallBack = await _dialogService.ShowDialog(descripLanguageString.AppPasswordDialogName, new Prism.Services.Dialogs.DialogParameters { { "IsAuthentificationRequired", true } });
				if (resultCallBack == DialogResult.NOT_ACCEPTED)
				{
					await _dialogService.DisplayAlertAsync(
						_languageUpdater["deleteFKPHeader"],
						_languageUpdater["deleteFKPCredentialHeaderdWarning"],
						_languageUpdater["deleteFKPOkButton"]);
					return false;
				}

				if (resultCallBack == DialogResult.CANCELED)
				{
					return false;
				}
			}

			// Runs even after the first dialog succeeded, so that path asks for the app password
			// twice.
			var authenticationResult = await _dialogService.ShowDialog(descripLanguageString.AppPasswordDialogName);
			if (authenticationResult == DialogResult.ACCEPTED)
			{
				return true;
			}

			if (authenticationResult == DialogResult.CANCELED)
			{
				return false;
			}

			await _dialogService.DisplayAlertAsync(
				_languageUpdater["deleteFKPHeader"],
				_languageUpdater["DialogFKPLoginFailed"],
				_languageUpdater["deleteFKPOkButton"]);
			// Any result other than ACCEPTED or CANCELED is treated as a failed login.
			return false;
		}

		/// <summary>
		/// Example: after navigation with all three fields loaded, _canSave is false, so this is
		/// false until one field is edited.
		/// </summary>
		private bool CalculateCheckFKPCredentialsCommand()
		{
			return _canSave && !string.IsNullOrEmpty(UserID) && !string.IsNullOrEmpty(Password) && !string.IsNullOrEmpty(Bankcode);
		}

		/// <summary>
		/// Created lazily on first access, so the setters' RaiseCanExecuteChanged calls also create
		/// it.
		/// </summary>
		public DelegateCommand CheckFKPCredentialsCommand => _checkFKPCredentialsCommand ?? (_checkFKPCredentialsCommand = new DelegateCommand(CheckCommand, CalculateCheckFKPCredentialsCommand));

		/// <summary>
		/// Async void as a command handler, so exceptions from the awaited connection check are not
		/// returned to the caller.
		/// </summary>
		private async void CheckCommand()
		{
			// Each field is saved when non-empty and deleted from secure storage when empty,
			// before the connection check uses them.
			CheckPassword();
			CheckUserName();
			CheckBankCode();
			await CheckFKPConnectionAsync();
		}

		private void CheckUserName()
		{
			if (!string.IsNullOrEmpty(UserID))
			{
				_secureStorage.SaveFKPUserID(UserID);
			}
			else
			{
				_secureStorage.DeleteFKPUserID();
			}
		}

		private void CheckPassword()
		{
			if (!string.IsNullOrEmpty(Password))
			{
				_secureStorage.SaveFKPPassword(Password);
			}
			else
			{
				_secureStorage.DeleteFKPPassword();
			}
		}

		private void CheckBankCode()
		{
			if (!string.IsNullOrEmpty(Bankcode))
			{
				_secureStorage.SaveFKPBankcode(Bankcode);
			}
			else
			{
				_secureStorage.DeleteFKPBankcode();
			}
		}

		public override void OnNavigatedTo(INavigationParameters parameters)
		{
			base.OnNavigatedTo(parameters);
			UserID = _secureStorage.LoadFKPUserID();
			Password = _secureStorage.LoadFKPPassword();
			Bankcode = _secureStorage.LoadFKPBankcode();
			// Must come after the three assignments, because each setter sets _canSave back to
			// true.
			_canSave = false;
			CheckFKPCredentialsCommand.RaiseCanExecuteChanged();
		}
	}
}
