/*
 * Grid view that loads its XAML layout and shows the contained popup as soon as it is constructed.
 */
using Syncfusion.XForms.PopupLayout;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AuthPasswordDialog : Grid
    {
        public AuthPasswordDialog()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates popupLayout from the XAML.
            popupLayout.Show(false);
        }
    }
}
