/*
 * Page code-behind that loads its compiled XAML and, on iOS only, removes every toolbar item each
 * time the page appears, before the base appearing logic runs.
 */
using Prism.Navigation;
using UMappe.Extensions;
using UMappe.Services.FKP.Models;
using UMappe.UI.Controls;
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
            // Other platforms keep their toolbar items, and the clearing repeats on every
            // appearance.
            if(Device.RuntimePlatform == Device.iOS)
            {
                ToolbarItems.Clear();
            }
            
            base.OnAppearing();
        }
    }
}
