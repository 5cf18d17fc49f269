/*
 * Code-behind that builds this page's content from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
    public partial class ExportPage : UMappe.UI.Controls.BaseContentPage
    {
        public ExportPage()
        {
            // Loads the XAML-declared controls; without this call the page shows none of them.
            InitializeComponent();
        }
    }
}
