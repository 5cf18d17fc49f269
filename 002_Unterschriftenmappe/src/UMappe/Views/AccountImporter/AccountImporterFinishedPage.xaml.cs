/*
 * Loads the page's XAML, then shows the navigation bar without a back button and sets a localized
 * back-button title.
 */
using Xamarin.Forms;
using UMappe.UI.Controls;
using Xamarin.Forms.Xaml;

namespace UMappe.Views.AccountImporter
{
    [XamlFilePath("Views/BankAccounts/AccountImporter/AccountImporterFinishedPage.xaml")]
    public partial class AccountImporterFinishedPage : BaseContentPage
    {
        public AccountImporterFinishedPage()
		{
			InitializeComponent ();
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, false);
            // In Xamarin.Forms, this title appears on the back button of pages pushed on top of
            // this one, not on this page.
            NavigationPage.SetBackButtonTitle(this, LocalizationResourceManager.Instance["BackButton"]);
		}
    }
}
