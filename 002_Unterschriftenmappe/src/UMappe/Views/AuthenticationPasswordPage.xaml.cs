/*
 * Page code-behind whose constructor only builds its XAML-declared layout.
 */
namespace UMappe.Views
{
	public partial class AuthenticationPasswordPage : UMappe.UI.Controls.BaseContentPage
	{
		public AuthenticationPasswordPage()
		{
			// Generated method that creates the controls declared in XAML.
			this.InitializeComponent();
		}
	}
}
