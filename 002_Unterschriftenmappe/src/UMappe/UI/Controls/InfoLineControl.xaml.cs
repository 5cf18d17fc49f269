/*
 * Displays a title and a value whose text color, font size and font family can each be bound, with
 * an optional Style for each part. On every binding context change the six appearance properties
 * are resolved one by one. An explicitly set value comes first, then a matching setter in the
 * part's Style, then an application-wide style found under a fixed resource key, then a hard-coded
 * fallback. The resolved values are written back into the bindable properties.
 */
using System;
using System.Linq;

using Xamarin.Forms;

namespace UMappe.UI.Controls
{
    public partial class InfoLineControl : ContentView
    {
        /// <summary>
        /// The defaults given here matter beyond initial state: the resolver treats a property
        /// whose value equals its default as unset. So explicitly setting TitleColor to Color.Black
        /// still lets a style override it.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(InfoLineControl), string.Empty);

        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(nameof(TitleColor), typeof(Color), typeof(InfoLineControl), Color.Black);

        public static readonly BindableProperty TitleFontFamilyProperty = BindableProperty.Create(nameof(TitleFontFamily), typeof(string), typeof(InfoLineControl), Font.Default.FontFamily);

        public static readonly BindableProperty TitleFontSizeProperty = BindableProperty.Create(nameof(TitleFontSize), typeof(double), typeof(InfoLineControl), Font.Default.FontSize);

        /// <summary>
        /// The two Style properties are only read as sources of setters during resolution; their
        /// null default skips the per-part style step.
        /// </summary>
        public static readonly BindableProperty TitleStyleProperty = BindableProperty.Create(nameof(TitleStyle), typeof(Style), typeof(InfoLineControl), null);

        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(string), typeof(InfoLineControl), string.Empty);

        public static readonly BindableProperty ValueColorProperty = BindableProperty.Create(nameof(ValueColor), typeof(Color), typeof(InfoLineControl), Color.Black);

        public static readonly BindableProperty ValueFontFamilyProperty = BindableProperty.Create(nameof(ValueFontFamily), typeof(string), typeof(InfoLineControl), Font.Default.FontFamily);

        public static readonly BindableProperty ValueFontSizeProperty = BindableProperty.Create(nameof(ValueFontSize), typeof(double), typeof(InfoLineControl), Font.Default.FontSize);

        public static readonly BindableProperty ValueStyleProperty = BindableProperty.Create(nameof(ValueStyle), typeof(Style), typeof(InfoLineControl), null);

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public Color TitleColor
        {
            get => (Color) GetValue(TitleColorProperty);
            set => SetValue(TitleColorProperty, value);
        }

        public string TitleFontFamily
        {
            get => (string) GetValue(TitleFontFamilyProperty);
            set => SetValue(TitleFontFamilyProperty, value);
        }

        public double TitleFontSize
        {
            get => (double) GetValue(TitleFontSizeProperty);
            set => SetValue(TitleFontSizeProperty, value);
        }

        public Style TitleStyle
        {
            get => (Style) GetValue(TitleStyleProperty);
            set => SetValue(TitleStyleProperty, value);
        }

        public string Value
        {
            get => (string) GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public Color ValueColor
        {
            get => (Color) GetValue(ValueColorProperty);
            set => SetValue(ValueColorProperty, value);
        }

        public string ValueFontFamily
        {
            get => (string) GetValue(ValueFontFamilyProperty);
            set => SetValue(ValueFontFamilyProperty, value);
        }

        public double ValueFontSize
        {
            get => (double) GetValue(ValueFontSizeProperty);
            set => SetValue(ValueFontSizeProperty, value);
        }

        public Style ValueStyle
        {
            get => (Style) GetValue(ValueStyleProperty);
            set => SetValue(ValueStyleProperty, value);
        }

        public InfoLineControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resolved values are written back into the properties. A later binding context change
        /// therefore sees them as set, unless they equal the default, and the style lookup no
        /// longer replaces them.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A null result unboxes to a null Color? and falls back to black; a boxed Color
            // unboxes to its value.
            TitleColor = (Color?) GetValueOrStyleValueOrDefault(TitleColor, TitleColorProperty, nameof(Label.TextColor), TitleStyle, "InfoLineTitleStyle") ?? Color.Black;

            TitleFontSize = (double?) GetValueOrStyleValueOrDefault(TitleFontSize, TitleFontSizeProperty, nameof(Label.FontSize), TitleStyle, "InfoLineTitleStyle") ?? Font.Default.FontSize;

            var titleFontFamily =
                GetValueOrStyleValueOrDefault(TitleFontFamily, TitleFontFamilyProperty, nameof(Label.FontFamily), TitleStyle, "InfoLineTitleStyle") ??
                Font.Default.FontFamily;

            // A style setter may hold an OnPlatform<string>, whose conversion to string picks the
            // entry for the running platform. Any other non-string object becomes null through the
            // as cast.
            TitleFontFamily = titleFontFamily is OnPlatform<string> onPlatformTitleFontFamily ? (string) onPlatformTitleFontFamily : titleFontFamily as string;

            ValueColor = (Color?) GetValueOrStyleValueOrDefault(ValueColor, ValueColorProperty, nameof(Label.TextColor), ValueStyle, "InfoLineValueStyle") ?? Color.Black;

            ValueFontSize = (double?) GetValueOrStyleValueOrDefault(ValueFontSize, ValueFontSizeProperty, nameof(Label.FontSize), ValueStyle, "InfoLineValueStyle") ?? Font.Default.FontSize;

            var valueFontFamily =
                GetValueOrStyleValueOrDefault(ValueFontFamily, ValueFontFamilyProperty, nameof(Label.FontFamily), ValueStyle, "InfoLineValueStyle") ??
                Font.Default.FontFamily;

            ValueFontFamily = valueFontFamily is OnPlatform<string> onPlatformValueFontFamily ? (string) onPlatformValueFontFamily : valueFontFamily as string;
        }

        /// <summary>
        /// Returns value when it differs from the property's default. Otherwise it returns the
        /// Value of the first setter in style whose target property name ordinally equals
        /// propertyName. Failing that, it looks up resourceKey in the application resources. It may
        /// return null, which callers replace with their own fallback.
        /// </summary>
        private static object GetValueOrStyleValueOrDefault(object value, BindableProperty bindableProperty, string propertyName, Style style, string resourceKey)
        {
            // Equals runs on the boxed values, so a font size of 14.0 against a default of 14.0
            // counts as unset.
            bool isSet = value != null && !value.Equals(bindableProperty.DefaultValue);

            if (isSet)
            {
                return value;
            }

            // Matching is by property name alone, so a TextColor setter for any target type is
            // accepted.
            if (style != null && style.Setters.Any(setter => 
                string.CompareOrdinal(setter.Property.PropertyName, propertyName) == 0))
            {
                var setter = style.Setters.FirstOrDefault(s => 
                    string.CompareOrdinal(s.Property.PropertyName, propertyName) == 0);

                return setter?.Value;
            }

            // TryGetValue leaves the out value null when the key is missing.
            Application.Current.Resources.TryGetValue(resourceKey, out var fromApplicationResources);

            // A missing key gives a null type name, which compares unequal to propertyName, so
            // this branch runs: casting null to Style gives null and the method returns null.
            // Otherwise the resource is read as a Style and its matching setter supplies the
            // value.
            if (0 != string.CompareOrdinal(fromApplicationResources?.GetType().Name, propertyName))
            {
                var styleFromApplicationResources = (Style) fromApplicationResources;

                var setter = styleFromApplicationResources?.Setters.FirstOrDefault(s => 
                    string.CompareOrdinal(s.Property.PropertyName, propertyName) == 0);

                return setter?.Value;
            }

            // Reached only when the resource's runtime type name equals propertyName; the resource
            // object itself is then returned.
            return fromApplicationResources;
        }
    }
}
