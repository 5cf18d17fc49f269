/*
 * Xamarin.Forms page deriving from BaseContentPage, whose compiled XAML layout is loaded when
 * constructed.
 */
using UMappe.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPage : BaseContentPage
    {
        public PrivacyPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
