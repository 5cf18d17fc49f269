/*
 * Shows a page of bank accounts: the constructor builds the XAML layout and gives the list a cell
 * template built in code. Each time the page appears, it clears toolbar items on non-Android
 * platforms and then hands the appearance to the view model if one is bound. The radial menu's
 * open and close handlers swap the overflow icon image, on Android only.
 */
using Xamarin.Forms;
using Syncfusion.SfPopupLayout.XForms;
using Xamarin.Forms.Xaml;
using UMappe.UI.Controls;
using UMappe.ViewModels;

namespace UMappe.Views
{
    public partial class BankAccountsPage : CustomToolbarPage
    {
        private Icon _overflowButton;

        public BankAccountsPage()
        {
            InitializeComponent();
            // the account cell of the list (compiled template in BankAccountsPage.xaml.cs)
            BankAccountsListView.ItemTemplate = new DataTemplate(() => new AccountCellTemplate().CreateCell());
        }

        protected override void OnAppearing()
        {
            // Initialize toolbaritems everytime (When coming back from a child page the toolbaritems are cleared)
            if (Device.RuntimePlatform != Device.Android)
            {
                ToolbarItems?.Clear();
            }
            // Only a BankAccountsPageViewModel binding context is notified; a null or other
            // context is skipped.
            if (BindingContext is BankAccountsPageViewModel viewModel)
            {
                viewModel.OnAppearing();
            }
            base.OnAppearing();
        }
        #region SimpliMenu GestureToggle Events

        private void MenuChipRadialMenu_Opened(object sender, Syncfusion.SfRadialMenu.XForms.OpenedEventArgs e)
        {
            // Both menu handlers return early off Android or while no overflow button is set, so
            // the Source assignment never runs on null.
            if (Device.RuntimePlatform != Device.Android || _overflowButton == null)
            {
                return;
            }
            // Opening shows the expand arrows, and closing restores the contract arrows.
            _overflowButton.Source = ImageSource.FromFile("ArrowsExpand.svg");
        }

        private void MenuChipRadialMenu_Closed(object sender, Syncfusion.SfRadialMenu.XForms.ClosedEventArgs e)
        {
            if (Device.RuntimePlatform != Device.Android || _overflowButton == null)
            {
                return;
            }
            _overflowButton.Source = ImageSource.FromFile("ArrowsContract.svg");
        }

        #endregion
    }
}
