/*
 * Code-behind for a XAML-compiled login page derived from BaseContentPage, which builds its markup
 * on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Syncfusion.XForms.Graphics;

using Prism.Navigation;

namespace UMappe.Views.Security
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : UI.Controls.BaseContentPage
    {
        /// <summary>
        /// InitializeComponent creates the controls declared in the XAML; without it the page shows
        /// nothing.
        /// </summary>
        public LoginPage() => this.InitializeComponent();
    }
}
