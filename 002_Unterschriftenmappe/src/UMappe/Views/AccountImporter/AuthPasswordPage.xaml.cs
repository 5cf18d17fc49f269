/*
 * Builds a XAML-defined page that, each time it appears, removes every toolbar item on Android and
 * then puts keyboard focus on the password entry.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UMappe.Extensions;
using UMappe.UI.Controls;

namespace UMappe.Views.AccountImporter
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthPasswordPage : BaseContentPage
    {
        public AuthPasswordPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                this.ToolbarItems.Clear();
            }
            base.OnAppearing();

            // Runs after the base appearing logic, so the cursor lands in the password field
            // whenever the page is shown.
            passwordEntry.Focus();
        }
    }
}
