/*
 * Backs the privacy page. A command, created on first read, opens the privacy statement page, and
 * a bindable toggle reads and writes the shared app-improvement setting directly without keeping a
 * local copy.
 */
namespace UMappe.ViewModels;

using System.Windows.Input;
using Navigation;
using Prism.Commands;
using Prism.Navigation;
using Services.Localization;
using Settings = Helpers.Settings;

public class PrivacyPageViewModel : BaseViewModel
{
    #region Attributes

    private ICommand _dataProtectionButtonCommand;

    #endregion


    #region Properties

    public ICommand DataProtectionButtonCommand =>
        _dataProtectionButtonCommand ??= new DelegateCommand(NavigateToPrivacyStatementPage);

    /// <summary>
    /// Writes go straight to the settings, so the value persists beyond this view model and other
    /// readers see it at once.
    /// </summary>
    public bool IsMatomoEnabled
    {
        get => Settings.IsImproveAppEnabled;
        set
        {
            Settings.IsImproveAppEnabled = value;
            RaisePropertyChanged(nameof(Settings.IsImproveAppEnabled));
        }
    }

    #endregion


    #region Constructor

    public PrivacyPageViewModel(
        INavigationService navigationService,
        ILanguageUpdater languageUpdater)
        : base(navigationService, languageUpdater)
    {
    }

    #endregion


    #region Methods

    private void NavigateToPrivacyStatementPage() => NavigationService.NavigateToPrivacyStatementPage();

    #endregion
}
