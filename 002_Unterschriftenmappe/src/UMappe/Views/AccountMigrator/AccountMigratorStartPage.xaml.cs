using UMappe.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views.AccountMigrator
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountMigratorStartPage : BaseContentPage
    {
        public AccountMigratorStartPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                ToolbarItems.Clear();
            }

            base.OnAppearing();
        }
    }
}
