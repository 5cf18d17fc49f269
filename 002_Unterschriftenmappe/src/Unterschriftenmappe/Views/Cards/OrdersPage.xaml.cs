using UMappe.UI.Controls;
using UMappe.ViewModels.Orders;

namespace UMappe.Views
{
    public partial class OrdersPage : BaseContentPage
    {
        public OrdersPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (this.BindingContext is OrdersPageViewModel AccountsPageViewModel)
            {
                AccountsPageViewModel.OnAppearing();
                AccountsPageViewModel.ScrollToLastSelectedItem = ScrollToLastSelectedItem;
            }
        }
    }
}
