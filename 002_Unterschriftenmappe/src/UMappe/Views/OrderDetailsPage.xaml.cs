/*
 * Page that connects its view model's refresh event to the page's list view, so the view model can
 * request a list refresh without holding a reference to the control.
 */
using UMappe.UI.Controls;
using UMappe.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderDetailsPage : BaseContentPage
    {
        public OrderDetailsPage()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Prism sets the view model after the constructor
            if (BindingContext is OrderDetailsPageViewModel viewModel)
            {
                // Subscribing here rather than in the constructor is needed because the view model
                // only exists once the binding context is set.
                viewModel.RefreshListViewEvent += RefreshListView;
            }
        }

        /// <summary>
        /// Handler matching the event's signature; it passes all three values unchanged to the list
        /// view.
        /// </summary>
        void RefreshListView(int viewModelNumber, int visibleRow, bool isFormatted)
        {
            listView.RefreshListViewItem(viewModelNumber, visibleRow, isFormatted);
        }
    }
}
