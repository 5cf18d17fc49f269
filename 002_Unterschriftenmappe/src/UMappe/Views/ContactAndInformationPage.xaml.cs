/*
 * Xamarin.Forms page whose constructor only builds its XAML-declared layout.
 */
using UMappe.UI.Controls;
using Xamarin.Forms;

namespace UMappe.Views
{
    public partial class ContactAndInformationPage : BaseContentPage
    {
        public ContactAndInformationPage()
        {
            InitializeComponent();
        }
    }
}
