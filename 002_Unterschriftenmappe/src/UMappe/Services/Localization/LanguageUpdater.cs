using System.ComponentModel;
using System.Globalization;
using System.Resources;
using UMappe.Helpers;
using UMappe.Resources.Strings;

namespace UMappe.Services.Localization
{
    /// <inheritdoc />
    public class LanguageUpdater : ILanguageUpdater, INotifyPropertyChanged
    {

        public LanguageUpdater()
        {
            _resourceManager = AppResources.ResourceManager;
            // Starts with the device UI culture. Settings.Language is not read here, so a stored
            // choice applies only after SetCultureInfo.
            _cultureInfo = CultureInfo.CurrentUICulture;
        }

        private readonly ResourceManager _resourceManager;

        private CultureInfo _cultureInfo;

        #region Public

        /// <summary>
        /// Returns a localized string
        /// </summary>
        /// <returns></returns>
        public string GetString(string resourceName)
        {
            // Returns null when resourceName has no entry.
            return _resourceManager?.GetString(resourceName, _cultureInfo);
        }

        /// <summary>
        /// Returns a localized string
        /// </summary>
        public string this[string key] => GetString(key);

        /// <summary>
        /// Sets the culture info and notifies all property changed listeners
        /// </summary>
        /// <param name="cultureInfo"></param>
        public void SetCultureInfo(CultureInfo cultureInfo)
        {
            // A null culture throws at the Name access below after _cultureInfo is already
            // replaced, and no notification is raised.
            _cultureInfo = cultureInfo;
            Settings.Language = cultureInfo.Name;
            // A null property name means all properties changed, so every binding through the
            // indexer refreshes in the new language.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }

        #endregion

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
