using UMappe.Entities;
using UMappe.Navigation;

namespace UMappe.ViewModels.Orders
{
    public partial class OrdersPageViewModel
    {
        /// <summary>
        /// Shows the details of the order tapped in the list (the command parameter).
        /// </summary>
        private void OnShowDetails(object parameter)
        {
            if (parameter is BankOrderEntity order)
            {
                NavigationService.NavigateToOrderDetailsPage(order);
            }
        }
    }
}
