/*
 * Builds the text for the contact page from localized strings and the stored license, and sets a
 * footer text alongside it. Reading CText resets FooterText to the localized footer on every read
 * and may then clear it, so the footer shown depends on CText having been read. Change events from
 * the language updater are re-raised on this view model by the base class.
 */
#region Usings

#region System

using System;

#endregion

#region Prism

using Prism.Navigation;

#endregion

#region Unterschriftenmappe

using UMappe.Entities;
using UMappe.Services.Localization;
using UMappe.Helpers;

#endregion

#endregion

#region Namespace

namespace UMappe.ViewModels
{
    public class ContactPageViewModel : BaseViewModel
    {
        #region Constructor

        public ContactPageViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater)
            : base(navigationService, languageUpdater)
        {
            _languageUpdater = languageUpdater;
        }

        #endregion
        #region Members

        private string _footerText;

        private readonly ILanguageUpdater _languageUpdater;

        #endregion
        #region Properties

        #region Public

        /// <summary>
        /// Starts with the default contact text and footer and returns them when there is no
        /// license. Types 4 or 5 switch to a fixed localized text and keep the footer. Types 2 or 3
        /// use the license's own contact text and phone, but only when both are non-empty. Any
        /// other type keeps the default.
        /// </summary>
        public string CText
        {
            get
            {
                License license = Settings.License;

                string text = _languageUpdater["contactUMappeText"];
                // This getter has a side effect: it sets FooterText, which raises a FooterText
                // change notification on each read of CText.
                FooterText = _languageUpdater["contactUMappeFooter"];

                if (license == null)
                {
                    return text;
                }

                if (license.Type == 4 || license.Type == 5)
                {
                    text = _languageUpdater["contactTreasury"];
                }
                else if (license.Type == 2 || license.Type == 3)
                {
                    // For example, Phone "123" with an empty ContactText makes this true, so the
                    // fixed localized text is used instead.
                    bool flag2 = string.IsNullOrEmpty(license.Phone) || string.IsNullOrEmpty(license.ContactText);

                    if (flag2)
                    {
                        text = _languageUpdater["contactSparkasse"];
                    }
                    else
                    {
                        // ContactText "Call us" and Phone "123" give "Call us. 123", and the
                        // footer is emptied.
                        text = license.ContactText + ". " + license.Phone;
                        FooterText = string.Empty;
                    }
                }

                return text;
            }
        }

        /// <summary>
        /// Updatefunktion für Footer
        /// </summary>
        public string FooterText
        {
            get => _footerText;
            set
            {
                _footerText = value;

                RaisePropertyChanged(nameof(FooterText));
            }
        }

        #endregion

        #endregion
    }
}

#endregion
