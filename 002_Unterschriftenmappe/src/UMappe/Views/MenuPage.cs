/*
 * Builds a master-detail page from its XAML markup, showing master and detail side by side in
 * portrait.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
    public partial class MenuPage : MasterDetailPage
    {
        public MenuPage ()
        {
            this.InitializeComponent ();
            // Set after InitializeComponent, so it overrides any MasterBehavior given in XAML.
            MasterBehavior = MasterBehavior.SplitOnPortrait;
        }
    }
}
