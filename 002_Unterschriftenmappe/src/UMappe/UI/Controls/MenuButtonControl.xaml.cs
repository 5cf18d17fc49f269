/*
 * Builds a menu row on a Frame whose text, font, colours, icon, arrow, separator and tap command
 * are bindable properties. Each time the binding context changes, text colour, font size, font
 * family and separator colour are resolved again. The order is: a value set on the control that
 * differs from its default, then a matching setter in TextStyle, then an application resource,
 * then a fixed fallback. The resolved values are written back to the properties, so later passes
 * keep them as explicit values. TextStyle must be set before the binding context changes for its
 * setters to be used.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MenuButtonControl : Xamarin.Forms.Frame
    {
        public static readonly BindableProperty TextProperty =
               BindableProperty.Create(
                      nameof(Text),
                      typeof(string),
                      typeof(MenuButtonControl),
                      string.Empty);

        public static readonly BindableProperty TextColorProperty =
           BindableProperty.Create(
                  nameof(TextColor),
                  typeof(Color),
                  typeof(MenuButtonControl),
                  Color.Black);

        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create(
                nameof(FontFamily),
                typeof(string),
                typeof(MenuButtonControl),
                Font.Default.FontFamily);

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(
                nameof(FontSize),
                typeof(double),
                typeof(MenuButtonControl),
                Font.Default.FontSize);

        /// <summary>
        /// Only read as a source of setters for TextColor, FontSize and FontFamily during
        /// OnBindingContextChanged; it is not applied as a whole here.
        /// </summary>
        public static readonly BindableProperty TextStyleProperty = BindableProperty.Create(
            nameof(TextStyle),
            typeof(Style),
            typeof(MenuButtonControl),
            null);

        public static readonly BindableProperty ArrowVisibleProperty = BindableProperty.Create(
            nameof(ArrowVisible),
            typeof(bool), typeof(MenuButtonControl),
            true);

        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(
            nameof(IconImageSource),
            typeof(ImageSource), typeof(MenuButtonControl),
            null);

        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(
            nameof(TappedCommand),
            typeof(System.Windows.Input.ICommand),
            typeof(MenuButtonControl),
            null);

        public static readonly BindableProperty SeparatorVisibleProperty = BindableProperty.Create(
            nameof(SeparatorVisible),
            typeof(bool),
            typeof(MenuButtonControl),
            true);

        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create(
            nameof(SeparatorColor),
            typeof(Color),
            typeof(MenuButtonControl),
            Color.LightGray);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public Style TextStyle
        {
            get => (Style)GetValue(TextStyleProperty);
            set => SetValue(TextStyleProperty, value);
        }

        public bool ArrowVisible
        {
            get => (bool)GetValue(ArrowVisibleProperty);
            set => SetValue(ArrowVisibleProperty, value);
        }

        public ImageSource IconImageSource
        {
            get => (ImageSource)GetValue(IconImageSourceProperty);
            set => SetValue(IconImageSourceProperty, value);
        }

        public System.Windows.Input.ICommand TappedCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        public bool SeparatorVisible
        {
            get => (bool)GetValue(SeparatorVisibleProperty);
            set => SetValue(SeparatorVisibleProperty, value);
        }

        public Color SeparatorColor
        {
            get => (Color)GetValue(SeparatorColorProperty);
            set => SetValue(SeparatorColorProperty, value);
        }

        public MenuButtonControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resolution runs here rather than in the constructor, so values assigned in XAML or by
        /// bindings are in place before they are checked against their defaults.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Unboxing into Color? turns a null result into the Black fallback. Example: TextColor
            // left at Black and TextStyle with a TextColor setter of Red gives Red. A later call
            // then sees Red as a non-default value and keeps it.
            Color? textColor = (Color?)AnyNotNull(TextColor, TextColorProperty, nameof(TextColor), TextStyle, nameof(TextStyle));
            TextColor = textColor.HasValue ? textColor.GetValueOrDefault() : Color.Black;

            double? fontSize = (double?)AnyNotNull(FontSize, FontSizeProperty, nameof(FontSize), TextStyle, nameof(TextStyle));
            FontSize = fontSize.HasValue ? fontSize.GetValueOrDefault() : Font.Default.FontSize;

            object fontFamily = AnyNotNull(FontFamily, FontFamilyProperty, nameof(FontFamily), TextStyle, nameof(TextStyle)) ?? Font.Default.FontFamily;
            // A font family found in a style may be an OnPlatform<string>; its implicit conversion
            // picks the current platform's string. Any other type leaves FontFamily null.
            FontFamily = fontFamily as string ?? (fontFamily is OnPlatform<string> onPlatform ? (string)onPlatform : null);

            object obj;
            // No style is passed, so only the control's own value or the application resource
            // under the key "Colors" can supply the colour. Anything that is not a Color falls
            // back to LightGray.
            Color separatorColor = (Color)((obj = AnyNotNull(SeparatorColor, SeparatorColorProperty, nameof(SeparatorColor), (Style)null, "Colors")) is Color ? obj : Color.LightGray);
            SeparatorColor = separatorColor;

            // With an icon the content grid gets 16 horizontal and 24 vertical margin. Nothing
            // here restores the margin if the icon is later cleared.
            if (IconImageSource != null)
                ContentGrid.Margin = new Thickness(16, 24, 16, 24);
        }

        /// <summary>
        /// Returns the first value found, or null when every source fails. The property and type
        /// names are matched with ordinal, case-sensitive string comparison.
        /// </summary>
        private static object AnyNotNull(object thisValue, BindableProperty bindableProperty, string bindablePropertyName,
            Style style, string styleName)
        {
            // A value equal to the property's default counts as unset. An explicit Color.Black for
            // TextColor therefore still lets the style override it.
            if (thisValue != null && !thisValue.Equals(bindableProperty.DefaultValue))
                return thisValue;

            // Only the first setter with a matching property name is used when a style defines
            // several.
            if (style != null && style.Setters.Any(setter => string.CompareOrdinal(setter.Property.PropertyName, bindablePropertyName) == 0))
            {
                var firstOrDefault = style.Setters.FirstOrDefault(setter => string.CompareOrdinal(setter.Property.PropertyName, bindablePropertyName) == 0);
                return firstOrDefault?.Value;
            }

            // If the key is absent, the resource stays null and the later steps return null.
            Application.Current.Resources.TryGetValue(styleName, out var resource);

            // The resource itself is returned when its runtime type name equals the property name.
            if (string.CompareOrdinal(resource?.GetType().Name, bindablePropertyName) == 0)
                return resource;

            // Otherwise the resource is cast to Style, and the value of its first setter for the
            // property is returned.
            return ((Style)resource)?.Setters.FirstOrDefault(setter => string.CompareOrdinal(setter.Property.PropertyName, bindablePropertyName) == 0)?.Value;
        }
        }
}
