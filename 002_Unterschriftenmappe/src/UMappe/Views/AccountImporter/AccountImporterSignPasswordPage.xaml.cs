/*
 * Code-behind that loads the XAML page, shows a navigation bar with a back button, and on each
 * appearance clears Android toolbar items and focuses the password field.
 */
using UMappe.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// ReSharper disable once CheckNamespace
namespace UMappe.Views.AccountImporter
{
    [XamlFilePath("Views/BankAccounts/AccountImporter/AccountImporterSignPasswordPage.xaml")]
    public partial class AccountImporterSignPasswordPage : BaseContentPage
    {
        public AccountImporterSignPasswordPage()
        {
            InitializeComponent();
            NavigationPage.SetHasBackButton(this, true);
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetBackButtonTitle(this, "");
        }
        protected override void OnAppearing()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                // Only Android loses its toolbar items, again on every appearance; other platforms
                // keep them.
                ToolbarItems.Clear();
            }

            base.OnAppearing();
            // Focus is requested only after the base handler has run.
            PasswordField.Focus();
        }
    }
}
