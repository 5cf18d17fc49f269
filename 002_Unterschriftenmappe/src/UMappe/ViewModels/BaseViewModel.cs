#region Usings

using System.ComponentModel;

using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;

using UMappe.Services.Localization;


#endregion


namespace UMappe.ViewModels
{
    /// <summary>
    ///     Basisklasse für alle ViewModels
    /// </summary>
    public class BaseViewModel : BindableBase, INavigationAware, INavigatedAware
    {
        #region Properties

        protected INavigationService NavigationService { get; }

        #endregion
        #region Constructor

        #region Protected

        /// <summary>
        ///     Konstruktor für das BasisViewModel
        /// </summary>
        /// <param name="navigationService">Der Navigationsservice</param>
        /// <param name="languageUpdater">Der LanguageUpdater</param>
        protected BaseViewModel(INavigationService navigationService, ILanguageUpdater languageUpdater)
        {
            NavigationService = navigationService;

            // Every property change of the language updater is re-raised here under the same name,
            // so bindings on localized properties refresh after a language switch.
            languageUpdater.PropertyChanged += OnLanguageChanged;
        }

        #endregion

        #endregion
        #region Methods

        #region Public

        /// <summary>
        /// Funktion, wenn wir von der Seite heruntergehen
        /// </summary>
        /// <param name="parameters">Die Parameter</param>
        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Funktion, wenn wir auf diese Seite navigieren
        /// </summary>
        /// <param name="parameters">Die Navigationsparameter</param>
        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        #endregion

        #region Private

        private void OnLanguageChanged(object sender, PropertyChangedEventArgs e)
        {
            // The event args are passed on unchanged, so subscribers see the property name the
            // language updater raised, not one of this view model.
            OnPropertyChanged(e);
        }

        #endregion

        #endregion
    }
}
