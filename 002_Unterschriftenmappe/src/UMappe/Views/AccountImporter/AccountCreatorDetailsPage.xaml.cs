/*
 * Builds the page from its XAML layout and, on iOS only, removes every toolbar item whenever the
 * page appears.
 */
namespace UMappe.Views.AccountImporter
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

	public partial class AccountCreatorDetailsPage 
	{
		public AccountCreatorDetailsPage () {
			InitializeComponent ();
		}

        protected override void OnAppearing()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // This runs on every appearance, so items added again later are removed again.
                ToolbarItems.Clear();
            }
            base.OnAppearing();
        }

	}
}
