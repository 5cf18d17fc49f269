/*
 * Code-behind that builds a content page from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LicenseTermsPage : UI.Controls.BaseContentPage
	{
		public LicenseTermsPage ()
		{
			// Loads the XAML-declared elements; without this call the page shows nothing.
			this.InitializeComponent ();
		}
	}
}
