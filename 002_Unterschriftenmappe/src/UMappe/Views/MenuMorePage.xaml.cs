/*
 * Code-behind for a XAML page; its constructor only loads the page's compiled markup.
 */
using UMappe.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuMorePage : UI.Controls.BaseContentPage
    {
        public MenuMorePage()
        {
			// Builds the controls declared in the XAML; without this call the page shows nothing.
			InitializeComponent();
        }
    }
}
