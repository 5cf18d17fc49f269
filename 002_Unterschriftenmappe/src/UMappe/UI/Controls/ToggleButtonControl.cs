/*
 * Defines a toggle-button content view whose text, font, toggle state and separator settings are
 * exposed as bindable properties for its XAML layout. When the binding context changes, the text
 * color, font size, font family and separator color are each resolved in order: a value that
 * differs from the property default wins, then a matching setter in the assigned TextStyle, then a
 * setter in a named application-level style, and finally a hard-coded fallback. The resolved
 * values are written back into the same properties, so on a later binding-context change any that
 * differ from the defaults are treated as explicitly set and kept.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
        public partial class ToggleButtonControl : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                nameof(Text),
                typeof(string),
                typeof(ToggleButtonControl),
                string.Empty,
                BindingMode.OneWay);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(
                nameof(TextColor),
                typeof(Color),
                typeof(ToggleButtonControl),
                Color.Black,
                BindingMode.OneWay);

        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create(
                nameof(FontFamily),
                typeof(string),
                typeof(ToggleButtonControl),
                Font.Default.FontFamily,
                BindingMode.OneWay);

        public static readonly BindableProperty FontSizeProperty =
           BindableProperty.Create(
               nameof(FontSize),
               typeof(double),
               typeof(ToggleButtonControl),
               Font.Default.FontSize,
               BindingMode.OneWay);

        public static readonly BindableProperty TextStyleProperty =
           BindableProperty.Create(
               nameof(TextStyle),
               typeof(Style),
               typeof(ToggleButtonControl),
               null,
               BindingMode.OneWay);

        /// <summary>
        /// Binds two-way by default, so a change to IsToggled flows back to a bound source property
        /// even when the binding does not ask for TwoWay.
        /// </summary>
        public static readonly BindableProperty IsToggledProperty =
            BindableProperty.Create(
                nameof(IsToggled),
                typeof(bool),
                typeof(ToggleButtonControl),
                false,
                BindingMode.TwoWay);

        public static readonly BindableProperty ToggleEnabledProperty =
            BindableProperty.Create(
                nameof(ToggleEnabled),
                typeof(bool),
                typeof(ToggleButtonControl),
                true,
                BindingMode.OneWay);

        public static readonly BindableProperty SeparatorVisibleProperty =
            BindableProperty.Create(
                nameof(SeparatorVisible),
                typeof(bool),
                typeof(ToggleButtonControl),
                true,
                BindingMode.OneWay);

        public static readonly BindableProperty SeparatorColorProperty =
            BindableProperty.Create(
                nameof(SeparatorColor),
                typeof(Color),
                typeof(ToggleButtonControl),
                Color.LightGray,
                BindingMode.OneWay);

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

        public bool IsToggled
        {
            get => (bool)GetValue(IsToggledProperty);
            set => SetValue(IsToggledProperty, value);
        }

        public bool ToggleEnabled
        {
            get => (bool)GetValue(ToggleEnabledProperty);
            set => SetValue(ToggleEnabledProperty, value);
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

        public ToggleButtonControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Picks a value for one property from up to three sources and returns the first match, or
        /// null when none applies; callers cast the result and supply their own fallback.
        /// </summary>
        private static object GetPropertyValue(
            object originalValue,
            BindableProperty targetProperty,
            string key,
            Style style,
            string localResKey
        )
        {
            // A value equal to the property default counts as unset. For example, TextColor is
            // Color.Black by default, so an explicitly set Black is still replaced by a style
            // setter, while Red is returned as is.
            if (originalValue != null && !originalValue.Equals(targetProperty.DefaultValue))
                return originalValue;
            
            // Setters are matched by property name only, so a setter for any property named like
            // the key is taken.
            if (style != null && style.Setters.Any(s => s.Property.PropertyName == key))
                    return style.Setters.FirstOrDefault(s => s.Property.PropertyName == key)?.Value;

            // Consulted only when the current value is default or null and TextStyle has no
            // matching setter; a resource Style lacking that setter yields null.
            if (
                Application.Current.Resources.TryGetValue(localResKey, out var res)
                && res is Style lStyle
            )
                return  lStyle.Setters.FirstOrDefault(s => s.Property.PropertyName == key)?.Value;
            
            // Reached when the resource key is missing, where res is null, or when the resource is
            // not a Style; the callers' as-casts turn a value of another type into null and then
            // use the fallback.
            return res;
        }
        
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A result that is not a Color becomes null through the as-cast, and Color.Black is
            // used instead.
            TextColor = GetPropertyValue(
                TextColor, TextColorProperty, nameof(TextColor), TextStyle, "LabelFontSizeStyle") as Color? ?? Color.Black;

            // A result that is not a double falls back to the default font size the same way.
            FontSize = GetPropertyValue(
                    FontSize, FontSizeProperty, nameof(FontSize), TextStyle, "LabelFontSizeStyle"
                ) as double? ?? Font.Default.FontSize;

            
            var fontFamily = GetPropertyValue(
                FontFamily, FontFamilyProperty, nameof(FontFamily), TextStyle, "LabelFontSizeStyle") ?? Font.Default.FontFamily;
            // A plain string is used directly; an OnPlatform<string> is converted to the value for
            // the running platform through its implicit string conversion, and any other type
            // leaves FontFamily null.
            FontFamily = fontFamily as string
                ?? (fontFamily is OnPlatform<string> platformFontFamily ? (string)platformFontFamily : null);

            // No style is passed here, so only a non-default current value or the separator
            // resource style can replace the light-gray fallback.
            SeparatorColor = GetPropertyValue(
                SeparatorColor, SeparatorColorProperty, nameof(SeparatorColor), null, "ListContentViewSeparatorColorStyle")
                as Color? ?? Color.LightGray;
        }
    }
}
