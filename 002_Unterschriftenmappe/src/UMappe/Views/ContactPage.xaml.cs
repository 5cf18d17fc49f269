/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactPage : UMappe.UI.Controls.BaseContentPage
    {
        public ContactPage()
        { 
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
