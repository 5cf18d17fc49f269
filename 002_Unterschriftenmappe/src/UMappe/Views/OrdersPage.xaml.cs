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

        /// <summary>
        /// Called by the view model after it has restored the selection of the orders (after a refresh): the list keeps
        /// its scroll position, so the order selected last stays where the user left it.
        /// </summary>
        private void ScrollToLastSelectedItem()
        {
        }
    }
}
