using System;
using System.Linq;
using System.Windows.Input;

using FFImageLoading.Forms;

using Syncfusion.XForms.ButtonView;
using Syncfusion.XForms.TextInputLayout;

using Xamarin.Forms;

namespace UMappe.UI.Controls
{
    public partial class CustomEntry
    {
        /// <summary>
        /// The title property.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(
                nameof(Title),
                typeof(string),
                typeof(CustomEntry),
                string.Empty,
                BindingMode.OneWay);

        /// <summary>
        /// The text property.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(
                nameof(Text),
                typeof(string),
                typeof(CustomEntry),
                string.Empty,
                BindingMode.TwoWay);
        
        /// <summary>
        /// The title color property.
        /// </summary>
        public static readonly BindableProperty TitleColorProperty =
            BindableProperty.Create(
                nameof(TitleColor),
                typeof(Color),
                typeof(CustomEntry),
                Color.Black,
                BindingMode.OneWay);

        /// <summary>
        /// The title font family property.
        /// </summary>
        public static readonly BindableProperty TitleFontFamilyProperty =
            BindableProperty.Create(
                nameof(TitleFontFamily),
                typeof(string),
                typeof(CustomEntry),
                Font.Default.FontFamily,
                BindingMode.OneWay);

        /// <summary>
        /// The title font size property.
        /// </summary>
        public static readonly BindableProperty TitleFontSizeProperty =
            BindableProperty.Create(
                nameof(TitleFontSize),
                typeof(double),
                typeof(CustomEntry),
                Font.Default.FontSize,
                BindingMode.OneWay);

        /// <summary>
        /// The title style property.
        /// </summary>
        public static readonly BindableProperty TitleStyleProperty =
            BindableProperty.Create(
                nameof(TitleStyle),
                typeof(Style),
                typeof(CustomEntry),
                default(Style),
                BindingMode.OneWay);

        /// <summary>
        /// The helper text property.
        /// </summary>
        public static readonly BindableProperty HelperTextProperty =
            BindableProperty.Create(
                nameof(HelperText),
                typeof(string),
                typeof(CustomEntry),
                string.Empty,
                BindingMode.OneWay);

        /// <summary>
        /// The helper text color property.
        /// </summary>
        public static readonly BindableProperty HelperTextColorProperty =
            BindableProperty.Create(
                nameof(HelperTextColor),
                typeof(Color),
                typeof(CustomEntry),
                Color.Black,
                BindingMode.OneWay);

        /// <summary>
        /// The helper text font family property.
        /// </summary>
        public static readonly BindableProperty HelperTextFontFamilyProperty =
            BindableProperty.Create(
                nameof(HelperTextFontFamily),
                typeof(string),
                typeof(CustomEntry),
                Font.Default.FontFamily,
                BindingMode.OneWay);

        /// <summary>
        /// The helper text font size property.
        /// </summary>
        public static readonly BindableProperty HelperTextFontSizeProperty =
            BindableProperty.Create(
                nameof(HelperTextFontSize),
                typeof(double),
                typeof(CustomEntry),
                Font.Default.FontSize,
                BindingMode.OneWay);

        /// <summary>
        /// The helper text style property.
        /// </summary>
        public static readonly BindableProperty HelperTextStyleProperty =
            BindableProperty.Create(
                nameof(HelperTextStyle),
                typeof(Style),
                typeof(CustomEntry),
                default(Style),
                BindingMode.OneWay);

        /// <summary>
        /// The font family property.
        /// </summary>
        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create(
                nameof(FontFamily),
                typeof(string),
                typeof(CustomEntry),
                Font.Default.FontFamily,
                BindingMode.OneWay);

        /// <summary>
        /// The font size property.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(
                nameof(FontSize),
                typeof(double),
                typeof(CustomEntry),
                Font.Default.FontSize,
                BindingMode.OneWay);

        /// <summary>
        /// The text style property.
        /// </summary>
        public static readonly BindableProperty TextStyleProperty =
            BindableProperty.Create(
                nameof(TextStyle),
                typeof(Style),
                typeof(CustomEntry),
                default(Style),
                BindingMode.OneWay);

        /// <summary>
        /// The text color property.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(
                nameof(TextColor),
                typeof(Color),
                typeof(CustomEntry),
                Color.Black,
                BindingMode.OneWay);

        /// <summary>
        /// The image property.
        /// </summary>
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(
                nameof(Image),
                typeof(ImageSource),
                typeof(CustomEntry),
                default(ImageSource),
                BindingMode.OneWay);

        /// <summary>
        /// The image color property.
        /// </summary>
        public static readonly BindableProperty ImageColorProperty =
            BindableProperty.Create(
                nameof(ImageColor),
                typeof(Color),
                typeof(CustomEntry),
                Color.Default,
                BindingMode.OneWay);

        /// <summary>
        /// The trailing image property.
        /// </summary>
        public static readonly BindableProperty TrailingImageProperty =
            BindableProperty.Create(
                nameof(TrailingImage),
                typeof(ImageSource),
                typeof(CustomEntry),
                default(ImageSource),
                BindingMode.OneWay);

        /// <summary>
        /// The is password property.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty =
            BindableProperty.Create(
                nameof(IsPassword),
                typeof(bool),
                typeof(CustomEntry),
                default(bool),
                BindingMode.OneWay);

        /// <summary>
        /// The IsReadOnly property allow to specify if the editor allow user input or if the content is just displayed
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty =
            BindableProperty.Create(
                nameof(IsReadOnly),
                typeof(bool),
                typeof(CustomEntry),
                default(bool),
                BindingMode.OneWay);

        /// <summary>
        /// The return command property.
        /// </summary>
        public static readonly BindableProperty ReturnCommandProperty =
            BindableProperty.Create(
                nameof(ReturnCommand),
                typeof(ICommand),
                typeof(CustomEntry),
                default(ICommand),
                BindingMode.OneWay);

        /// <summary>
        /// The text changed command property.
        /// </summary>
        public static readonly BindableProperty TextChangedCommandProperty =
            BindableProperty.Create(
                nameof(TextChangedCommand),
                typeof(ICommand),
                typeof(CustomEntry),
                default(ICommand),
                BindingMode.OneWay);

        /// <summary>
        /// The trailing image command property.
        /// </summary>
        public static readonly BindableProperty TrailingImageCommandProperty =
            BindableProperty.Create(
                nameof(TrailingImageCommand),
                typeof(ICommand),
                typeof(CustomEntry),
                default(ICommand),
                BindingMode.OneWay);

        /// <summary>
        /// The IsTrailingImageVisible property specify if the trailing image should be visible
        /// </summary>
        public static readonly BindableProperty IsTrailingImageVisibleProperty =
            BindableProperty.Create(
                nameof(IsTrailingImageVisible),
                typeof(bool),
                typeof(CustomEntry),
                false,
                BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get => (string)this.GetValue(TitleProperty);
            set => this.SetValue(TitleProperty, value);
        }

        /// <summary>
        /// Gets or sets the title color.
        /// </summary>
        public Color TitleColor
        {
            get => (Color)this.GetValue(TitleColorProperty);
            set => this.SetValue(TitleColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the title font family.
        /// </summary>
        public string TitleFontFamily
        {
            get => (string)this.GetValue(TitleFontFamilyProperty);
            set => this.SetValue(TitleFontFamilyProperty, value);
        }

        /// <summary>
        /// Gets or sets the title font size.
        /// </summary>
        public double TitleFontSize
        {
            get => (double)this.GetValue(TitleFontSizeProperty);
            set => this.SetValue(TitleFontSizeProperty, value);
        }

        /// <summary>
        /// Gets or sets the title style.
        /// </summary>
        public Style TitleStyle
        {
            get => (Style)this.GetValue(TitleStyleProperty);
            set => this.SetValue(TitleStyleProperty, value);
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text
        {
            get => (string)this.GetValue(TextProperty);
            set => this.SetValue(TextProperty, value);
        }

        /// <summary>
        /// Gets or sets the helper text.
        /// </summary>
        public string HelperText
        {
            get => (string)this.GetValue(HelperTextProperty);
            set => this.SetValue(HelperTextProperty, value);
        }

        /// <summary>
        /// Gets or sets the helper text color.
        /// </summary>
        public Color HelperTextColor
        {
            get => (Color)this.GetValue(HelperTextColorProperty);
            set => this.SetValue(HelperTextColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the helper text font family.
        /// </summary>
        public string HelperTextFontFamily
        {
            get => (string)this.GetValue(HelperTextFontFamilyProperty);
            set => this.SetValue(HelperTextFontFamilyProperty, value);
        }

        /// <summary>
        /// Gets or sets the helper text font size.
        /// </summary>
        public double HelperTextFontSize
        {
            get => (double)this.GetValue(HelperTextFontSizeProperty);
            set => this.SetValue(HelperTextFontSizeProperty, value);
        }

        /// <summary>
        /// Gets or sets the helper text style.
        /// </summary>
        public Style HelperTextStyle
        {
            get => (Style)this.GetValue(HelperTextStyleProperty);
            set => this.SetValue(HelperTextStyleProperty, value);
        }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        public ImageSource Image
        {
            get => (ImageSource)this.GetValue(ImageProperty);
            set => this.SetValue(ImageProperty, value);
        }

        /// <summary>
        /// Gets or sets the image color.
        /// </summary>
        public Color ImageColor
        {
            get => (Color)this.GetValue(ImageColorProperty);
            set => this.SetValue(ImageColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the trailing image.
        /// </summary>
        public ImageSource TrailingImage
        {
            get => (ImageSource)this.GetValue(TrailingImageProperty);
            set => this.SetValue(TrailingImageProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the trailing image is visible.
        /// </summary>
        public bool IsTrailingImageVisible
        {
            get => (bool)this.GetValue(IsTrailingImageVisibleProperty);
            set => this.SetValue(IsTrailingImageVisibleProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text is a password.
        /// </summary>
        public bool IsPassword
        {
            get => (bool)this.GetValue(IsPasswordProperty);
            set => this.SetValue(IsPasswordProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text is read only.
        /// </summary>
        public bool IsReadOnly
        {
            get => (bool)this.GetValue(IsReadOnlyProperty);
            set => this.SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// Gets or sets the return command.
        /// </summary>
        public ICommand ReturnCommand
        {
            get => (ICommand)this.GetValue(ReturnCommandProperty);
            set => this.SetValue(ReturnCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        public Color TextColor
        {
            get => (Color)this.GetValue(TextColorProperty);
            set => this.SetValue(TextColorProperty, value);
        }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        public string FontFamily
        {
            get => (string)this.GetValue(FontFamilyProperty);
            set => this.SetValue(FontFamilyProperty, value);
        }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        public double FontSize
        {
            get => (double)this.GetValue(FontSizeProperty);
            set => this.SetValue(FontSizeProperty, value);
        }

        /// <summary>
        /// Gets or sets the text style.
        /// </summary>
        public Style TextStyle
        {
            get => (Style)this.GetValue(TextStyleProperty);
            set => this.SetValue(TextStyleProperty, value);
        }

        /// <summary>
        /// Gets or sets the text changed command.
        /// </summary>
        public ICommand TextChangedCommand
        {
            get => (ICommand)this.GetValue(TextChangedCommandProperty);
            set => this.SetValue(TextChangedCommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the trailing image command.
        /// </summary>
        public ICommand TrailingImageCommand
        {
            get => (ICommand)this.GetValue(TrailingImageCommandProperty);
            set => this.SetValue(TrailingImageCommandProperty, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomEntry"/> class.
        /// </summary>
        public CustomEntry()
        {
            // InitializeComponent creates the named XAML elements such as
            // ReserveSpaceForLeadingView. OnBindingContextChanged uses that element, so this call
            // must complete before a binding context is applied.
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Called when [binding context changed].
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            // Each resolved value is written back into its property. After the first pass a value
            // taken from a style no longer equals the default, so later passes keep it instead of
            // looking at the styles again.
            base.OnBindingContextChanged();

            // The title style is searched for a setter named "TextColor", not "TitleColor". A
            // style meant for the title therefore supplies its color through TextColor, and the
            // same holds for FontSize and FontFamily below.
            var titleColor = GetValueOrDefault(this.TitleColor, TitleColorProperty, nameof(TextColor), this.TitleStyle, nameof(TitleStyle));
            // A null result, meaning nothing was set anywhere, falls back to black. A non-null
            // result must be a boxed Color.
            this.TitleColor = titleColor != null ? (Color)titleColor : Color.Black;

            // The style or resource value must be a boxed double or null for this cast to succeed.
            var titleFontSize = (double?)GetValueOrDefault(this.TitleFontSize, TitleFontSizeProperty, nameof(FontSize), this.TitleStyle, nameof(TitleStyle));
            this.TitleFontSize = titleFontSize != null ? (double)titleFontSize : Font.Default.FontSize;

            // A font family from a style may be a plain string or an OnPlatform<string>. The null
            // case is replaced by the platform default before the type test.
            var titleFontFamily = GetValueOrDefault(this.TitleFontFamily, TitleFontFamilyProperty, nameof(FontFamily), this.TitleStyle, nameof(TitleStyle)) ?? Font.Default.FontFamily;
            if (titleFontFamily is string s)
            {
                this.TitleFontFamily = s;
            }
            else
            {
                // The implicit conversion of OnPlatform<string> yields the value for the running
                // platform. Any type other than string or OnPlatform<string> fails this cast.
                this.TitleFontFamily = (OnPlatform<string>)titleFontFamily;
            }

            // Same resolution as for the title, using HelperTextStyle and the "HelperTextStyle"
            // resource key.
            var helperTextColor = GetValueOrDefault(this.HelperTextColor, HelperTextColorProperty, nameof(TextColor), this.HelperTextStyle, nameof(HelperTextStyle));
            this.HelperTextColor = helperTextColor != null ? (Color)helperTextColor : Color.Black;

            var helperTextFontSize = (double?)GetValueOrDefault(this.HelperTextFontSize, HelperTextFontSizeProperty, nameof(FontSize), this.HelperTextStyle, nameof(HelperTextStyle));
            this.HelperTextFontSize = helperTextFontSize != null ? (double)helperTextFontSize : Font.Default.FontSize;

            // Same string or OnPlatform<string> handling as the title font family.
            var helperTextFontFamily = GetValueOrDefault(this.HelperTextFontFamily, HelperTextFontFamilyProperty, nameof(FontFamily), this.HelperTextStyle, nameof(HelperTextStyle)) ?? Font.Default.FontFamily;
            if (helperTextFontFamily is string hs)
            {
                this.HelperTextFontFamily = hs;
            }
            else
            {
                this.HelperTextFontFamily = (OnPlatform<string>)helperTextFontFamily;
            }

            // The main text looks up its own property name "TextColor" in TextStyle or in the
            // "TextStyle" resource.
            var textColor = GetValueOrDefault(this.TextColor, TextColorProperty, nameof(TextColor), this.TextStyle, nameof(TextStyle));
            this.TextColor = textColor != null ? (Color)textColor : Color.Black;

            var fontSize = (double?)GetValueOrDefault(this.FontSize, FontSizeProperty, nameof(FontSize), this.TextStyle, nameof(TextStyle));
            this.FontSize = fontSize != null ? (double)fontSize : Font.Default.FontSize;

            // Same string or OnPlatform<string> handling as the title font family.
            var fontFamily = GetValueOrDefault(this.FontFamily, FontFamilyProperty, nameof(FontFamily), this.TextStyle, nameof(TextStyle)) ?? Font.Default.FontFamily;
            if (fontFamily is string fs)
            {
                this.FontFamily = fs;
            }
            else
            {
                this.FontFamily = (OnPlatform<string>)fontFamily;
            }

            // The leading view is only assigned when an image is set. If Image later becomes null,
            // the view built on an earlier pass stays in place. A new view is created on every
            // binding context change.
            if (this.Image != null)
            {
                // Color.Default means no tint, so a plain Image is used. Any other color goes to
                // the Icon's Foreground.
                if (this.ImageColor != Color.Default)
                {
                    // The 40-wide container holds a 24-wide icon aligned to the start, which
                    // leaves 16 units between the icon and the text.
                    this.ReserveSpaceForLeadingView.LeadingView = new ContentView()
                                                                      {
                                                                          WidthRequest = 40,
                                                                          Content = new Icon
                                                                                        {
                                                                                            Source = this.Image,
                                                                                            WidthRequest = 24,
                                                                                            HorizontalOptions = LayoutOptions.Start,
                                                                                            VerticalOptions = LayoutOptions.Start,
                                                                                            Foreground = this.ImageColor,
                                                                                        }
                                                                      };
                }
                else
                {
                    this.ReserveSpaceForLeadingView.LeadingView = new ContentView()
                                                                      {
                                                                          WidthRequest = 40,
                                                                          Content = new Image()
                                                                                        {
                                                                                            Source = this.Image,
                                                                                            WidthRequest = 24,
                                                                                            HorizontalOptions = LayoutOptions.Start,
                                                                                            VerticalOptions = LayoutOptions.Start,
                                                                                        }
                                                                      };
                }
            }
        }

        /// <summary>
        /// Gets the value or default.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="bindableProperty">The bindable property.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="style">The style.</param>
        /// <param name="styleTypeName">Name of the style type.</param>
        /// <returns>The object.</returns>
        private static object GetValueOrDefault(object element, BindableProperty bindableProperty, string propertyName, Style style, string styleTypeName)
        {
            // The lookup order is: a value that differs from the property's default, then a
            // matching setter on the style passed in, then the application resource keyed by
            // styleTypeName. A value explicitly set to the default (for example TitleColor =
            // Color.Black) looks the same as an unset one, so it falls through to the styles.
            if (element != null && !element.Equals(bindableProperty.DefaultValue))
            {
                return element;
            }

            // Setters are matched by property name, compared ordinally and case-sensitively, not
            // by BindableProperty identity. Any setter whose target property has that name counts,
            // whatever type the style targets.
            if (style != null && style.Setters.Any(a => string.CompareOrdinal(a.Property.PropertyName, propertyName) == 0))
            {
                // If several setters share the name, the first one wins. Its Value is returned as
                // stored, so the caller's cast decides which types are accepted.
                return style.Setters.FirstOrDefault(a => string.CompareOrdinal(a.Property.PropertyName, propertyName) == 0)?.Value;
            }

            // The return value of TryGetValue is ignored, so a missing key leaves res null.
            // Application.Current must be set when this runs.
            Application.Current.Resources.TryGetValue(styleTypeName, out var res);
            // When no resource was found, res?.GetType().Name is null, the comparison is non-zero,
            // and the method returns null. Only when the resource's runtime type name equals
            // propertyName is the resource itself returned instead of being read as a Style.
            if (string.CompareOrdinal(res?.GetType().Name, propertyName) != 0)
            {
                // A resource found under the style key must be a Style for this cast to succeed.
                var someTitleStyle = (Style)res;
                return someTitleStyle?.Setters.FirstOrDefault(a => string.CompareOrdinal(a.Property.PropertyName, propertyName) == 0)?.Value;
            }

            return res;
        }
    }
}
