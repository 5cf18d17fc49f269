/*
 * Code-behind for a settings page built on a shared base page.
 */
using UMappe.UI.Controls;

namespace UMappe.Views
{
    public partial class SettingsPage : BaseContentPage
    {
        public SettingsPage()
        {
            // Creates the XAML-declared controls and assigns the named element fields.
            InitializeComponent();
        }
    }
}
