/*
 * Grid-based dialog that builds its XAML layout, then calls Show(false) on popupLayout.
 */
using Xamarin.Forms;

namespace UMappe.Dialogs
{
    public partial class SignPasswordDialog : Grid
    {
        public SignPasswordDialog ()
        {
            InitializeComponent ();
            // Must follow InitializeComponent, which assigns the popupLayout field.
            popupLayout.Show (false);
        }
    }
}
