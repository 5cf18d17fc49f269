using System.ComponentModel;
using System.Globalization;

namespace UMappe.Services.Localization
{
    /// <summary>
    /// Texts of the app in the chosen language.
    /// </summary>
    public interface ILanguageUpdater : INotifyPropertyChanged
    {
        string GetString(string resourceName);
        string this[string key] { get; }
        void SetCultureInfo(CultureInfo cultureInfo);
    }
}
