/*
 * Shows a row of five tappable star images whose filled state reflects an integer rating. Each
 * star's tap passes its one-based position, which sets Rating and redraws the row. Because Rating
 * is bound two-way, a tap also flows back to a bound source. A change to Rating, ImageHeight or
 * ImageWidth calls Show, which picks a filled or unfilled image for each star and applies the
 * size. The image file depends on a platform flag from an IConfigManager resolved from the Prism
 * container.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Input;
using Prism;
using Prism.Ioc;
using UMappe.Configuration;
using UMappe.Resources.Strings;
using Xamarin.Forms;

namespace UMappe.UI.Controls
{
    public class RatingStars : ContentView
    {
        public static readonly BindableProperty RatingProperty;
        public static readonly BindableProperty ImageHeightProperty;
        public static readonly BindableProperty ImageWidthProperty;

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        List<Image> stars;

        ICommand starTappedCommand;

        List<Image> Stars {
            get {
                return stars;
            }
            set {
                stars = value;
            }
        }

        public int Rating {
            get {
                return (int) GetValue (RatingProperty);
            }
            set {
                SetValue (RatingProperty, value);
            }
        }

        public int ImageHeight {
            get {
                return (int) GetValue (ImageHeightProperty);
            }
            set {
                SetValue (ImageHeightProperty, value);
            }
        }

        public int ImageWidth {
            get {
                return (int) GetValue (ImageWidthProperty);
            }
            set {
                SetValue (ImageWidthProperty, value);
            }
        }

        static RatingStars ()
        {
            // Rating defaults to 0, so no star is filled at first. The two size properties share
            // the rating callback, so resizing also redraws the stars.
            RatingProperty = BindableProperty.Create (nameof (Rating), typeof (int), typeof (RatingStars), 0, BindingMode.TwoWay, propertyChanged: OnRatingChanged);
            ImageHeightProperty = BindableProperty.Create (nameof (ImageHeight), typeof (int), typeof (RatingStars), 30, BindingMode.OneWay, propertyChanged: OnRatingChanged);
            ImageWidthProperty = BindableProperty.Create (nameof (ImageWidth), typeof (int), typeof (RatingStars), 30, BindingMode.OneWay, propertyChanged: OnRatingChanged);
        }

        public RatingStars ()
        {
            Initialize ();
        }

        /// <summary>
        /// Shared change handler for all three properties; it ignores objects that are not a
        /// RatingStars.
        /// </summary>
        static void OnRatingChanged (BindableObject bindable, object oldValue, object newValue)
        {
            RatingStars ratingStars = bindable as RatingStars;

            if (ratingStars == null)
            {
                return;
            }

            ratingStars.Show();
        }

        void Initialize ()
        {
            Stars = new List<Image> ();
            // CommandParameter is taken from i+1 when each recognizer is built, so tapping the
            // third star sends 3.
            for (int i = 0; i < 5; i++) {
                Image star = new Image ();
                star.GestureRecognizers.Add (new TapGestureRecognizer () {
                    Command = StarTappedCommand,
                    CommandParameter = (i+1),
                    NumberOfTapsRequired = 1
                });
                Stars.Add (star);
            }

            var layout = new StackLayout {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness (0),
                Spacing = 0,
                Children = {
                    Stars [0],
                    Stars [1],
                    Stars [2],
                    Stars [3],
                    Stars [4]
                }
            };

            // Show iterates Stars, so it must run after the list is filled; it applies the default
            // rating and size before the layout becomes the content.
            Show ();

            base.Content = layout;
        }

        public ICommand StarTappedCommand {
            get {
                // Created lazily on the first read, so all five recognizers share one command
                // instance.
                if (starTappedCommand == null)
                {
                    Command<int> command = new Command<int> (OnStarTapped);
                    starTappedCommand = command;
                }

                return starTappedCommand;
            }
        }

        void OnStarTapped (int rating) {
            // Setting Rating already redraws through the property callback when the value changes.
            // The explicit Show also redraws when the same star is tapped twice and no change is
            // raised.
            Rating = rating;
            Show ();
        }

        void Show ()
        {
            int i;
            string imagePath;
            for (i = 0; i < Stars.Count; i++) {
                imagePath = ImageByIsIndexTapped (i);
                Stars [i].Source = ImageSource.FromFile (imagePath);

                Stars [i].HeightRequest = ImageHeight;

                Stars[i].WidthRequest = ImageWidth;
            }
        }

        string ImageByIsIndexTapped(int index)
        {
            // Resolved on every call, so one redraw resolves the config manager five times.
            var configManager = PrismApplicationBase.Current.Container.Resolve<IConfigManager>();
			// A star is filled when Rating reaches its one-based position. For example, Rating 3
			// fills indices 0 to 2 and leaves 3 and 4 unfilled. A rating of 0 or less fills none,
			// and 5 or more fills all.
			bool isFilled = (Rating >= index + 1);

            bool isIOS = configManager.IOSDevice;

            if (isFilled)
            {
                return isIOS ? AppResources.ProgressBtnFillForiOSImage : AppResources.ProgressBtnFillForDroidImage;
            }
            else 
            {
                return isIOS ? AppResources.ProgressBtnNormalForiOSImage : AppResources.ProgressBtnNormalForDroidImage;
            }
        }
    }
}
