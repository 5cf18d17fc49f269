/*
 * Loads the page's XAML markup, then stores two elements looked up by name in that markup into
 * fields.
 */
using Prism.Events;
using Prism.Navigation;
using UMappe.Services.FKP;
using UMappe.ViewModels.Orders;
using Xamarin.Essentials;
using UMappe.UI.Controls;
using Syncfusion.ListView.XForms;
using UMappe.Services.FKP.CreateFKP;
using UMappe.Services.FKP.Models;
using Syncfusion.Pdf;
using UMappe.Services.General;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UMappe.ViewModels;
using UMappe.Models;
using UMappe.Views.Orders.Subviews;

namespace UMappe.Views
{
    public partial class OrdersPage : BaseContentPage
	{
        /// <summary>
        /// The lookups must follow LoadFromXaml, because the named elements only exist once the
        /// markup has been loaded.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadFromXaml(typeof(OrdersPage));

            f = this.FindByName<BaseContentPage>("mainBaseContentPage");
            g = this.FindByName<SfListView>("listView");
        }
	}
}
