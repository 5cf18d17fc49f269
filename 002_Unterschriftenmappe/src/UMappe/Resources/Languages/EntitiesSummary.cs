using System.Globalization;
using UMappe.Helpers;
using UMappe.Resources.Strings;

namespace UMappe.Resources.Languages
{
    /// <summary>
    /// Texts of the storage statistics on the settings page, and keys of the language names.
    /// </summary>
    public static class EntitiesSummary
    {
        public const string English = "English";
        public const string German = "German";
        public const string Okay = "Ok";

        public static string Headline => Text(nameof(EntitiesSummary) + "_" + nameof(Headline));
        public static string Size => Text(nameof(EntitiesSummary) + "_" + nameof(Size));
        public static string Account => Text(nameof(EntitiesSummary) + "_" + nameof(Account));
        public static string BankCode => Text(nameof(EntitiesSummary) + "_" + nameof(BankCode));
        public static string Order => Text(nameof(EntitiesSummary) + "_" + nameof(Order));
        public static string PushItem => Text(nameof(EntitiesSummary) + "_" + nameof(PushItem));
        public static string Pick => Text(nameof(EntitiesSummary) + "_" + nameof(Pick));

        /// <summary>The text in the app's chosen language (the language updater keeps it in Settings.Language), as App.OnInitialized takes it.</summary>
        private static string Text(string key) =>
            AppResources.ResourceManager.GetString(key, CultureInfo.GetCultureInfo(Settings.Language ?? CultureInfo.CurrentUICulture.Name));
    }
}
