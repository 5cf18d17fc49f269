using Prism.Ioc;
using UMappe.Services.Localization;

namespace UMappe
{
    /// <summary>
    /// Gives code without a view model the app's LanguageUpdater.
    /// </summary>
    public static class LocalizationResourceManager
    {
        public static ILanguageUpdater Instance => Prism.PrismApplicationBase.Current.Container.Resolve<ILanguageUpdater>();
    }
}
