/*
 * Builds a navigation page without a back button and, on iOS only, empties its toolbar items every
 * time it appears, before the base appearing logic runs.
 */
using UMappe.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views.AccountImporter
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountCreatorInitPage : BaseContentPage
    {
        public AccountCreatorInitPage()
        {
            InitializeComponent();
            // Hides the navigation bar's back button, so this page offers no return to the
            // previous page.
            NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                this.ToolbarItems.Clear();
            }

            base.OnAppearing();
        }
    }
}
