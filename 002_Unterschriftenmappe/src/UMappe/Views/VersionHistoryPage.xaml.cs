/*
 * A page whose whole layout comes from compiled XAML; its constructor just loads that markup and
 * adds no logic.
 */
using UMappe.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VersionHistoryPage
    {
        public VersionHistoryPage()
        {
            InitializeComponent();
        }
    }
}
