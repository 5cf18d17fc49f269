/*
 * Code-behind page whose constructor only loads the layout declared in its XAML markup.
 */
using UMappe.UI.Controls;

namespace UMappe.Views
{
    public partial class AutomaticLogoutPage : BaseContentPage
    {
        public AutomaticLogoutPage()
        {
            InitializeComponent();
        }
    }
}
