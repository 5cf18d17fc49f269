using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace UMappe.Behaviors
{
    /// <summary>
    /// Makes the tapped item of an <see cref="SfListView"/> its selected item, also when the list itself does not select
    /// (SelectionMode None): the list shows the chosen value with its SelectedItemTemplate.
    /// </summary>
    public class SfListViewBehavior : Behavior<SfListView>
    {
        protected override void OnAttachedTo(SfListView listView)
        {
            base.OnAttachedTo(listView);
            listView.ItemTapped += OnItemTapped;
        }

        protected override void OnDetachingFrom(SfListView listView)
        {
            listView.ItemTapped -= OnItemTapped;
            base.OnDetachingFrom(listView);
        }

        private static void OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            ((SfListView)sender).SelectedItem = e.ItemData;
        }
    }
}
