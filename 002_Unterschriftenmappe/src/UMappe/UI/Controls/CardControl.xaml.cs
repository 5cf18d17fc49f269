/*
 * A card view whose text colour, size and font family are bindable properties. Each is re-resolved
 * when the binding context changes. A value that differs from the property's registered default is
 * kept. Otherwise the matching setter in TextStyle is used, then a setter in the application
 * resource keyed "Label", and finally a fixed fallback.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.UI.Controls
{
	public partial class CardControl : ContentView
	{
		public static readonly BindableProperty TextProperty =
			BindableProperty.Create(nameof(Text),
			typeof(string),
			typeof(CardControl),
			string.Empty,
			BindingMode.TwoWay);

		public static readonly BindableProperty TextColorProperty =
			BindableProperty.Create(
				nameof(TextColor),
				typeof(Color),
				typeof(CardControl),
				Color.Black,
				BindingMode.TwoWay);

		public static readonly BindableProperty FontFamilyProperty =
			BindableProperty.Create(
				nameof(FontFamily),
				typeof(string),
				typeof(CardControl),
				Font.Default.FontFamily,
				BindingMode.TwoWay);

		public static readonly BindableProperty FontSizeProperty =
			BindableProperty.Create(
				nameof(FontSize),
				typeof(double),
				typeof(CardControl),
				Font.Default.FontSize,
				BindingMode.TwoWay);

		public static readonly BindableProperty TextStyleProperty =
			BindableProperty.Create(
				nameof(TextStyle),
				typeof(Style),
				typeof(CardControl),
				null,
				BindingMode.TwoWay);

		public static readonly BindableProperty SeparatorVisibleProperty =
			BindableProperty.Create(
				nameof(SeparatorVisible),
				typeof(bool),
				typeof(MenuButtonControl),
				true,
				BindingMode.TwoWay);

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

		public bool SeparatorVisible
		{
			get => (bool)GetValue(SeparatorVisibleProperty);
			set => SetValue(SeparatorVisibleProperty, value);
		}

		public CardControl()
		{
			InitializeComponent();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// A value equal to the default, such as an explicitly set Color.Black, counts as unset
			// here and can be replaced by a style's colour.
			TextColor = (Color?)GetTextValue(TextColor, TextColorProperty, nameof(Label.TextColor), TextStyle) ?? Color.Black;
			FontSize = (double?)GetTextValue(FontSize, FontSizeProperty, nameof(Label.FontSize), TextStyle) ?? Font.Default.FontSize;

			var fontFamily = GetTextValue(FontFamily, FontFamilyProperty, nameof(Label.FontFamily), TextStyle) ?? Font.Default.FontFamily;
			// A style setter may supply an OnPlatform<string> rather than a plain string, so the
			// explicit conversion picks the current platform's font name.
			FontFamily = fontFamily is string ss ? ss : (string)(OnPlatform<string>)fontFamily;
		}

		private static object GetTextValue(object value, BindableProperty prop, string prop2, Style style)
		{
			// Null or the registered default means "not set". For example, a FontSize equal to
			// Font.Default.FontSize falls through to the style lookups.
			if (value != null && !value.Equals(prop.DefaultValue))
				return value;

			// When TextStyle has a setter for the matching Label property name, its value is
			// returned, even if null, and the application resource is not consulted.
			if (style != null && style.Setters.Any(s => string.CompareOrdinal(s.Property.PropertyName, prop2) == 0))
			{

				var setter = style.Setters.FirstOrDefault(s => string.CompareOrdinal(s.Property.PropertyName, prop2) == 0);

				return setter?.Value;
			}
			// TryGetValue leaves style2 null when no "Label" resource exists, so the cast yields
			// null and the method returns null.
			Application.Current.Resources.TryGetValue(nameof(Label), out object style2);

			var _style2 = (Style)style2;

			if (_style2 == null)
				return null;

			var _setter2 = _style2.Setters.FirstOrDefault(s => string.CompareOrdinal(s.Property.PropertyName, prop2) == 0);

			return _setter2?.Value;
		}
	}
}
