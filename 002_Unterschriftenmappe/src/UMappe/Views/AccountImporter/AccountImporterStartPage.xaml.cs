/*
 * Builds the page from its XAML, then turns on the navigation bar and back button with a localized
 * title.
 */
using UMappe.UI.Controls;
using Xamarin.Forms;
using UMappe.Localisation;

namespace UMappe.Views.AccountImporter
{
    public partial class AccountImporterStartPage : BaseContentPage
    {
        public AccountImporterStartPage()
        {
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, true);
            NavigationPage.SetHasNavigationBar(this, true);

            // Xamarin.Forms shows this title on the back button of pages pushed on top of this
            // one.
            NavigationPage.SetBackButtonTitle(this, Startpage.BackButtonTitle);

        }

    }
}
