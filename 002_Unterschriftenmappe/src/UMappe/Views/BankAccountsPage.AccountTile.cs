/*
 * Builds an account tile in code: a grid whose background color comes from a resource and which
 * holds a centered 35×35 icon, with a transparent tap layer above it. The tap layer's gesture runs
 * a command read through the binding context of a named element on the page. Colors are looked up
 * in the page's resources first, then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using UMappe.UI.Controls;

namespace UMappe.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankAccountsPage : CustomToolbarPage
    {
        private const string TileBackgroundKey = "TileBackgroundColor";
        private const string TileIconColorKey = "TileIconColor";
        private const string TileIconSourceIos = "account_tile_icon.png";
        private const string TileIconSourceAndroid = "account_tile_icon.png";
        private const string TileCommandSourceName = "TileCommandSource";
        private const string TileCommandPath = "BindingContext.TileTappedCommand";
        private const string TileCommandParameterName = "TileCommandParameter";

        private View CreateAccountTile()
        {
            var tile = new Grid();

            var background = new Grid
            {
                BackgroundColor = (Color)FindStaticResource(TileBackgroundKey),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };

            var iconHolder = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };

            var icon = new Icon
            {
                HeightRequest = 35d,
                WidthRequest = 35d
            };
            // On any platform other than iOS or Android, no image source is set and the icon stays
            // empty.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    icon.Source = ImageSource.FromFile(TileIconSourceIos);
                    break;
                case Device.Android:
                    icon.Source = ImageSource.FromFile(TileIconSourceAndroid);
                    break;
            }
            icon.Foreground = (Color)FindStaticResource(TileIconColorKey);

            iconHolder.Children.Add(icon);
            background.Children.Add(iconHolder);
            tile.Children.Add(background);

            // It is added to the grid after the background, so it is drawn on top and catches taps
            // anywhere on the tile.
            var tapArea = new ContentView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };

            var tapGesture = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            // The path goes through BindingContext, so the command follows later changes of the
            // named element's binding context.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding(TileCommandPath, source: FindByName(TileCommandSourceName)));
            // The parameter is the element object itself, assigned once here and not bound, so
            // later changes to that element are not picked up.
            tapGesture.CommandParameter = FindByName(TileCommandParameterName);

            tapArea.GestureRecognizers.Add(tapGesture);
            tile.Children.Add(tapArea);

            return tile;
        }

        private object FindStaticResource(string key)
        {
            // Page-level entries take precedence, so a page can override an application-wide color
            // under the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
