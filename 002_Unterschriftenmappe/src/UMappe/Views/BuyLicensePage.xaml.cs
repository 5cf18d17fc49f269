/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BuyLicensePage : UMappe.UI.Controls.BaseContentPage
    {
        public BuyLicensePage()
        {
            // Builds the elements declared in the paired XAML; they exist only after this call.
            InitializeComponent();
        }
    }
}
