/*
 * Configures a page whose navigation bar shows a back button, and each time the page appears it
 * removes toolbar items on iOS and puts focus on the Password field.
 */
using UMappe.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views.AccountImporter
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountImporterImportPasswordPage : BaseContentPage
    {
        public AccountImporterImportPasswordPage()
        {
            InitializeComponent();
            // The empty title sets the text of the back button shown on pages pushed on top of
            // this one.
            NavigationPage.SetBackButtonTitle(this, "");
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, true);
        }

        protected override void OnAppearing()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                ToolbarItems.Clear();
            }

            base.OnAppearing();
            // Focus is requested after base.OnAppearing has run.
            Password.Focus();
        }
    }
}
