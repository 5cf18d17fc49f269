/*
 * Backs the settings page with commands that open sub-pages, a storage summary alert, a full app
 * reset, and toggles for refresh-on-start, push messages and the UI language. Properties read and
 * write `Settings` directly, and setters raise change notifications on the main thread because
 * some of them run from background tasks. Switching push on goes from the `IsPushToggled` setter
 * through `TogglePushAsync` and the consent and password dialogs in `UpdateFKPCredentialsAsync`,
 * then on to `RegisterPushAsync`. That last step logs in to FKP and submits a push configuration
 * for each enabled FKP account. Language selection maps segment index 0 to "en" and index 1 to
 * "de-DE", and it relabels the two segment items.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Collections.ObjectModel;
using UMappe.Services.Localization;
using UMappe.Services.DialogService;
using UMappe.Persistence.Repositories;
using UMappe.Persistence.ContextMgmt;
using UMappe.Services.FKP;
using UMappe.Services.FKP.Models;
using UMappe.Services.Provider;
using UMappe.Diagnostics;
using UMappe.Helpers;
using UMappe.IO;
using System.IO;
using System.Text;
using UMappe.Resources.Languages;
using UMappe.Configuration;
using UMappe.Navigation;
using System.Linq;
using UMappe.Entities;
using UMappe.Services.Security.Authentication;
using UMappe.Services.Security.SecureVaultStorage;
using UMappe.Models;

namespace UMappe.ViewModels
{
  public class SettingsPageViewModel : BaseViewModel
  {
    private readonly IFileManager _fileManager;
    private readonly IAccountEntityRepository _accountEntityRepository;
    private readonly IBankCodeEntityRepository _bankCodeEntityRepository;
    private readonly IBankOrderEntityRepository _bankOrderEntityRepository;
    private readonly IPushNotificationItemEntityRepository _pushNotificationItemEntityRepository;
    private readonly ISignerInfoEntityRepository _signerInfoEntityRepository;
    private readonly IPersistenceContextBase _persistenceContext;
    private readonly IDialogService _dialogService;
    private readonly ILanguageUpdater _localizationResourceManager;
    private readonly IUMappeSecureStorage _secureStorage;
    private readonly ICredentialService _credentialService;
    private readonly IAccountProvider _accountProvider;
    private readonly IConfigManager _configManager;
    private readonly IFKPConnectionManager _fkpConnectionManager;

    private ICommand _sizeInfoCommand;
    public ICommand SizeInfoCommand
    {
      // Created on first read and cached, so bindings always get the same command instance; the
      // other command properties follow the same pattern.
      get { return _sizeInfoCommand ?? (_sizeInfoCommand = new Prism.Commands.DelegateCommand(ExecuteSizeInfoCommand)); }
    }

    /// <summary>
    /// Builds one alert text: each file in the app documents folder with its size, then the total
    /// size, then the entity counts of four repositories. It is async void because the command
    /// delegate has no return value.
    /// </summary>
    async void ExecuteSizeInfoCommand()
    {
      long fileSizes = 0;

      StringBuilder stringBuilder = new StringBuilder();

      // GetFiles without a search option lists only top-level files, so anything in subfolders is
      // left out of both the list and the total.
      string[] files = Directory.GetFiles(_fileManager.GetPathToAppDocuments());

      foreach (string f in files)
      {
        FileInfo fi = new FileInfo(f);

        stringBuilder.AppendLine(fi.Name + ": " + GetFileSize(fi.Length));

        // Raw byte lengths are summed and formatted only once at the end, so per-file rounding
        // does not add up in the total.
        fileSizes += fi.Length;
      }

      stringBuilder.AppendLine();
      stringBuilder.AppendLine(EntitiesSummary.Size + " " + GetFileSize(fileSizes));

      stringBuilder.AppendLine();

      stringBuilder.AppendLine(EntitiesSummary.Account + " " + _accountEntityRepository.CountAllEntities());

      stringBuilder.AppendLine(EntitiesSummary.BankCode + " " + _bankCodeEntityRepository.CountAllEntities());

      stringBuilder.AppendLine(EntitiesSummary.Order + " " + _bankOrderEntityRepository.CountAllEntities());

      stringBuilder.AppendLine(EntitiesSummary.PushItem + " " + _pushNotificationItemEntityRepository.CountAllEntities());

      await _dialogService.DisplayAlertAsync(EntitiesSummary.Headline, stringBuilder.ToString(), EntitiesSummary.Pick);
    }

    /// <summary>
    /// Returns a string rappresenting the file size with the correct unit
    /// </summary>
    /// <param name="byteCount">the file size as it is determined by disk</param>
    private string GetFileSize(long byteCount)
    {
      string[] suf = { " Byte", " KB", " MB", " GB", " TB" };
      double bytes = byteCount;
      int place = 0;
      // Divides by 1024 until the value drops below 1024 or the largest unit is reached. For
      // example, 1536 gives 1.5 KB and 1023 stays 1023 Byte. 2^50 bytes stops at TB and shows 1024
      // TB.
      while (bytes >= 1024 && place < suf.Length - 1)
      {
        place++;
        bytes /= 1024;
      }
      // "0.##" shows at most two decimals and drops trailing zeros, so 1.50 becomes 1.5. With no
      // format provider, the decimal separator follows the current culture.
      string result = String.Format("{0:0.##}{1}", bytes, suf[place]);

      return result;
    }

    private ICommand _tappedFirmenkundenportalCommand;
    public ICommand TappedFirmenkundenportalCommand
    {
      get { return _tappedFirmenkundenportalCommand ?? (_tappedFirmenkundenportalCommand = new Prism.Commands.DelegateCommand(ExecuteTappedFirmenkundenportalCommand)); }
    }
    private void ExecuteTappedFirmenkundenportalCommand() => NavigationService.NavigateToFirmenkundenportalPage();

    private ICommand _tappedPasswordCommand;
    public ICommand TappedPasswordCommand
    {
      get { return _tappedPasswordCommand ?? (_tappedPasswordCommand = new Prism.Commands.DelegateCommand(ExecuteTappedPasswordCommand)); }
    }
    private void ExecuteTappedPasswordCommand() => NavigationService.NavigateToAppPasswordPage();

    private ICommand _automaticLogoutCommand;
    public ICommand AutomaticLogoutCommand
    {
      get { return _automaticLogoutCommand ?? (_automaticLogoutCommand = new Prism.Commands.DelegateCommand(ExecuteAutomaticLogoutCommand)); }
    }
    private void ExecuteAutomaticLogoutCommand() => NavigationService.NavigateToAutomaticLogoutPage();

    private ICommand _tappedAuthenticationCommand;
    public ICommand TappedAuthenticationCommand
    {
      get { return _tappedAuthenticationCommand ?? (_tappedAuthenticationCommand = new Prism.Commands.DelegateCommand(ExecuteTappedAuthenticationCommand)); }
    }
    private void ExecuteTappedAuthenticationCommand() => NavigationService.NavigateToAuthenticationPasswordPage();

    private ICommand _tappedLicenseCommand;
    public ICommand TappedLicenseCommand
    {
      get { return _tappedLicenseCommand ?? (_tappedLicenseCommand = new Prism.Commands.DelegateCommand(ExecuteTappedLicenseCommand)); }
    }
    private void ExecuteTappedLicenseCommand() => NavigationService.NavigateToLicensePage();

    private ICommand _tappedExportCommand;
    public ICommand TappedExportCommand
    {
      get { return _tappedExportCommand ?? (_tappedExportCommand = new Prism.Commands.DelegateCommand(ExecuteTappedExportPageCommand)); }
    }
    private void ExecuteTappedExportPageCommand() => NavigationService.NavigateToExportPage();

    private ICommand _tappedResetCommand;
    public ICommand TappedResetCommand
    {
      get { return _tappedResetCommand ?? (_tappedResetCommand = new Prism.Commands.DelegateCommand(ExecuteTappedResetCommand)); }
    }
    /// <summary>
    /// The command returns at once and the reset runs on a thread-pool thread. That is why the
    /// final navigation is dispatched to the main thread.
    /// </summary>
    private void ExecuteTappedResetCommand() => Task.Run(async () => await ExecuteTappedResetCommandAsync());
    private async Task ExecuteTappedResetCommandAsync()
    {
      // The confirm button uses the Attention text and the cancel button uses Cancel. Only a
      // confirm continues with the reset.
      var allowed = await _dialogService.DisplayAlertAsync(_localizationResourceManager[descripLanguageString.Attention], _localizationResourceManager[descripLanguageString.ResetConfirmation],
                                                            _localizationResourceManager[descripLanguageString.Attention], _localizationResourceManager[descripLanguageString.Cancel]);

      if (allowed)
      {
        // Settings löschen
        Settings.Clear();

        _secureStorage.DeleteAesKey(KeyType.AuthenticationPasswordKey);
        _secureStorage.DeleteAesKey(KeyType.SignaturePasswordKey);

        _secureStorage.DeleteFKPUserID();

        // Passwort löschen
        _secureStorage.DeleteFKPPassword();

        _secureStorage.DeleteFKPBankcode();
        _secureStorage.DeleteFKPUrl();

        _persistenceContext.DeleteDataStore();

        // Logout, wenn eingeloggt
        _persistenceContext.Logout();

        // Einstiegsseite
        Device.BeginInvokeOnMainThread(() => NavigationService.NavigateToLoginPage());
      }
    }
    #region Properties

    public bool IsRefreshAtStartToggled
    {
      // Reads the persisted flag on every get, so the switch reflects `Settings` rather than a
      // local copy.
      get => Settings.EnableRefreshOnAppStart;
      set
      {
        Settings.EnableRefreshOnAppStart = value;
        Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(IsRefreshAtStartToggled)));
      }
    }

    public bool IsPushToggled
    {
      // Switching off takes effect at once: the flag is stored as false, the order and push item
      // tables are emptied, and the switch is notified.
      get => Settings.UsePushMessages;
      set
      {
        if (!value)
        {
          Settings.UsePushMessages = false;
          DeleteTableContents();
          Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(IsPushToggled)));
        }

        // Turning on reaches `TogglePushAsync` because the stored flag still differs; turning off
        // does not, since false was already written above. `RegisterPushAsync` is awaited after
        // that in both directions.
        Task.Run(async () =>
        {
          if (Settings.UsePushMessages != value)
          {
            await TogglePushAsync();
          }

          await RegisterPushAsync();
        });
      }
    }

    public bool IsPushAvailable
    {
      get
      {
        // Returns false only when there are no fully initialized accounts and no FKP-origin
        // account either. Otherwise the device OS major version must be 8 or higher, so one FKP
        // account on version 7.x still yields false.
        if (_accountProvider.FullInitializedAccountsAvailable() == false
          && !_accountProvider.GetAllAccounts().Exists(acc => acc.Origin == Entities.Origin.FKP))
        {
          return false;
        }

        return DeviceInfo.Version.Major >= 8;
      }
    }

    public bool ShowFirmenkundenportal
    {
      get
      {
        // Check: nicht die neutrale Version der App
        if (_configManager.IsNeutralVersion == false)
        {
          return true;
        }

        // Check: Lizenz vorhanden mit Sparkasse banking institute code
        if (Settings.License == null
          || string.IsNullOrEmpty(Settings.License.InstituteCode))
        {
          return false;
        }

        return BankCodes.IsSparkassenBankCode(Settings.License.InstituteCode);
      }
    }
    public bool ShowExportPage
    {
      get
      {
        // Reads secure storage on each get and needs all three FKP values to be non-empty; any one
        // missing hides the export page.
        if (string.IsNullOrEmpty(_secureStorage.LoadFKPUserID()))
          return false;

        if (string.IsNullOrEmpty(_secureStorage.LoadFKPPassword()))
          return false;

        if (string.IsNullOrEmpty(_secureStorage.LoadFKPBankcode()))
          return false;

        return true;
      }
    }

    public int SelectedIndex
    {
      // Uses the stored language, or else the current UI culture name. Only an exact "de-DE" gives
      // index 1, so "de" or "de-AT" give 0.
      get => Index(Settings.Language ?? System.Globalization.CultureInfo.CurrentUICulture.Name);
      set
      {
        // The culture change and the notification run later on the main thread, so reading the
        // property right after setting it can still return the old index.
        Device.BeginInvokeOnMainThread(() =>
        {
          SetCulture(value);
          RaisePropertyChanged(nameof(SelectedIndex));
        });
      }
    }

    private ObservableCollection<SfSegmentItem> _segmentItems;

    public ObservableCollection<SfSegmentItem> SegmentItems
    {
      get => _segmentItems;
      set
      {
        _segmentItems = value;
        Device.BeginInvokeOnMainThread(() => RaisePropertyChanged(nameof(SegmentItems)));
      }
    }

    /// <summary>
    /// Löscht die DB-Tabellen für das Zwischenspeichern von Daten bzw. den Verlauf von Einreichungen.
    /// </summary>
    private void DeleteTableContents()
    {
      // Used when push is switched off, removing both cached orders and stored push notification
      // items.
      _bankOrderEntityRepository.RemoveAll();
      _pushNotificationItemEntityRepository.RemoveAll();
    }

    #endregion

    #region constructor

    public SettingsPageViewModel(
      IFileManager fileManager,
      IAccountEntityRepository accountEntityRepository,
      IBankCodeEntityRepository bankCodeEntityRepository,
      IBankOrderEntityRepository bankOrderEntityRepository,
      IPushNotificationItemEntityRepository pushNotificationItemEntityRepository,
      ISignerInfoEntityRepository signerInfoEntityRepository,
      INavigationService navigationService,
      IPersistenceContextBase persistenceContext,
      IDialogService dialogService,
      ILanguageUpdater languageUpdater,
      IUMappeSecureStorage secureStorage,
      ICredentialService credentialService,
      IAccountProvider accountProvider,
      IConfigManager configManager,
      IFKPConnectionManager fkpConnectionManager) : base(navigationService, languageUpdater)
    {
      _fileManager = fileManager;
      _accountEntityRepository = accountEntityRepository;
      _bankCodeEntityRepository = bankCodeEntityRepository;
      _bankOrderEntityRepository = bankOrderEntityRepository;
      _pushNotificationItemEntityRepository = pushNotificationItemEntityRepository;
      _signerInfoEntityRepository = signerInfoEntityRepository;
      _persistenceContext = persistenceContext;
      _dialogService = dialogService;
      _localizationResourceManager = languageUpdater;
      _secureStorage = secureStorage;
      _accountProvider = accountProvider;
      _configManager = configManager;
      _fkpConnectionManager = fkpConnectionManager;

      _credentialService = credentialService;


      // Item order must match `SetCulture` and `Index`: position 0 is English and position 1 is
      // German.
      SegmentItems = new ObservableCollection<SfSegmentItem>
      {
        new SfSegmentItem() { Text = _localizationResourceManager[EntitiesSummary.English] },
        new SfSegmentItem() { Text = _localizationResourceManager[EntitiesSummary.German] }
      };
    }

    private void SetCulture(int languageIndex)
    {
      // Only index 0 selects English. Index 1 and any other value, such as -1 for no selection,
      // select de-DE.
      switch (languageIndex)
      {
        case 0:
          _localizationResourceManager.SetCultureInfo(System.Globalization.CultureInfo.GetCultureInfo("en"));
          break;
        case 1:
          _localizationResourceManager.SetCultureInfo(System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
          break;
        default:
          _localizationResourceManager.SetCultureInfo(System.Globalization.CultureInfo.GetCultureInfo("de-DE"));
          break;
      }
      // Relabels the segment items so their texts follow the newly set culture.
      Refresh();
    }

    private void Refresh()
    {
      if (SegmentItems == null)
        return;
      // Both items are needed before indexes 0 and 1 are written, so null or shorter collections
      // are left unchanged.
      if (SegmentItems.Count <= 1)
        return;

      SegmentItems[0].Text = _localizationResourceManager[EntitiesSummary.English];
      SegmentItems[1].Text = _localizationResourceManager[EntitiesSummary.German];
    }

    private static int Index(string cultureInfo)
    {
      // Ordinal comparison is exact and case-sensitive, so "de-de" maps to 0. A null or empty name
      // also maps to 0.
      return string.CompareOrdinal(cultureInfo, "de-DE") == 0 ? 1 : 0;
    }
    #endregion

    private async Task TogglePushAsync()
    {
      // A declined or failed dialog stores false, and the notification makes the switch flip back
      // to off.
      var doIt = await UpdateFKPCredentialsAsync();
      Settings.UsePushMessages = doIt;
      // Awaited on the main thread, so `RegisterPushAsync` in the caller runs only after the
      // switch has been updated.
      await Device.InvokeOnMainThreadAsync(() => RaisePropertyChanged(nameof(IsPushToggled)));
    }

    private async Task RegisterPushAsync()
    {
      try
      {
        var bankCode = _secureStorage.LoadFKPBankcode();
        var userId = _secureStorage.LoadFKPUserID();
        var password = _secureStorage.LoadFKPPassword();

        // Without complete stored credentials, registration ends silently with nothing logged.
        if (string.IsNullOrEmpty(userId) ||
            string.IsNullOrEmpty(password) ||
            string.IsNullOrEmpty(bankCode))
        {
          return;
        }

        // `Where` is deferred, so the filter runs once for the count check below and again in the
        // loop.
        var accounts = _accountProvider.GetAllAccounts()?.Where(e => e.Origin == Entities.Origin.FKP);

        if (accounts == null || accounts.ToList().Count == 0)
        {
          return;
        }

        var fkpLoginParameters = new FKPLoginParameters
        {
          BLZ = bankCode,
          UserId = userId,
          Password = password
        };

        // One login with the stored credentials comes first; a null or unsuccessful result ends
        // registration before any account is processed.
        var loginResult = await _fkpConnectionManager.LoginAsync(fkpLoginParameters);

        if ((loginResult == null) || !loginResult.Success)
        {
          return;
        }

        foreach (var account in accounts)
        {
          if (account.Disabled)
          {
            continue;
          }

          // Fresh parameters with defaults are created per account, and the account-specific
          // fields are then overwritten. The first bank code is used, so each account needs at
          // least one.
          var client = await _fkpConnectionManager.CreateBaseParametersWithDefaultValuesAsync<FKPPushKonfigurationEinliefernParameters>();
          client.BLZ = account.BankCodes[0];
          client.KundenId = account.Context.PartnerId;
          client.TeilnehmerId = account.Context.UserId;

          client.BIC = account.BIC;

          var response = await _fkpConnectionManager.PushKonfigurationEinliefernAsync(client);

          // A failed response is only traced with the account's user ID, and the loop moves on to
          // the next account.
          if (!response.IsSuccess)
          {
            Trace.TraceWarning("Push-Registrierung ist fehlgeschlagen. Account-Id: " + account.Context.UserId);
          }
        }
      }
      catch (FKPException error)
      {
        Trace.TraceError(error);
      }
      catch (Exception error)
      {
        Trace.TraceError(error);
      }
    }

    private async Task<bool> UpdateFKPCredentialsAsync()
    {
      // The privacy notice comes first; declining it ends the flow with false and no further
      // dialogs.
      var accepted = await _dialogService.DisplayAlertAsync(_localizationResourceManager[descripLanguageString.Privacy], _localizationResourceManager[descripLanguageString.PrivacyInformation], _localizationResourceManager[descripLanguageString.Privacy], _localizationResourceManager[EntitiesSummary.Okay]);
      if (!accepted)
      {
        return false;
      }

      // bei Abbruch wird der Registrierungvorgang beendet
      if (_credentialService.DoCredentialExist(descripLanguageString.FKPCredentialsName) != true)
      {
        var _result = await _dialogService.ShowDialog(descripLanguageString.AppPasswordDialogName, new Prism.Services.Dialogs.DialogParameters { { descripLanguageString.UpdateFKPCredentials, true } });

        switch (_result)
        {
          case DialogResult.NOT_ACCEPTED:
            await _dialogService.DisplayAlertAsync(_localizationResourceManager[descripLanguageString.Attention], _localizationResourceManager[descripLanguageString.FKPCredentialsNotAccepted], _localizationResourceManager[descripLanguageString.Okay]);
            return false;
          case DialogResult.CANCELED:
            return false;
        }
      }


      // The password dialog is shown again without parameters as the final check. Only ACCEPTED
      // returns true; CANCELED returns false quietly, and every other result shows the hint about
      // FKP credentials for push.
      var checkResult = await _dialogService.ShowDialog(descripLanguageString.AppPasswordDialogName);

      switch (checkResult)
      {
        case DialogResult.ACCEPTED:
          return true;
        case DialogResult.CANCELED:
          return false;
        default:
          await _dialogService.DisplayAlertAsync(_localizationResourceManager[descripLanguageString.Attention], _localizationResourceManager[descripLanguageString.PushWithFKPCredentials], _localizationResourceManager[descripLanguageString.Okay]);
          return false;
      }
    }

  }
}
