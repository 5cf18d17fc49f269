/*
 * Code-behind for a page whose constructor builds its controls from the matching XAML markup.
 */
using UMappe.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
    public partial class LicensePage : BaseContentPage
    {
        public LicensePage()
        {
            InitializeComponent();
        }
    }
}
