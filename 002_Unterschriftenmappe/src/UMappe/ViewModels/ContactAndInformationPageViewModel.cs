#region Usings

using System.Windows.Input;

using  Prism.Commands;
using Prism.Navigation;

using UMappe.Navigation;
using UMappe.Services.DialogService;
using UMappe.Services.Localization;

#endregion

namespace UMappe.ViewModels
{
    /// <summary>
    /// Gibt den Inhalt der ContactAndInformationPage an das BaseViewModel
    /// </summary>
    public class ContactAndInformationPageViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Gibt den Enhalt des Contact-Button an
        /// </summary>
        public ICommand ContactButtonCommand =>
            _contactButtonCommand ?? (_contactButtonCommand = new DelegateCommand(() => NavigationService.NavigateToContactPage()));

        /// <summary>
        /// Gibt den Enhalt des DataProtection-Button an
        /// </summary>
        public ICommand DataProtectionButtonCommand =>
            _dataProtectionButtonCommand ?? (_dataProtectionButtonCommand = new DelegateCommand(() => NavigationService.NavigateToPrivacyPage()));

        /// <summary>
        /// Gibt den Enhalt des License-Button an
        /// </summary>
        public ICommand LicenseButtonCommand =>
            _licenseButtonCommand ?? (_licenseButtonCommand = new DelegateCommand(() => NavigationService.NavigateToLicenseTermsPage()));

        /// <summary>
        /// Gibt den Enhalt des VersionHistory-Button an
        /// </summary>
        public ICommand VersionHistoryButtonCommand =>
            _versionHistoryButtonCommand ?? (_versionHistoryButtonCommand = new DelegateCommand(() => NavigationService.NavigateToVersionHistoryPage()));

        /// <summary>
        /// Gibt den Enhalt des Imprint-Button an
        /// </summary>
        public ICommand ImprintButtonCommand =>
            _imprintButtonCommand ?? (_imprintButtonCommand = new DelegateCommand(() => NavigationService.NavigateToImprintPage()));

        /// <summary>
        /// Öffnet den Dialog zur Bewertung der App
        /// </summary>
        public ICommand RateAppButtonCommand =>
            _rateAppButtonCommand ?? (_rateAppButtonCommand = new DelegateCommand(() => _dialogService.ShowDialog(nameof(Dialogs.AppRatingDialog))));

        #endregion

        #region Constructor

        /// <summary>
        /// Der Constructor
        /// </summary>
        /// <param name="navigationService">NavigationService</param>
        /// <param name="languageUpdater">LanguageUpdater</param>
        public ContactAndInformationPageViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater, IDialogService dialogService)
            : base(navigationService, languageUpdater)
        {
            _dialogService = dialogService;
        }

        #endregion

        #region Members

        private ICommand _contactButtonCommand;
        private ICommand _dataProtectionButtonCommand;
        private ICommand _licenseButtonCommand;
        private ICommand _versionHistoryButtonCommand;
        private ICommand _imprintButtonCommand;
        private ICommand _rateAppButtonCommand;
        private readonly IDialogService _dialogService;

        #endregion
    }
}
