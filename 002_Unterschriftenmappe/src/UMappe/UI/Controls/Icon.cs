/*
 * Bare view with a bindable Foreground color and a bindable Source image; it holds no layout or
 * drawing code of its own.
 */
using Xamarin.Forms;

namespace UMappe.UI.Controls
{
    public class Icon : View
    {
        /// <summary>
        /// Until set or bound, Foreground is default(Color) and Source is null.
        /// </summary>
        public static readonly BindableProperty ForegroundProperty =
            BindableProperty.Create(nameof(Foreground), typeof(Color), typeof(Icon), default(Color));
        public Color Foreground { get => (Color)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }

        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(Icon), default(ImageSource));
        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    }
}
