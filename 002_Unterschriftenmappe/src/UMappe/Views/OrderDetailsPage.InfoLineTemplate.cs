/*
 * Builds a list-cell template showing one InfoLineControl, with its title and value bound to two
 * caller-given property paths of each item.
 */
using Prism.Navigation;
using UMappe.UI.Controls;
using UMappe.ViewModels.Orders;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace UMappe.Views
{
    public partial class OrderDetailsPage : BaseContentPage
    {        
        private static DataTemplate CreateInfoLineTemplate(string titlePath, string valuePath)
        {
            // The factory runs for each cell created, so every cell gets its own ViewCell and
            // control, and the source-less bindings resolve against that cell's binding context.
            return new DataTemplate(() =>
            {
                var viewCell = new ViewCell();
                var infoLine = new InfoLineControl();
                infoLine.SetBinding(InfoLineControl.TitleProperty, new Binding(titlePath));
                infoLine.SetBinding(InfoLineControl.ValueProperty, new Binding(valuePath));
                viewCell.View = infoLine;
                return viewCell;
            });
        }
    }
}
