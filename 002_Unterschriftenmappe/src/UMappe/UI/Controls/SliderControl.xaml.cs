/*
 * Implements a three-state horizontal toggle: a thumb slides along a track and rests at the left
 * (off), the centre (indeterminate, IsOn null) or the right (on). Horizontal pan gestures go to
 * OnPanUpdated. It classifies each update by the current IsOn and the drag direction, clamps the
 * thumb's TranslationX, and recolours the track, using gradient brushes while the thumb is between
 * stops. On release, SnapToState reads the thumb's final TranslationX, writes IsOn and animates
 * the thumb to the matching stop. Changes to IsOn from a binding follow the same MoveThumb path
 * through the property-changed callback.
 */
using System;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SliderControl : ContentView, IDisposable
    {
        /// <summary>
        /// None of the size, corner, border and thumb colour properties registered here has a
        /// change callback, and this class itself reads only the two track colours and
        /// ThumbImageSource.
        /// </summary>
        public static readonly BindableProperty TrackHeightProperty = BindableProperty.Create(nameof(TrackHeight), typeof(double), typeof(SliderControl));

        public static readonly BindableProperty TrackWidthProperty = BindableProperty.Create(nameof(TrackWidth), typeof(double), typeof(SliderControl));

        public static readonly BindableProperty TrackCornerRadiusProperty = BindableProperty.Create(nameof(TrackCornerRadius), typeof(Thickness), typeof(SliderControl));

        public static readonly BindableProperty TrackBorderWidthProperty = BindableProperty.Create(nameof(TrackBorderWidth), typeof(double), typeof(SliderControl));

        public static readonly BindableProperty TrackBorderColorProperty = BindableProperty.Create(nameof(TrackBorderColor), typeof(Color), typeof(SliderControl));

        public static readonly BindableProperty ThumbHeightProperty = BindableProperty.Create(nameof(ThumbHeight), typeof(double), typeof(SliderControl));

        public static readonly BindableProperty ThumbWidthProperty = BindableProperty.Create(nameof(ThumbWidth), typeof(double), typeof(SliderControl));

        public static readonly BindableProperty ThumbColorProperty = BindableProperty.Create(nameof(ThumbColor), typeof(Color),typeof(SliderControl));

        public static readonly BindableProperty ThumbCornerRadiusProperty = BindableProperty.Create(nameof(ThumbCornerRadius), typeof(Thickness), typeof(SliderControl));

        public static readonly BindableProperty ThumbBorderWidthProperty = BindableProperty.Create(nameof(ThumbBorderWidth), typeof(double), typeof(SliderControl));

        public static readonly BindableProperty ThumbBorderColorProperty = BindableProperty.Create(nameof(ThumbBorderColor), typeof(Color), typeof(SliderControl));

        public static readonly BindableProperty ThumbImageSourceProperty = BindableProperty.Create(nameof(ThumbImageSource), typeof(ImageSource), typeof(SliderControl));

        /// <summary>
        /// Two-way by default, so a state chosen by dragging is written back to the bound source;
        /// every value change, from either side, repositions the thumb through
        /// OnIsOnPropertyChanged.
        /// </summary>
        public static readonly BindableProperty IsOnProperty = BindableProperty.Create(nameof(IsOn), typeof(bool?), typeof(SliderControl), defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnIsOnPropertyChanged);

        /// <summary>
        /// The track colours are read each time UpdateTrackColors runs, so changing one repaints
        /// only on the next drag update or thumb move.
        /// </summary>
        public static readonly BindableProperty OnTrackColorProperty = BindableProperty.Create(nameof(OnTrackColor), typeof(Color), typeof(SliderControl));

        public static readonly BindableProperty OffTrackColorProperty = BindableProperty.Create(nameof(OffTrackColor), typeof(Color), typeof(SliderControl));

        public static readonly BindableProperty OnTrackTextProperty = BindableProperty.Create(nameof(OnTrackText), typeof(string), typeof(SliderControl));

        public static readonly BindableProperty OffTrackTextProperty = BindableProperty.Create(nameof(OffTrackText), typeof(string), typeof(SliderControl));

        /// <summary>
        /// Duration of the snap animation in milliseconds, passed to TranslateTo after conversion
        /// to uint.
        /// </summary>
        private const int AnimationLength = 100;

        private const int HalfDivisor = 2;

        private readonly PanGestureRecognizer panGesture;

        /// <summary>
        /// Left edge of the travel, where the thumb rests when IsOn is false.
        /// </summary>
        private const double OffPosition = 0;

        public double TrackHeight {
            get => (double)GetValue(TrackHeightProperty);
            set => SetValue(TrackHeightProperty, value);
        }

        public double TrackWidth {
            get => (double)GetValue(TrackWidthProperty);
            set => SetValue(TrackWidthProperty, value);
        }

        public Thickness TrackCornerRadius {
            get => (Thickness)GetValue(TrackCornerRadiusProperty);
            set => SetValue(TrackCornerRadiusProperty, value);
        }

        public double TrackBorderWidth {
            get => (double)GetValue(TrackBorderWidthProperty);
            set => SetValue(TrackBorderWidthProperty, value);
        }

        public Color TrackBorderColor {
            get => (Color)GetValue(TrackBorderColorProperty);
            set => SetValue(TrackBorderColorProperty, value);
        }

        public double ThumbHeight {
            get => (double)GetValue(ThumbHeightProperty);
            set => SetValue(ThumbHeightProperty, value);
        }

        public double ThumbWidth {
            get => (double)GetValue(ThumbWidthProperty);
            set => SetValue(ThumbWidthProperty, value);
        }

        public Color ThumbColor {
            get => (Color)GetValue(ThumbColorProperty);
            set => SetValue(ThumbColorProperty, value);
        }

        public Thickness ThumbCornerRadius {
            get => (Thickness)GetValue(ThumbCornerRadiusProperty);
            set => SetValue(ThumbCornerRadiusProperty, value);
        }

        public double ThumbBorderWidth {
            get => (double)GetValue(ThumbBorderWidthProperty);
            set => SetValue(ThumbBorderWidthProperty, value);
        }

        public Color ThumbBorderColor {
            get => (Color)GetValue(ThumbBorderColorProperty);
            set => SetValue(ThumbBorderColorProperty, value);
        }

        public ImageSource ThumbImageSource {
            get => (ImageSource)GetValue(ThumbImageSourceProperty);
            set => SetValue(ThumbImageSourceProperty, value);
        }

        /// <summary>
        /// true places the thumb at the right end, false at the left end, and null at the centre.
        /// </summary>
        public bool? IsOn {
            get => (bool?)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        public Color OnTrackColor {
            get => (Color)GetValue(OnTrackColorProperty);
            set => SetValue(OnTrackColorProperty, value);
        }

        public Color OffTrackColor {
            get => (Color)GetValue(OffTrackColorProperty);
            set => SetValue(OffTrackColorProperty, value);
        }

        public string OnTrackText {
            get => (string)GetValue(OnTrackTextProperty);
            set => SetValue(OnTrackTextProperty, value);
        }

        public string OffTrackText {
            get => (string)GetValue(OffTrackTextProperty);
            set => SetValue(OffTrackTextProperty, value);
        }

        /// <summary>
        /// Rightmost TranslationX that keeps the thumb inside the track, e.g. track width 200 and
        /// thumb width 40 give 160; it depends on laid-out widths, so it is meaningful only after
        /// layout.
        /// </summary>
        private double MaxThumbPosition => trackBorder.Width - thumb.Width;

        /// <summary>
        /// TranslationX that centres the thumb; with the same 200 and 40 widths this is 100 - 20 =
        /// 80.
        /// </summary>
        private double CenterThumbPosition => trackBorder.Width / 2 - thumb.Width / 2;
       
        /// <summary>
        /// The pan recognizer is kept in a field so that Dispose can detach the handler.
        /// </summary>
        public SliderControl()
        {
            this.InitializeComponent();
            this.panGesture = new PanGestureRecognizer();
            this.panGesture.PanUpdated += this.OnPanUpdated;
            this.GestureRecognizers.Add(this.panGesture);
        }

        /// <summary>
        /// ThumbImageSource is copied to the thumb only here, so setting it later without a binding
        /// context change does not reach the thumb.
        /// </summary>
        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();
            this.thumb.ImageSrc = ThumbImageSource;
        }

        /// <summary>
        /// The stop positions come from element widths, so the thumb is placed again after every
        /// layout pass; a zero width would make every stop 0.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height) {
            base.OnSizeAllocated(width, height);
            if (width <= 0)
            {
                return;
            }

            this.MoveThumb(this.IsOn);
        }

        /// <summary>
        /// async void, so the awaited fades run without blocking gesture delivery. Started brings
        /// opacity to 1, and Completed fades to 0.9 before snapping. Canceled and any other status
        /// snap immediately, so an interrupted drag still settles on a stop.
        /// </summary>
        private async void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    await this.FadeTo(1, 50);
                    break;
                case GestureStatus.Running:
                    // TotalX is measured from where the pan started, so the direction is that of
                    // the whole drag, not of the latest movement.
                    SlideStates state = this.GetSwipeState(GetSwipeDirection(e.TotalX));
                    // The thumb must be moved before the colours are updated, because the gradient
                    // offsets are computed from thumb.TranslationX.
                    this.thumb.TranslationX = this.GetThumbPosition(e.TotalX, state);
                    this.UpdateTrackColors(state);
                    break;
                case GestureStatus.Completed:
                    await this.FadeTo(0.9d, 50);
                    this.SnapToState();
                    break;
                case GestureStatus.Canceled:
                    this.SnapToState();
                    break;
                default:
                    this.SnapToState();
                    break;
            }
        }

        /// <summary>
        /// A TotalX of exactly 0 counts as a left swipe.
        /// </summary>
        private static SwipeDirection GetSwipeDirection(double totalX) => totalX > 0 ? SwipeDirection.Right : SwipeDirection.Left;

        /// <summary>
        /// Combines the current IsOn (true, false or null) with the drag direction into one of the
        /// six swipe states that the positioning and colouring switches handle.
        /// </summary>
        private SlideStates GetSwipeState(SwipeDirection direction) {
            if (direction == SwipeDirection.Left)
            {
                if (IsOn == true)
                {
                    return SlideStates.OnStateSwipeLeft;
                }

                return IsOn.HasValue ? SlideStates.OffStateSwipeLeft : SlideStates.IndeterminateStateSwipeLeft;
            }

            if (IsOn == true)
            {
                return SlideStates.OnStateSwipeRight;
            }

            return IsOn.HasValue ? SlideStates.OffStateSwipeRight : SlideStates.IndeterminateStateSwipeRight;
        }

        /// <summary>
        /// Each swipe state limits the thumb to one half of the track, so a single drag can move
        /// the state only one step: on to centre, off to centre, or centre to either end. With
        /// widths 200 and 40, a drag from off of TotalX 50 gives min(50, 80) = 50, and one of 120
        /// stops at 80.
        /// </summary>
        private double GetThumbPosition(double totalX, SlideStates state) {
            switch (state)
            {
                case SlideStates.OnStateSwipeLeft:
                    // Starting from the right end, a leftward (negative) TotalX pulls the thumb
                    // back, but never past the centre.
                    return System.Math.Max(MaxThumbPosition + totalX, CenterThumbPosition);
                case SlideStates.OnStateSwipeRight:
                    return MaxThumbPosition;
                case SlideStates.IndeterminateStateSwipeLeft:
                    // From the centre, a leftward drag moves toward 0 and is clamped there.
                    return System.Math.Max(CenterThumbPosition + totalX, 0);
                case SlideStates.IndeterminateStateSwipeRight:
                    // From the centre, a rightward drag is clamped at the right end.
                    return System.Math.Min(totalX + CenterThumbPosition, MaxThumbPosition);
                case SlideStates.OffStateSwipeLeft:
                    return 0;
                case SlideStates.OffStateSwipeRight:
                    // From off, the start point is 0, so TotalX itself is the position, capped at
                    // the centre.
                    return System.Math.Min(totalX, CenterThumbPosition);
                default:
                    return CenterThumbPosition;
            }
        }

        /// <summary>
        /// Resting states paint leftTrack and rightTrack with solid colours and clear the gradient
        /// overlay. Swipe states paint only trackGradient with a brush whose stops are derived from
        /// thumb.TranslationX, leaving the solid tracks as they were.
        /// </summary>
        private void UpdateTrackColors(SlideStates state) {
            switch (state)
            {
                case SlideStates.OnState:
                case SlideStates.OnStateSwipeRight:
                    this.rightTrack.BackgroundColor = OnTrackColor;
                    this.leftTrack.BackgroundColor = OnTrackColor;
                    this.trackGradient.BackgroundColor = Color.Transparent;
                    this.trackGradient.BackgroundBrush = null;
                    return;
                case SlideStates.OnStateSwipeLeft:
                {
                    // With track 200, thumb 40 and TranslationX 120, the first stop is (200 - 120
                    // - 40) / 200 = 0.2 and the second is 0.2 + 0.25 = 0.45. At TranslationX 80
                    // the first stop is 0.4, and 0.65 is capped to 0.5, so the on colour always
                    // ends at the middle.
                    SfLinearGradientBrush brush = new SfLinearGradientBrush();
                    GradientStopCollection stops = new GradientStopCollection();
                    stops.Add(new SfGradientStop {
                        Color = OffTrackColor, Offset = (trackBorder.Width - thumb.TranslationX - thumb.Width) / trackBorder.Width
                    });
                    stops.Add(new SfGradientStop {
                        Color = OnTrackColor, Offset = (trackBorder.Width - thumb.TranslationX - thumb.Width) / trackBorder.Width + 0.25 < 0.5 ? (trackBorder.Width - thumb.TranslationX - thumb.Width) / trackBorder.Width + 0.25 : 0.5
                    });
                    stops.Add(new SfGradientStop {
                        Color = OnTrackColor, Offset = 0.5
                    });
                    brush.GradientStops = stops;
                    this.trackGradient.BackgroundBrush = brush;
                    return;
                }
                case SlideStates.IndeterminateState:
                    this.rightTrack.BackgroundColor = OnTrackColor;
                    this.leftTrack.BackgroundColor = OffTrackColor;
                    this.trackGradient.BackgroundColor = Color.Transparent;
                    this.trackGradient.BackgroundBrush = null;
                    return;
                case SlideStates.IndeterminateStateSwipeLeft:
                {
                    // Offset stays 0.5 for the off colour; the on stop is the track share right of
                    // the thumb's left edge, e.g. TranslationX 40 gives (200 - 40) / 200 = 0.8.
                    SfLinearGradientBrush brush = new SfLinearGradientBrush();
                    GradientStopCollection stops = new GradientStopCollection();
                    stops.Add(new SfGradientStop {
                        Color = OffTrackColor, Offset = 0.5
                    });
                    stops.Add(new SfGradientStop {
                        Color = OnTrackColor, Offset = (trackBorder.Width - thumb.TranslationX) / trackBorder.Width
                    });
                    brush.GradientStops = stops;
                    this.trackGradient.BackgroundBrush = brush;
                    return;
                }
                case SlideStates.IndeterminateStateSwipeRight:
                {
                    // Same formula as the on-state left swipe, but with a 0.2 fade width:
                    // TranslationX 120 gives stops 0.2, 0.4 and 0.5.
                    SfLinearGradientBrush brush = new SfLinearGradientBrush();
                    GradientStopCollection stops = new GradientStopCollection();
                    stops.Add(new SfGradientStop {
                        Color = OffTrackColor, Offset = (trackBorder.Width - thumb.TranslationX - thumb.Width) / trackBorder.Width
                    });
                    stops.Add(new SfGradientStop {
                        Color = OnTrackColor, Offset = (trackBorder.Width - thumb.TranslationX - thumb.Width) / trackBorder.Width + 0.2 < 0.5 ? (trackBorder.Width - thumb.TranslationX - thumb.Width) / trackBorder.Width + 0.2 : 0.5
                    });
                    stops.Add(new SfGradientStop {
                        Color = OnTrackColor, Offset = 0.5
                    });
                    brush.GradientStops = stops;
                    this.trackGradient.BackgroundBrush = brush;
                    return;
                }
                case SlideStates.OffState:
                case SlideStates.OffStateSwipeLeft:
                    this.rightTrack.BackgroundColor = OffTrackColor;
                    this.leftTrack.BackgroundColor = OffTrackColor;
                    this.trackGradient.BackgroundColor = Color.Transparent;
                    this.trackGradient.BackgroundBrush = null;
                    return;
                case SlideStates.OffStateSwipeRight:
                {
                    // The off colour starts at 0 and the on stop follows the thumb, e.g.
                    // TranslationX 50 gives (200 - 50) / 200 = 0.75.
                    SfLinearGradientBrush brush = new SfLinearGradientBrush();
                    GradientStopCollection stops = new GradientStopCollection();
                    stops.Add(new SfGradientStop {
                        Color = OffTrackColor, Offset = 0
                    });
                    stops.Add(new SfGradientStop {
                        Color = OnTrackColor, Offset = (trackBorder.Width - thumb.TranslationX) / trackBorder.Width
                    });
                    brush.GradientStops = stops;
                    this.trackGradient.BackgroundBrush = brush;
                    return;
                }
                // Any other state is painted like IndeterminateState.
                default:
                    this.rightTrack.BackgroundColor = OnTrackColor;
                    this.leftTrack.BackgroundColor = OffTrackColor;
                    this.trackGradient.BackgroundColor = Color.Transparent;
                    this.trackGradient.BackgroundBrush = null;
                    return;
            }
        }

        /// <summary>
        /// Assigning IsOn fires the property callback only when the value really changes, so the
        /// explicit MoveThumb call is what returns the thumb to its stop when a drag ends in the
        /// same state it began. When the value does change, MoveThumb runs twice and the second
        /// TranslateTo starts again toward the same target.
        /// </summary>
        private void SnapToState() {
            SlideStates state = this.GetStateForPosition(this.thumb.TranslationX);
            if (state == SlideStates.OnState)
            {
                this.IsOn = true;
                this.MoveThumb(this.IsOn);
                return;
            }

            if (state == SlideStates.OffState)
            {
                this.IsOn = false;
                this.MoveThumb(this.IsOn);
                return;
            }

            this.IsOn = null;
            this.MoveThumb(this.IsOn);
        }

        /// <summary>
        /// Only the outer 5 units at each end count as on or off; anything in between, including
        /// the centre, becomes indeterminate. With MaxThumbPosition 160, positions of 155 and above
        /// are on, and 5 and below are off.
        /// </summary>
        private SlideStates GetStateForPosition(double position) {
            if (position >= MaxThumbPosition - 5)
            {
                return SlideStates.OnState;
            }

            if (position <= 5)
            {
                return SlideStates.OffState;
            }

            return SlideStates.IndeterminateState;
        }

        /// <summary>
        /// Same mapping as IsOn: true to OnState, false to OffState, null to IndeterminateState.
        /// </summary>
        private static SlideStates GetState(bool? isOn) {
            if (isOn.HasValue && isOn.Value)
            {
                return SlideStates.OnState;
            }

            return isOn.HasValue ? SlideStates.OffState : SlideStates.IndeterminateState;
        }

        /// <summary>
        /// Called from layout, snapping and the IsOn callback. It moves the thumb to the stop for
        /// the given value and paints the resting colours.
        /// </summary>
        private void MoveThumb(bool? isOn) {
            SlideStates state = GetState(isOn);
            double position;
            if (state == SlideStates.OnState)
            {
                position = MaxThumbPosition;
            }
            else if (state == SlideStates.OffState)
            {
                position = OffPosition;
            }
            else
            {
                position = CenterThumbPosition;
            }

            // TranslateTo is not awaited, so the colours below change as the animation starts
            // rather than when it ends.
            this.thumb.TranslateTo(position, 0, Convert.ToUInt32(AnimationLength), Easing.Linear);
            this.UpdateTrackColors(state);
        }

        /// <summary>
        /// Detaches only the pan handler; the recognizer itself stays in GestureRecognizers.
        /// </summary>
        public void Dispose() {
            this.panGesture.PanUpdated -= this.OnPanUpdated;
        }

        /// <summary>
        /// newValue as bool? turns a null value into null, which moves the thumb to the centre
        /// stop.
        /// </summary>
        private static void OnIsOnPropertyChanged(BindableObject bindable, object oldValue, object newValue) {
            SliderControl control = bindable as SliderControl;
            if (control == null)
            {
                return;
            }

            control.MoveThumb(newValue as bool?);
        }
    }
}
