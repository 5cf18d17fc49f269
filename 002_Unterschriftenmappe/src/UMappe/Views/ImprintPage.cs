/*
 * Page whose content is defined entirely in its XAML markup, with no code-side logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
    public partial class ImprintPage : global::UMappe.UI.Controls.BaseContentPage
    {
        public ImprintPage ()
        {
            // Loads the XAML-defined layout, so named controls exist only after this call.
            InitializeComponent ();
        }
    }
}
