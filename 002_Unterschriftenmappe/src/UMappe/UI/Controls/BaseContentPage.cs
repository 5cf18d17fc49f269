/*
 * Base page using the BackgroundLight app resource as background, or light gray if it is absent,
 * with its back-button title localized via the "back" key.
 */
using Prism;
using Prism.Ioc;
using UMappe.Services.Localization;
using Xamarin.Forms;

namespace UMappe.UI.Controls
{
	public class BaseContentPage : ContentPage
	{
		public BaseContentPage()
		{
			BackgroundColor = Application.Current.Resources.TryGetValue("BackgroundLight", out object light)
				? (Color)light
				: Color.LightGray;

			NavigationPage.SetBackButtonTitle(this, PrismApplicationBase.Current.Container.Resolve<ILanguageUpdater>()["back"]);
		}
	}
}
