/*
 * Code-behind for a XAML-compiled resource dictionary, filled from its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Resources.Styles
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Styles : ResourceDictionary
	{
		public Styles()
		{
			// The dictionary holds no entries until this call runs.
			InitializeComponent();
		}
	}
}
