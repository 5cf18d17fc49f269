/*
 * Shows a bordered slide thumbnail that holds either an image or, when no image is given, a
 * centred pair of chevron icons. Assigning the bindable ImageSrc property runs its change
 * callback, which calls the write-only ImageSrc setter to build the content. RightSlide is only
 * read inside that setter, so it must be set before ImageSrc for the chevron direction to match;
 * changing it later does not rebuild anything.
 */
using Syncfusion.XForms.Border;
using Xamarin.Forms;

namespace UMappe.UI.Controls
{
    public class OneSlideThumbControl : SfBorder
    {
        /// <summary>
        /// The change callback forwards the new value to the ImageSrc setter, because the setter
        /// only builds views and never stores the value back into the bindable property.
        /// </summary>
        public static readonly BindableProperty ImageSrcProperty =
            BindableProperty.Create(nameof(ImageSrc), typeof(ImageSource),
                typeof(OneSlideThumbControl), defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((OneSlideThumbControl) bindable).ImageSrc = (ImageSource) newValue);

        /// <summary>
        /// Decides whether the placeholder chevrons are drawn unrotated (true) or rotated 180
        /// degrees (false).
        /// </summary>
        public static readonly BindableProperty RightSlideProperty =
            BindableProperty.Create(nameof(RightSlide), typeof(bool),
                typeof(OneSlideThumbControl), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// One grid is reused across assignments, so each ImageSrc assignment adds another child to
        /// it rather than replacing the previous ones.
        /// </summary>
        private readonly Grid content = new Grid();

        public ImageSource ImageSrc
        {
            set
            {
                // A non-null source shows just the image and returns before the chevron
                // placeholder is built.
                if (value != null)
                {
                    var image = new Image {Source = value};
                    this.content.Children.Add(image);
                    Content = content;
                    return;
                }

                // With a null source, a horizontal row of two chevron icons is built instead.
                var stackLayout = new StackLayout();
                Icon icon;
                Icon icon2;
                // Both branches load the same chevron font icon with the "BlackText" resource
                // colour, falling back to black; only the else branch rotates the icons.
                if (RightSlide)
                {
                    icon = new Icon
                    {
                        Source = Device.RuntimePlatform == Device.iOS
                            ? ImageSource.FromFile("icons_chevrons_left.ttf")
                            : ImageSource.FromFile("icons_chevrons_left.ttf#"),
                        Foreground = (Color) (Application.Current.Resources.TryGetValue("BlackText", out var color)
                            ? color
                            : Color.Black),
                        HeightRequest = 20,
                        HorizontalOptions = LayoutOptions.End
                    };
                    icon2 = new Icon
                    {
                        Source = Device.RuntimePlatform == Device.iOS
                            ? ImageSource.FromFile("icons_chevrons_left.ttf")
                            : ImageSource.FromFile("icons_chevrons_left.ttf#"),
                        Foreground = (Color) (Application.Current.Resources.TryGetValue("BlackText", out var color2)
                            ? color2
                            : Color.Black),
                        HeightRequest = 20,
                        HorizontalOptions = LayoutOptions.Start
                    };
                }
                else
                {
                    icon = new Icon
                    {
                        Source = Device.RuntimePlatform == Device.iOS
                            ? ImageSource.FromFile("icons_chevrons_left.ttf")
                            : ImageSource.FromFile("icons_chevrons_left.ttf#"),
                        Foreground = (Color) (Application.Current.Resources.TryGetValue("BlackText", out var color)
                            ? color
                            : Color.Black),
                        Rotation = 180,
                        HeightRequest = 20,
                        HorizontalOptions = LayoutOptions.End
                    };
                    icon2 = new Icon
                    {
                        Source = Device.RuntimePlatform == Device.iOS
                            ? ImageSource.FromFile("icons_chevrons_left.ttf")
                            : ImageSource.FromFile("icons_chevrons_left.ttf#"),
                        Foreground = (Color) (Application.Current.Resources.TryGetValue("BlackText", out var color2)
                            ? color2
                            : Color.Black),
                        Rotation = 180,
                        HeightRequest = 20,
                        HorizontalOptions = LayoutOptions.Start
                    };
                }


                stackLayout.Orientation = StackOrientation.Horizontal;
                // The negative spacing pulls the two 20-high icons together so they overlap into a
                // double chevron.
                stackLayout.Spacing = -10;
                stackLayout.Children.Add(icon);
                stackLayout.Children.Add(icon2);
                this.content.Children.Add(stackLayout);
                // The chevron row is centred in the border only on the placeholder path, not on
                // the image path.
                content.HorizontalOptions = LayoutOptions.Center;
                content.VerticalOptions = LayoutOptions.Center;

                Content = content;
            }
        }

        public bool RightSlide { get => (bool) GetValue(RightSlideProperty); set => SetValue(RightSlideProperty, value); }
    }
}
