namespace UMappe.Views
{
    /// <summary>
    /// Page containing required functionality to change user password.
    /// </summary>
    public partial class ChangePasswordPage : UMappe.UI.Controls.BaseContentPage
    {
        public ChangePasswordPage()
        {
            // Loads the XAML markup; named controls stay null until this runs.
            this.InitializeComponent();
        }
    }
}
