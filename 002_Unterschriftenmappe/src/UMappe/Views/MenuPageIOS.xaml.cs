/*
 * Tabbed page whose constructor only builds its XAML-declared content.
 */
using Xamarin.Forms;
using UMappe.Extensions;

namespace UMappe.Views
{
    public partial class MenuPageIOS : TabbedPage
    {
        public MenuPageIOS()
        {
            // Must run first, or the XAML-declared children stay unset.
            InitializeComponent();
        }
    }
}
