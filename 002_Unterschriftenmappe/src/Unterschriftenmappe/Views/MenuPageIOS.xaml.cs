using Xamarin.Forms;
using UMappe.Extensions;
using UMappe.Views.Orders;

namespace UMappe.Views
{
    public partial class MenuPageIOS : TabbedPage
    {
        public MenuPageIOS()
        {
            InitializeComponent();
        }
    }
}
