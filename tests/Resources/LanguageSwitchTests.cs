using System;
using System.Globalization;
using System.IO;
using UMappe.Helpers;
using UMappe.Services.Localization;
using Xunit;

namespace Unterschriftenmappe.Tests.Resources
{
    /// <summary>
    /// The language switch of the settings page: the LanguageUpdater reads the texts of the chosen language
    /// (German resources, English satellite) and tells the bound views to read them again.
    /// </summary>
    public class LanguageSwitchTests
    {
        [Fact]
        public void SwitchingTheLanguageChangesTheTexts()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PHONE_DATA_DIR")))
            {
                Environment.SetEnvironmentVariable("PHONE_DATA_DIR", Path.Combine(Path.GetTempPath(), "umappe-resources-phone-" + Environment.ProcessId));
            }
            var updater = new LanguageUpdater();
            int notifications = 0;
            updater.PropertyChanged += (sender, args) => notifications++;

            updater.SetCultureInfo(CultureInfo.GetCultureInfo("en"));
            Assert.Equal("Cancel", updater["Cancel"]);
            Assert.Equal("Back", updater["back"]);
            Assert.Equal("en", Settings.Language);

            updater.SetCultureInfo(CultureInfo.GetCultureInfo("de-DE"));
            Assert.Equal("Abbrechen", updater["Cancel"]);
            Assert.Equal("Zurück", updater["back"]);
            Assert.Equal(2, notifications);
        }
    }
}
