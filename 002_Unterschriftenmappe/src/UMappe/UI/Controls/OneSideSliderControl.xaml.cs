/*
 * A swipe-to-toggle control: a pan gesture drags ThumbControl sideways across SfBorder, and
 * letting go snaps the thumb to one end and sets IsOn. While the pan runs, the current IsOn value
 * and the sign of the pan's TotalX pick one of four slide states. That state decides how
 * TranslationX follows the finger, clamped between 0 and ThumbTravelDistance. When the pan
 * completes or is cancelled, the thumb's position is classed as on, off or middle, IsOn is
 * written, and SwitchSlider animates the thumb to the matching end. A binding that changes IsOn,
 * and each layout pass with a positive width, also run SwitchSlider, so the thumb follows IsOn.
 */
using System;
using Xamarin.Forms;

namespace UMappe.UI.Controls
{
    public partial class OneSideSliderControl : ContentView, IDisposable
    {
        #region Constants

        /// <summary>
        /// Length in milliseconds of the snap animation in SwitchSlider; it is converted to uint
        /// because TranslateTo takes its length as an unsigned value.
        /// </summary>
        private const int SLIDER_ANIMATION_TIME = 100;

        private const double MIN_SLIDER_POSITION = 0;

        #endregion

        #region Properties

        public static readonly BindableProperty TrackHeightProperty =
            BindableProperty.Create(nameof(TrackHeight), typeof(double), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        public static readonly BindableProperty TrackCornerRadiusProperty =
            BindableProperty.Create(nameof(TrackCornerRadius), typeof(Thickness), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        public static readonly BindableProperty TrackBorderWidthProperty =
            BindableProperty.Create(nameof(TrackBorderWidth), typeof(double), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        public static readonly BindableProperty TrackBorderColorProperty =
            BindableProperty.Create(nameof(TrackBorderColor), typeof(Color), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        public static readonly BindableProperty ThumbHeightProperty =
            BindableProperty.Create(nameof(ThumbHeight), typeof(double), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        public static readonly BindableProperty ThumbWidthProperty =
            BindableProperty.Create(nameof(ThumbWidth), typeof(double), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        public static readonly BindableProperty ThumbColorProperty =
            BindableProperty.Create(nameof(ThumbColor), typeof(Color), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        public static readonly BindableProperty ThumbCornerRadiusProperty =
            BindableProperty.Create(nameof(ThumbCornerRadius), typeof(Thickness), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        public static readonly BindableProperty ThumbBorderWidthProperty =
            BindableProperty.Create(nameof(ThumbBorderWidth), typeof(double), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        public static readonly BindableProperty ThumbBorderColorProperty =
            BindableProperty.Create(nameof(ThumbBorderColor), typeof(Color), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        public static readonly BindableProperty ThumbImageSourceProperty =
            BindableProperty.Create(nameof(ThumbImageSource), typeof(ImageSource), typeof(OneSideSliderControl), null, BindingMode.OneWay);

        /// <summary>
        /// Two-way so a finished swipe writes the new state back to a bound source; OnIsOnChanged
        /// animates the thumb whenever the value changes, whether from a swipe or from a binding.
        /// </summary>
        public static readonly BindableProperty IsOnProperty =
            BindableProperty.Create(nameof(IsOn), typeof(bool), typeof(OneSideSliderControl), null, BindingMode.TwoWay, propertyChanged: OnIsOnChanged);

        public static readonly BindableProperty TrackColorProperty =
            BindableProperty.Create(nameof(TrackColor), typeof(Color), typeof(OneSideSliderControl), null);

        public static readonly BindableProperty TrackTextProperty =
            BindableProperty.Create(nameof(TrackText), typeof(string), typeof(OneSideSliderControl), null);

        /// <summary>
        /// Decides the result when a swipe ends with the thumb between both ends: with the default
        /// true, IsOn becomes false, and with false it becomes true. It also picks the position for
        /// any slide state that CalculatedNewPosition does not handle by name.
        /// </summary>
        public static readonly BindableProperty SwipeLeftToRightProperty =
            BindableProperty.Create(nameof(SwipeLeftToRight), typeof(bool), typeof(OneSideSliderControl), true);

        /// <summary>
        /// Held in a field so Dispose can detach the same handler the constructor attached.
        /// </summary>
        private readonly PanGestureRecognizer _panGestureRecognizer;

        /// <summary>
        /// Largest TranslationX the thumb can reach, which is the on position; 0 is the off
        /// position. Example: an SfBorder width of 240 and a ThumbControl width of 40 give 200. It
        /// depends on laid-out widths, so it only has meaning after layout.
        /// </summary>
        private double ThumbTravelDistance => SfBorder.Width - ThumbControl.Width;

        public double TrackHeight
        {
            get => (double)GetValue(TrackHeightProperty);
            set => SetValue(TrackHeightProperty, value);
        }

        public Thickness TrackCornerRadius
        {
            get => (Thickness)GetValue(TrackCornerRadiusProperty);
            set => SetValue(TrackCornerRadiusProperty, value);
        }

        public double TrackBorderWidth
        {
            get => (double)GetValue(TrackBorderWidthProperty);
            set => SetValue(TrackBorderWidthProperty, value);
        }

        public Color TrackBorderColor
        {
            get => (Color)GetValue(TrackBorderColorProperty);
            set => SetValue(TrackBorderColorProperty, value);
        }

        public double ThumbHeight
        {
            get => (double)GetValue(ThumbHeightProperty);
            set => SetValue(ThumbHeightProperty, value);
        }

        public double ThumbWidth
        {
            get => (double)GetValue(ThumbWidthProperty);
            set => SetValue(ThumbWidthProperty, value);
        }

        public Color ThumbColor
        {
            get => (Color)GetValue(ThumbColorProperty);
            set => SetValue(ThumbColorProperty, value);
        }

        public Thickness ThumbCornerRadius
        {
            get => (Thickness)GetValue(ThumbCornerRadiusProperty);
            set => SetValue(ThumbCornerRadiusProperty, value);
        }

        public double ThumbBorderWidth
        {
            get => (double)GetValue(ThumbBorderWidthProperty);
            set => SetValue(ThumbBorderWidthProperty, value);
        }

        public Color ThumbBorderColor
        {
            get => (Color)GetValue(ThumbBorderColorProperty);
            set => SetValue(ThumbBorderColorProperty, value);
        }

        public ImageSource ThumbImageSource
        {
            get => (ImageSource)GetValue(ThumbImageSourceProperty);
            set => SetValue(ThumbImageSourceProperty, value);
        }

        public bool IsOn
        {
            get => (bool)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        public Color TrackColor
        {
            get => (Color)GetValue(TrackColorProperty);
            set => SetValue(TrackColorProperty, value);
        }

        public string TrackText
        {
            get => (string)GetValue(TrackTextProperty);
            set => SetValue(TrackTextProperty, value);
        }

        public bool SwipeLeftToRight
        {
            get => (bool)GetValue(SwipeLeftToRightProperty);
            set => SetValue(SwipeLeftToRightProperty, value);
        }

        #endregion

        #region Constructor

        public OneSideSliderControl()
        {
            InitializeComponent();

            _panGestureRecognizer = new PanGestureRecognizer();

            _panGestureRecognizer.PanUpdated += PanGestureRecognizer_PanUpdated;

            // The recognizer is attached to the whole control, so a pan anywhere on it, not only
            // on the thumb, moves the thumb.
            GestureRecognizers.Add(_panGestureRecognizer);
        }

        #endregion

        #region Overrides

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // ThumbImageSource has no change callback, so this is the only place it reaches the
            // thumb; the thumb shows the value held when the binding context last changed.
            ThumbControl.ImageSrc = ThumbImageSource;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // A zero width would give a travel distance that means nothing, so the snap waits
            // until a real size arrives.
            if (width <= 0) return;

            // Snaps again after every resize because ThumbTravelDistance changes with the widths;
            // an IsOn set before layout was animated against the old widths.
            SwitchSlider(IsOn);
        }

        #endregion

        #region Gestures

        private async void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // Brings opacity back to full when a drag begins; Completed dims it to 0.9
                    // again before snapping.
                    await this.FadeTo(1, 50);

                    break;
                case GestureStatus.Running:
                    // TotalX is the distance from the pan's start, so the position is computed
                    // from the thumb's resting end each time instead of being added up; a TotalX
                    // of exactly 0 counts as a left swipe.
                    var newState = GetDirectionState(GetDirectionState(e.TotalX));

                    ThumbControl.TranslationX = CalculatedNewPosition(e.TotalX, newState);

                    break;
                case GestureStatus.Completed:
                    // Awaited, so CompleteSlide reads the thumb's position only after the 50 ms
                    // fade has finished.
                    await this.FadeTo(0.9, 50);

                    CompleteSlide();

                    break;
                case GestureStatus.Canceled:
                    // A cancelled pan still snaps, so the thumb is not left part-way; this path
                    // skips the fade.
                    CompleteSlide();

                    break;
                default:
                    CompleteSlide();

                    break;
            }
        }

        private static SwipeDirection GetDirectionState(double dx) => dx > 0 ? SwipeDirection.Right : SwipeDirection.Left;

        /// <summary>
        /// Combines the pan direction with the state before the swipe; IsOn is only written in
        /// CompleteSlide, so it still holds the starting state while the pan runs.
        /// </summary>
        private SlideStates GetDirectionState(SwipeDirection direction)
        {
            if(direction == SwipeDirection.Right)
            {
                return IsOn ? SlideStates.OnStateSwipeRight : SlideStates.OffStateSwipeRight;
            }

            return IsOn ? SlideStates.OnStateSwipeLeft : SlideStates.OffStateSwipeLeft;
        }

        /// <summary>
        /// Maps TotalX to a TranslationX kept within 0..ThumbTravelDistance. A swipe toward the end
        /// the thumb already sits at keeps it there; a swipe away from that end moves it by TotalX
        /// from there.
        /// </summary>
        private double CalculatedNewPosition(double newPosition, SlideStates toState)
        {
            switch (toState)
            {
                case SlideStates.OnStateSwipeLeft:
                    // Starts from the on end and moves left: with a travel of 200, TotalX -50
                    // gives 150, and TotalX -250 is clamped to 0.
                    return Math.Max(ThumbTravelDistance + newPosition, 0);
                case SlideStates.OnStateSwipeRight:
                    return ThumbTravelDistance;
                case SlideStates.OffStateSwipeLeft:
                    return 0;
                case SlideStates.OffStateSwipeRight:
                    // Starts from the off end: with a travel of 200, TotalX 80 gives 80, and
                    // TotalX 260 is clamped to 200.
                    return Math.Min(newPosition, ThumbTravelDistance);
                default:
                    return SwipeLeftToRight ? 0 : ThumbTravelDistance;
            }
        }

        /// <summary>
        /// Turns the thumb's final position into an IsOn value, then snaps the thumb to the
        /// matching end.
        /// </summary>
        private void CompleteSlide()
        {
            var newState = CalculatedNewState();

            switch (newState)
            {
                case SlideStates.OnState:
                    IsOn = true;
                    break;
                case SlideStates.OffState:
                    IsOn = false;
                    break;
                default:
                    // A thumb left between the ends is settled by SwipeLeftToRight; with its
                    // default true, this means off.
                    IsOn = !SwipeLeftToRight;
                    break;
            }

            // Called directly because IsOn's change callback runs only when the value differs.
            // Without this call, a swipe that ends on the side it started from would leave the
            // thumb where the finger let go.
            SwitchSlider(IsOn);
        }

        private SlideStates CalculatedNewState()
        {
            // Allows 5 units of tolerance at each end: with a travel of 200, TranslationX 196
            // counts as on, 4 as off and 100 as middle. The on test runs first, so it wins if both
            // ranges overlap on a very short track.
            var isOnState = ThumbControl.TranslationX >= ThumbTravelDistance - 5;

            if (isOnState)
            {
                return SlideStates.OnState;
            }

            var isOffState = ThumbControl.TranslationX <= 5;

            return isOffState ? SlideStates.OffState : SlideStates.Middle;
        }

        #endregion

        #region Methods

        private void SwitchSlider(bool isOn)
        {
            var newState = isOn ? SlideStates.OnState : SlideStates.OffState;

            var newPosition = newState == SlideStates.OnState ? ThumbTravelDistance : 0;

            // Not awaited, so callers go on while the 100 ms linear animation runs; the Y
            // translation is also set back to 0.
            ThumbControl.TranslateTo(newPosition, 0, Convert.ToUInt32(SLIDER_ANIMATION_TIME), Easing.Linear);
        }

        public void Dispose()
        {
            // Only the pan handler is detached; after this, pans no longer move the thumb, but
            // setting IsOn still animates it.
            _panGestureRecognizer.PanUpdated -= PanGestureRecognizer_PanUpdated;
        }

        private static void OnIsOnChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The callback is static and shared by all instances, so it first gets back the
            // control that raised it.
            if (!(bindable is OneSideSliderControl oneSideThumbControl)) return;

            oneSideThumbControl.SwitchSlider((bool)newValue);
        }

        #endregion
    }
}
