/*
 * Builds in code the list cell that shows one order: a card frame holding a nine-row, four-column
 * grid of labels, panels, an icon badge, a notice banner and a separator. Each binding has a
 * relative path and no Source, so it resolves against the cell's BindingContext. Styles, colors
 * and converters come from FindResource, which checks the page's resources before the
 * application's. Row heights, column widths and the icon source are parsed from strings with the
 * type converters XAML itself uses.
 */
using UMappe.Extensions;
using UMappe.UI.Controls;
using UMappe.UI.Controls.Tables;
using UMappe.ViewModels.Orders;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrdersPage : BaseContentPage
	{
		public OrdersPage()
		{
			// Loads the page's compiled XAML, including its Resources dictionary, which
			// FindResource reads later when cells are built.
			this.InitializeComponent();
		}

		/// <summary>
		/// A page-level entry wins over an application-level entry with the same key. If the page
		/// has no dictionary or lacks the key, the key goes to the application dictionary's
		/// indexer, which throws KeyNotFoundException rather than returning null. Callers cast the
		/// result directly, so a resource of the wrong type throws InvalidCastException.
		/// </summary>
		private object FindResource(string key)
		{
			if (this.Resources != null && this.Resources.TryGetValue(key, out object value))
				return value;
			return Application.Current.Resources[key];
		}

		/// <summary>
		/// GridLengthTypeConverter accepts the strings XAML uses for Height and Width. For example,
		/// "Auto" gives GridLength.Auto, "2*" gives a star length of 2, and "40" gives an absolute
		/// 40; the cast unboxes the returned object.
		/// </summary>
		private static GridLength ParseGridLength(string value)
		{
			return (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value);
		}

		/// <summary>
		/// Returns a new, independent cell tree on every call, with no BindingContext set; whoever
		/// hosts the cell supplies the item it binds to.
		/// </summary>
		private ViewCell CreateOrderCell()
		{
			var cell = new ViewCell();

			var cardFrame = new Frame
			{
				BackgroundColor = (Color)this.FindResource(""),
				Margin = new Thickness(0, 0, 0, 0),
				Padding = new Thickness(0, 0, 0, 0)
			};

			var grid = new Grid
			{
				Margin = new Thickness(10, 20, 10, 0),
				RowSpacing = 0
			};
			// Nine rows, indices 0 to 8. Row 1 holds no child, and rows 3 and 5 are only crossed
			// by the icon badge (rows 2–4) and the status panel (rows 4–6).
			grid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength("") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength("") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength("") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength("") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength("") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength("") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength("") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength("") });
			grid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength("") });
			// Four columns, indices 0 to 3. Column 3 is used only by the icon badge and by the
			// separator's span.
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ParseGridLength("") });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ParseGridLength("") });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ParseGridLength("") });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = ParseGridLength("") });

			// Header
			var headerLabel = new Label { Margin = new Thickness(0, 0, 0, 0) };
			Grid.SetRow(headerLabel, 0);
			Grid.SetColumn(headerLabel, 0);
			// Spans columns 0–2, so the header never reaches column 3.
			Grid.SetColumnSpan(headerLabel, 3);
			headerLabel.SetBinding(Label.TextProperty, new Binding("", converter: (IValueConverter)this.FindResource("")));
			headerLabel.Style = (Style)this.FindResource("");
			grid.Children.Add(headerLabel);

			// Description
			var descriptionLabel = new Label();
			descriptionLabel.SetBinding(Label.TextProperty, new Binding("", converter: (IValueConverter)this.FindResource("")));
			Grid.SetRow(descriptionLabel, 2);
			Grid.SetColumn(descriptionLabel, 0);
			// Takes columns 0–1 of row 2, leaving column 2 of that row to the value panel.
			Grid.SetColumnSpan(descriptionLabel, 2);
			descriptionLabel.Style = (Style)this.FindResource("");
			grid.Children.Add(descriptionLabel);

			// Value
			var valuePanel = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.End
			};
			// One visibility binding on the panel shows or hides both value labels together.
			valuePanel.SetBinding(VisualElement.IsVisibleProperty, new Binding("", converter: (IValueConverter)this.FindResource("")));
			Grid.SetRow(valuePanel, 2);
			Grid.SetColumn(valuePanel, 2);

			var valueLabel = new Label();
			valueLabel.SetBinding(Label.TextProperty, new Binding(""));
			valueLabel.Style = (Style)this.FindResource("");
			valuePanel.Children.Add(valueLabel);

			var formattedValueLabel = new Label();
			formattedValueLabel.SetBinding(Label.TextProperty, new Binding("", converter: (IValueConverter)this.FindResource("")));
			formattedValueLabel.Style = (Style)this.FindResource("");
			valuePanel.Children.Add(formattedValueLabel);
			grid.Children.Add(valuePanel);

			// First caption and value
			var firstCaptionLabel = new Label();
			Grid.SetRow(firstCaptionLabel, 4);
			Grid.SetColumn(firstCaptionLabel, 0);
			// The converter parameter is handed to the converter's Convert call alongside the
			// bound value.
			firstCaptionLabel.SetBinding(Label.TextProperty, new Binding("", converter: (IValueConverter)this.FindResource(""), converterParameter: ""));
			firstCaptionLabel.Style = (Style)this.FindResource("");
			grid.Children.Add(firstCaptionLabel);

			var firstValueLabel = new Label();
			Grid.SetRow(firstValueLabel, 4);
			Grid.SetColumn(firstValueLabel, 1);
			firstValueLabel.SetBinding(Label.TextProperty, new Binding(""));
			// NoWrap keeps the value on a single line, unlike the word-wrapped labels in row 6.
			firstValueLabel.LineBreakMode = LineBreakMode.NoWrap;
			firstValueLabel.Style = (Style)this.FindResource("");
			grid.Children.Add(firstValueLabel);

			// Second caption and value
			var secondCaptionLabel = new Label();
			Grid.SetRow(secondCaptionLabel, 6);
			Grid.SetColumn(secondCaptionLabel, 0);
			secondCaptionLabel.SetBinding(Label.TextProperty, new Binding("", converter: (IValueConverter)this.FindResource(""), converterParameter: ""));
			secondCaptionLabel.Style = (Style)this.FindResource("");
			grid.Children.Add(secondCaptionLabel);

			// Both labels sit side by side and wrap by word, so a long value can make this panel
			// taller than one line.
			var secondValuePanel = new StackLayout { Orientation = StackOrientation.Horizontal };
			Grid.SetRow(secondValuePanel, 6);
			Grid.SetColumn(secondValuePanel, 1);

			var secondValueLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
			secondValueLabel.SetBinding(Label.TextProperty, new Binding(""));
			secondValueLabel.Style = (Style)this.FindResource("");
			secondValuePanel.Children.Add(secondValueLabel);

			var secondValueExtraLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
			secondValueExtraLabel.SetBinding(Label.TextProperty, new Binding(""));
			secondValueExtraLabel.Style = (Style)this.FindResource("");
			secondValuePanel.Children.Add(secondValueExtraLabel);
			grid.Children.Add(secondValuePanel);

			// Status
			var statusPanel = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.End
			};
			// Spanning rows 4–6 with centered vertical options places the status beside both
			// caption and value pairs.
			Grid.SetRow(statusPanel, 4);
			Grid.SetRowSpan(statusPanel, 3);
			Grid.SetColumn(statusPanel, 2);

			var statusLabel = new Label();
			// Each status label has its own visibility binding, so either label can appear without
			// the other.
			statusLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("", converter: (IValueConverter)this.FindResource("")));
			statusLabel.SetBinding(Label.TextProperty, new Binding("", converter: (IValueConverter)this.FindResource("")));
			// TailTruncation cuts an over-long status at the end with an ellipsis instead of
			// wrapping.
			statusLabel.LineBreakMode = LineBreakMode.TailTruncation;
			statusLabel.Style = (Style)this.FindResource("");
			statusPanel.Children.Add(statusLabel);

			var statusDetailLabel = new Label();
			statusDetailLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("", converter: (IValueConverter)this.FindResource("")));
			statusDetailLabel.SetBinding(Label.TextProperty, new Binding(""));
			// Layout may shrink the label when space is short, but not below 28 units of width.
			statusDetailLabel.MinimumWidthRequest = 28;
			statusDetailLabel.Style = (Style)this.FindResource("");
			statusPanel.Children.Add(statusDetailLabel);
			grid.Children.Add(statusPanel);

			// Icon badge
			var iconFrame = new Frame
			{
				Margin = new Thickness(15, 0, 0, 0),
				Padding = new Thickness(0),
				CornerRadius = 8f,
				IsClippedToBounds = true,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = 16,
				WidthRequest = 16,
				BackgroundColor = (Color)this.FindResource(""),
				HasShadow = false
			};
			// A 16×16 frame with CornerRadius 8, half its size, is drawn as a circle, and
			// IsClippedToBounds trims the icon to that circle.
			Grid.SetRow(iconFrame, 2);
			Grid.SetRowSpan(iconFrame, 3);
			Grid.SetColumn(iconFrame, 3);

			var icon = new Icon { Margin = new Thickness(2) };
			// On any platform other than iOS or Android, iconSource is null, so the icon gets no
			// image.
			string iconSource = Device.RuntimePlatform == Device.iOS ? ""
				: Device.RuntimePlatform == Device.Android ? ""
				: null;
			// ImageSourceConverter is the converter XAML applies to image sources; it turns the
			// string into an ImageSource.
			icon.Source = iconSource != null ? (ImageSource)new ImageSourceConverter().ConvertFromInvariantString(iconSource) : null;
			icon.BackgroundColor = (Color)this.FindResource("");
			icon.Foreground = (Color)this.FindResource("");
			iconFrame.Content = icon;
			grid.Children.Add(iconFrame);

			// Notice banner
			var noticeFrame = new Frame
			{
				Margin = new Thickness(0, 10, 0, 0),
				Padding = new Thickness(16, 1, 16, 1),
				CornerRadius = 8f,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.End,
				BackgroundColor = (Color)this.FindResource(""),
				HasShadow = false
			};
			// The banner takes row 7 across columns 0–2, directly above the separator row.
			Grid.SetRow(noticeFrame, 7);
			Grid.SetRowSpan(noticeFrame, 1);
			Grid.SetColumn(noticeFrame, 0);
			Grid.SetColumnSpan(noticeFrame, 3);
			// The multi-value converter combines three bound values into the banner's IsVisible.
			// It receives the values in the order the bindings are added.
			var noticeVisibility = new MultiBinding
			{
				Converter = (IMultiValueConverter)this.FindResource("")
			};
			noticeVisibility.Bindings.Add(new Binding(""));
			noticeVisibility.Bindings.Add(new Binding(""));
			noticeVisibility.Bindings.Add(new Binding(""));
			noticeFrame.SetBinding(VisualElement.IsVisibleProperty, noticeVisibility);

			var noticeLabel = new Label();
			var noticeText = new LanguageUpdaterExtension { Text = "" };
			// The markup extension is invoked directly, as XAML would invoke it, but with a null
			// service provider; the BindingBase it returns drives the label's Text.
			noticeLabel.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)noticeText).ProvideValue(null));
			noticeLabel.HorizontalOptions = LayoutOptions.Center;
			noticeLabel.TextColor = (Color)this.FindResource("");
			noticeLabel.Style = (Style)this.FindResource("");
			noticeFrame.Content = noticeLabel;
			grid.Children.Add(noticeFrame);

			// Separator
			var separator = new BoxView
			{
				HeightRequest = 1,
				Margin = new Thickness(-10, 0, -10, 0),
				VerticalOptions = LayoutOptions.End
			};
			// The −10 horizontal margin cancels the grid's 10-unit side margins, so the 1-unit
			// line spans the card's full width in the last row.
			Grid.SetRow(separator, 8);
			Grid.SetColumnSpan(separator, 4);
			separator.Color = (Color)this.FindResource("");
			grid.Children.Add(separator);

			// The grid becomes the frame's content and the frame becomes the cell's view; the cell
			// itself stays unbound until its host assigns an item.
			cardFrame.Content = grid;
			cell.View = cardFrame;
			return cell;
		}
	}
}
