/*
 * Gives a page the license statement address from the configuration so it can load it in a web
 * view. The property reads the injected configuration manager on every access, and no other state
 * is kept.
 */
namespace UMappe.ViewModels;

using Configuration;
using Prism.Navigation;
using Services.Localization;

public class LicenseRegulationsPageViewModel : BaseViewModel
{
    #region Attributes

    private readonly IConfigManager _configManager;

    #endregion


    #region Properties

    public string UrlForWebView => _configManager.LicenseStatementUrl;

    #endregion


    #region Constructor

    public LicenseRegulationsPageViewModel(
        INavigationService navigationService,
        IConfigManager configManager,
        ILanguageUpdater languageUpdater)
        : base(navigationService, languageUpdater)
    {
        _configManager = configManager;
    }

    #endregion
}
