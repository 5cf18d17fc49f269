/*
 * Gives a page the release notes address from the configuration so it can load it in a web view.
 * The property reads the configuration manager on every access and keeps no copy of the address.
 */
namespace UMappe.ViewModels;

using Configuration;
using Prism.Navigation;
using Services.Localization;

public class VersionHistoryPageViewModel : BaseViewModel
{
    #region Attributes

    private readonly IConfigManager _configManager;

    #endregion


    #region Properties

    public string UrlForWebView => _configManager.ReleaseNotesUrl;

    #endregion


    #region Constructor

    public VersionHistoryPageViewModel(
        INavigationService navigationService,
        IConfigManager configManager,
        ILanguageUpdater languageUpdater)
        : base(navigationService, languageUpdater)
    {
        _configManager = configManager;
    }

    #endregion
}
