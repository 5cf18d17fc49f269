/*
 * Wraps Prism page navigation so that most moves to a named route also record a page view through
 * MatomoTracker. Each public method picks a route constant from Pages, for two of them by an iOS
 * flag, and passes it with optional key/value parameters to one of two NavigateAsyncWithTracking
 * overloads. Those overloads start tracking on a background task and then start navigation,
 * awaiting neither. Tracking cuts the route down to a short page name, and its failures only reach
 * the trace log. No state is shared between calls.
 */
using Prism.Navigation;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using UMappe.Helpers;

namespace UMappe.Navigation
{
    /// <summary>
    /// Extension methods to <see cref="INavigationService"/>, they provide the RelativePath
    /// name for most pages to configure the navigation.
    /// </summary>
    public static class NavigationServiceExtensionMethods
    {
        /// <summary>
        /// Turns a navigation route into the page name sent to the tracker. The caller gets control
        /// back at once and navigation never waits for or depends on tracking.
        /// </summary>
        private static void SetNavigationTracking(string webViewUrl)
        {
            // The task is started and not awaited, so a slow or failing tracker call cannot delay
            // the page change. Its completion is not observed anywhere.
            Task.Run(async () =>
            {
                try
                {
                    // Routes that match neither rule below are reported exactly as passed in.
                    string trackingPage = webViewUrl;
                    // A query-style route keeps only the text after its last '=', so
                    // "Main?page=Settings" is reported as "Settings". This rule wins even when the
                    // route also contains "-page".
                    if (webViewUrl.Contains("="))
                    {
                        trackingPage = webViewUrl.Substring(webViewUrl.LastIndexOf('=') + 1);
                    }
                    else if (webViewUrl.Contains("-page") || webViewUrl.Contains(Pages.FKPInitialImport))
                    {
                        // Keeps the last path segment, so "Nav/settings-page" is reported as
                        // "settings-page". The "-page" test is case-sensitive, so "-Page" does not
                        // match. If there is no '/', LastIndexOf gives -1 and the whole string is
                        // kept.
                        trackingPage = webViewUrl.Substring(webViewUrl.LastIndexOf('/') + 1);
                    }

                    // Runs inside the try block, so a failed tracking call is logged like any
                    // other error here.
                    await MatomoTracker.TrackPageViewAsync(trackingPage);
                }
                catch (Exception e)
                {
                    // Every exception is caught here, including the one Contains throws for a null
                    // route, so tracking errors never reach the caller or the navigation.
                    Trace.TraceError("Page tracking failed: {0}", e.Message);
                }
            });
        }

        /// <summary>
        /// Tracking is started before navigation so both use the same route string. NavigateAsync
        /// returns a task that is discarded, so callers cannot await the page change or see whether
        /// it failed. With a single route argument, C# picks this overload over the params overload
        /// below.
        /// </summary>
        public static void NavigateAsyncWithTracking(this INavigationService navigationService, string page)
        {
            SetNavigationTracking(page);
            navigationService.NavigateAsync(page);
        }

        /// <summary>
        /// Used by the public methods that forward key/value pairs. A call that passes no pairs
        /// arrives with an empty array, not null, so it still takes the parameter branch.
        /// </summary>
        private static void NavigateAsyncWithTracking(this INavigationService navigationService, string page, params (string Key, object Value)[] parameters)
        {
            SetNavigationTracking(page);
            // The null check only helps when a caller passes null explicitly. In that case
            // navigation falls back to the plain route without parameters.
            if (parameters != null)
            {
                // Calls Prism's key/value tuple overload through its static class, so the pairs
                // reach the target page as navigation parameters. As in the plain overload, the
                // returned task is not awaited.
                INavigationServiceExtensions.NavigateAsync(navigationService, page, parameters);
            }
            else
            {
                navigationService.NavigateAsync(page);
            }
        }
        
        #region GeneralPage

        /// <summary>
        /// Akzeptiert Benutzername und Passwort
        /// </summary>
        public static void NavigateToLoginPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.Login);
        }

        /// <summary>
        /// Startseite der Applikation
        /// </summary>
        public static void NavigateToStartPage(this INavigationService navigationService, bool iOS)
        {
            // The iOS flag chooses between two separate start routes. The tracked page name comes
            // from whichever route is chosen, so each platform can be reported under its own name.
            navigationService.NavigateAsyncWithTracking(iOS ? Pages.StartIOS : Pages.Start);
        }

        /// <summary>
        /// Bank-Konten, dieser Pfad hängt von der Plattform ab
        /// </summary>
        public static void NavigateToBankAccountsPage(this INavigationService navigationService, bool iOS)
        {
            // Same platform switch as the start page. Callers must pass the flag themselves;
            // nothing here detects the platform.
            navigationService.NavigateAsyncWithTracking(iOS ? Pages.BankAccountIOS : Pages.BankAccount);
        }

        // Einstellungs-Seiten
        /// <summary>
        /// Kontakt und Informationen Seite
        /// </summary>
        public static void NavigateToContactAndInformationPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.ContactAndInformation);
        }

        /// <summary>
        /// Einstellungen
        /// </summary>
        public static void NavigateToSettingsPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.Settings);
        }

        /// <summary>
        /// Kontakt
        /// </summary>
        public static void NavigateToContactPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.ContactPage);
        }

        /// <summary>
        /// Datenschutz
        /// </summary>
        public static void NavigateToPrivacyPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.PrivacyPage);
        }

        /// <summary>
        /// Datenschutz Erklärung
        /// </summary>
        public static void NavigateToPrivacyStatementPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.PrivacyStatementPage);
        }

        /// <summary>
        /// Lizenzbedingungen Seite
        /// </summary>
        public static void NavigateToLicenseTermsPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.LicenseTermsPage);
        }

        /// <summary>
        /// Versionshistorie
        /// </summary>
        public static void NavigateToVersionHistoryPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.VersionHistoryPage);
        }

        /// <summary>
        /// Impressum
        /// </summary>
        public static void NavigateToImprintPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.ImprintPage);
        }

        /// <summary>
        /// Firmenkundenportal
        /// </summary>
        public static void NavigateToFirmenkundenportalPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.Firmenkundenportal);
        }

        /// <summary>
        /// AppPasswordPage
        /// </summary>
        public static void NavigateToAppPasswordPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.AppPasswordPage);
        }

        /// <summary>
        /// AutomaticLogoutPage
        /// </summary>
        public static void NavigateToAutomaticLogoutPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.AutomaticLogoutPage);
        }
        
        /// <summary>
        /// AuthenticationPasswordPage
        /// </summary>
        public static void NavigateToAuthenticationPasswordPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.AuthenticationPasswordPage);
        }

        /// <summary>
        /// LanguagePage
        /// </summary>
        public static void NavigateToLanguagePage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.LanguagePage);
        }

        /// <summary>
        /// LicensePage
        /// </summary>
        public static void NavigateToLicensePage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.LicensePage);
        }

        //License Setting Pages
        /// <summary>
        /// ExportPage
        /// </summary>
        public static void NavigateToExportPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.ExportPage);
        }

        /// <summary>
        /// Mitgliedschaft PDF erwerben
        /// </summary>
        public static void NavigateToBuyLicensePage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.BuyLicensePage);
        }

        //License Charge Pages
        public static void NavigateToOrderDetailsPage(this INavigationService navigationService, object order)
        {
            // nameof makes the parameter key the literal "order". The receiving page must read
            // that key, so renaming the method parameter silently changes the key it has to look
            // for.
            navigationService.NavigateAsyncWithTracking(Pages.OrderDetailsPage, (nameof(order), order));
        }
        #endregion

        #region AccountImporter

        /// <summary>
        /// AccountImporterStart
        /// </summary>
        public static void NavigateToAccountImporterPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.AccountImporter);
        }

        public static void NavigateToAccountImporterQRCodeScanPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.AccountImporterQRCodeScan);
        }

        /// <summary>
        /// AccountImporterImport
        /// </summary>
        public static void NavigateToAccountImporterImportPasswordPage(this INavigationService navigationService, params (string Key, object Value)[] parameters)
        {
            // Parameters are forwarded unchanged. Calling this without pairs still navigates
            // through Prism's parameter overload with an empty set.
            navigationService.NavigateAsyncWithTracking(Pages.AccountImporterImportPassword, parameters);
        }

        /// <summary>
        /// AccountImporterSignPassword
        /// </summary>
        public static void NavigateToAccountImporterSignPasswordPage(this INavigationService navigationService, params (string Key, object Value)[] parameters)
        {
            navigationService.NavigateAsyncWithTracking(Pages.AccountImporterSignPassword, parameters);
        }

        public static void NavigateToAccountImporterFinishedPage(this INavigationService navigationService, params (string Key, object Value)[] parameters)
        {
            // Ends the importer sequence. The forwarded pairs are the only way data from earlier
            // importer pages reaches this one, because this class keeps nothing between calls.
            navigationService.NavigateAsyncWithTracking(Pages.AccountImporterFinished, parameters);
        }
        #endregion
        #region AccountCreatorAndMigrator

        public static void NavigateToSFirmVideoPage(this INavigationService navigationService)
        {
            // Parameterless route. Its tracked name follows the same '=' or '-page' rules as every
            // other tracked route.
            navigationService.NavigateAsyncWithTracking(Pages.SFirmVideoPage);
        }

        // SBM
        public static void NavigateToSMBVideoPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.SMBVideoPage);
        }

        public static void NavigateToAccountCreatorAccessParametesPage(this INavigationService navigationService)
        {
            navigationService.NavigateAsyncWithTracking(Pages.AccountCreatorAccessParametersPage);
        }

        public static void NavigateToAccountCreatorDetailsPage(this INavigationService navigationService, params (string Key, object Value)[] parameters)
        {
            // Forwards caller-supplied pairs, which become the details page's navigation
            // parameters.
            navigationService.NavigateAsyncWithTracking(Pages.AccountCreatorDetailsPage, parameters);
        }

        public static void NavigateToAuthPasswordPage(this INavigationService navigationService, params (string Key, object Value)[] parameters)
        {
            navigationService.NavigateAsyncWithTracking(Pages.AuthPasswordPage, parameters);
        }

        public static void NavigateToSignPasswordPage(this INavigationService navigationService, params (string Key, object Value)[] parameters)
        {
            // Unlike its neighbours, this goes straight to Prism's tuple overload without calling
            // SetNavigationTracking, so no page view is recorded for this route. Explicit null
            // parameters are also passed through instead of falling back to plain navigation.
            INavigationServiceExtensions.NavigateAsync(navigationService, Pages.SignPasswordPage, parameters);
        }

        /// <summary>
        /// Eröffnungsassistent - Init Seite
        /// </summary>
        public static void NavigateToAccountCreatorInitPage(this INavigationService navigationService, params (string Key, object Value)[] parameters)
        {
            navigationService.NavigateAsyncWithTracking(Pages.AccountCreatorInitPage, parameters);
        }

        /// <summary>
        /// Kommt nach der Datenvalidierung bei erfoglreicher Validierung (Warnung wenn nicht bestanden) oder Server-initiator
        /// Hochgeladene Unterlagen
        /// </summary>
        public static void NavigateToAccountMigratorStartPage(this INavigationService navigationService, params (string Key, object Value)[] parameters)
        {
            // Forwards caller-supplied pairs to the migrator start route. The pairs must match the
            // keys that page reads.
            navigationService.NavigateAsyncWithTracking(Pages.AccountMigratorStartPage, parameters);
        }

        public static void NavigateToFKPImportBankKeysConfirmationNeededDetailsPage(this INavigationService navigationService)
        {
            // Opens this route without parameters. As with every tracked call, the reported name
            // is cut from the route string, so renaming the constant in Pages changes what the
            // tracker receives.
            navigationService.NavigateAsyncWithTracking(Pages.FKPImportBankKeysConfiramtionNeededPage);
        }
        #endregion
    }
}
