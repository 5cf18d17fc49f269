/*
 * A page derived from BaseContentPage whose XAML is compiled at build time; its constructor only
 * loads that markup.
 */
using UMappe.UI.Controls;
using UMappe.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class FirmenkundenportalPage : BaseContentPage
    {
        public FirmenkundenportalPage ()
        {
            // Builds the controls declared in the paired XAML, so named elements exist only after
            // this call.
            InitializeComponent ();
        }
    }
}
