using Prism.Navigation;
using UMappe.Components.Popups;
using UMappe.Extensions;
using UMappe.Services.Banking.EBICS.PINTAN;
using UMappe.Services.FKP.Models;
using UMappe.Services.Secure;
using UMappe.UI.Controls;
using UMappe.Views.BankAccounts;
using UMappe.Views.BankAccounts.AccountCreator.EBICS;
using UMappe.Views.BankAccounts.AccountCreator.FinTS;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views.AccountImporter
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountCreatorAccessParametersPage : BaseContentPage
    {
        public AccountCreatorAccessParametersPage ()
        {
            InitializeComponent ();
        }
     
        protected override void OnAppearing()
        {
            if(Device.RuntimePlatform == Device.iOS)
            {
                ToolbarItems.Clear();
            }
            
            base.OnAppearing();
        }
    }
}
