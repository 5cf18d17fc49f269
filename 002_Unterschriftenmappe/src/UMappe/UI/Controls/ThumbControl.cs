/*
 * Shows a bordered thumbnail whose content depends on a write-only image source. A supplied image
 * is shown inside one shared grid, while null shows a centered pair of arrow icons instead. Both
 * paths set that same grid as the border's content and add a new child to it on each assignment.
 */
using Syncfusion.XForms.Border;
using Xamarin.Forms;

namespace UMappe.UI.Controls
{
    public class ThumbControl : SfBorder
    {
        private readonly Grid _grid = new Grid();

        public ImageSource ImageSrc
        {
            set
            {
                // A null source produces no Image, which selects the placeholder branch below.
                var image = value != null
                    ? new Image
                    {
                       Source = value,
                    }
                    : null;

                if (image != null)
                {
                    base.Content = _grid;
                    _grid.Children.Add(image);
                }
                else
                {
                    var stackLayout = new StackLayout();
                    stackLayout.Spacing = 0;
                    stackLayout.Orientation = StackOrientation.Horizontal;

                    // Android and other platforms load the arrow from different file paths, and
                    // the tint falls back to black when no "TextColor" resource exists.
                    var left = new Icon
                    {
                        Source = Device.RuntimePlatform == Device.Android
                            ? ImageSource.FromFile("thumb_left.png")
                            : ImageSource.FromFile("Thumb/thumb_icon_left.png"),
                        Foreground = Application.Current.Resources.TryGetValue("TextColor", out var textColor) ? (Color)textColor : Color.Black,
                        HeightRequest = 20,
                       Rotation = 180,
                    };

                    // Uses the same arrow without rotation, so it points opposite to the rotated
                    // left one.
                    var right = new Icon
                    {
                        Source = Device.RuntimePlatform == Device.Android
                            ? ImageSource.FromFile("thumb_left.png")
                            : ImageSource.FromFile("Thumb/thumb_icon_left.png"),
                        Foreground = Application.Current.Resources.TryGetValue("TextColor", out var textColor2) ? (Color)textColor2 : Color.Black,
                        HeightRequest = 20,
                    };

                    stackLayout.Children.Add(left);
                    stackLayout.Children.Add(right);
                    
                    // Centering is only set in this branch, but the grid is shared, so an image
                    // assigned later also stays centered.
                    _grid.VerticalOptions = LayoutOptions.Center;
                    _grid.HorizontalOptions = LayoutOptions.Center;

                    base.Content = _grid;
                    _grid.Children.Add(stackLayout);

                }
            }
        }
    }
}
