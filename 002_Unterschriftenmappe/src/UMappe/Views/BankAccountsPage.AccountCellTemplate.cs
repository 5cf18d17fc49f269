/*
 * Builds the row template for a bank account list in code, as a Xamarin.Forms ViewCell. An outer
 * two-row grid holds a content grid and a one-pixel separator. The content grid places an icon on
 * the left, a header, two caption/value rows and a status indicator on the right. Each value slot
 * stacks two labels in the same cell, and the status column stacks an icon and an image. Within
 * each pair, visibility bindings decide which element shows. The static helpers resolve styles,
 * colors and converters from Application.Current.Resources, which must already hold every key
 * before CreateCell runs.
 */
using UMappe.Extensions;
using UMappe.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views
{
	public partial class BankAccountsPage : CustomToolbarPage
    {
		private sealed partial class AccountCellTemplate
		{
			/// <summary>
			/// Returns a new cell on each call, so every row gets its own view tree and bindings
			/// resolve against that row's BindingContext.
			/// </summary>
			internal object CreateCell()
			{
				var cell = new ViewCell();

				// The top margin of 20 and the separator's own top margin of 20 give equal spacing
				// above and below the content.
				var cellGrid = new Grid { Margin = new Thickness(0d, 20d, 0d, 0d) };
				cellGrid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength(n.a(20686)) });
				cellGrid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength(n.a(20686)) });

				var contentGrid = new Grid { Margin = new Thickness(10d, 0d, 10d, 0d) };
				// Row 0 of the outer grid holds the content; the separator takes row 1.
				Grid.SetRow(contentGrid, 0);
				contentGrid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength(n.a(20686)) });
				contentGrid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength(n.a(20686)) });
				contentGrid.RowDefinitions.Add(new RowDefinition { Height = ParseGridLength(n.a(20686)) });
				// Four columns: the icon uses column 0, the text uses columns 1 and 2, and the
				// status elements use column 3.
				contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ParseGridLength(n.a(20686)) });
				contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ParseGridLength(n.a(21104)) });
				contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ParseGridLength(n.a(21104)) });
				contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ParseGridLength(n.a(20686)) });

				var accountIcon = new Icon
				{
					Margin = new Thickness(0d, 0d, 10d, 0d),
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					WidthRequest = 32d
				};
				Grid.SetRow(accountIcon, 0);
				Grid.SetRowSpan(accountIcon, 3);
				Grid.SetColumn(accountIcon, 0);
				// Foreground and Source bind to the same path through the same converter, so that
				// converter must return a value suited to each target property.
				accountIcon.SetBinding(Icon.ForegroundProperty, new Binding(n.a(20692), converter: (IValueConverter)FindResource(n.a(20732))));
				accountIcon.SetBinding(Icon.SourceProperty, new Binding(n.a(20692), converter: (IValueConverter)FindResource(n.a(20732))));
				contentGrid.Children.Add(accountIcon);

				var headerLabel = CreateLabel(0, 1, n.a(20876));
				// A span of 2 lets the header stretch across both text columns above the
				// caption/value rows.
				Grid.SetColumnSpan(headerLabel, 2);
				headerLabel.SetBinding(Label.TextProperty, new Binding(n.a(20881), converter: (IValueConverter)FindResource(n.a(20919))));
				contentGrid.Children.Add(headerLabel);

				var firstCaptionLabel = CreateLabel(1, 1, n.a(20819));
				firstCaptionLabel.SetBinding(Label.TextProperty, Translated(n.a(20789)));
				contentGrid.Children.Add(firstCaptionLabel);

				var firstValueLabel = CreateLabel(1, 2, n.a(20819));
				firstValueLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(n.a(20953), converter: (IValueConverter)FindResource(n.a(20750))));
				firstValueLabel.SetBinding(Label.TextProperty, new Binding(n.a(20953)));
				contentGrid.Children.Add(firstValueLabel);

				// This label shares row 1, column 2 with the value label. The two IsVisible
				// bindings differ only in the converter parameter.
				var firstAlternativeLabel = CreateLabel(1, 2, n.a(20819));
				firstAlternativeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(n.a(20953), converter: (IValueConverter)FindResource(n.a(20750)), converterParameter: n.a(20956)));
				firstAlternativeLabel.SetBinding(Label.TextProperty, new Binding(n.a(20933)));
				contentGrid.Children.Add(firstAlternativeLabel);

				var secondCaptionLabel = CreateLabel(2, 1, n.a(20819));
				secondCaptionLabel.SetBinding(Label.TextProperty, Translated(n.a(20983)));
				contentGrid.Children.Add(secondCaptionLabel);

				var secondValueLabel = CreateLabel(2, 2, n.a(20819));
				secondValueLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(n.a(20764), converter: (IValueConverter)FindResource(n.a(20750))));
				secondValueLabel.SetBinding(Label.TextProperty, new Binding(n.a(20764)));
				contentGrid.Children.Add(secondValueLabel);

				var secondAlternativeLabel = CreateLabel(2, 2, n.a(20819));
				secondAlternativeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(n.a(20764), converter: (IValueConverter)FindResource(n.a(20750)), converterParameter: n.a(20956)));
				secondAlternativeLabel.SetBinding(Label.TextProperty, new Binding(n.a(21100)));
				contentGrid.Children.Add(secondAlternativeLabel);

				var statusIcon = new Icon
				{
					Margin = new Thickness(15d, 0d, 0d, 0d),
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center,
					HeightRequest = 20d
				};
				Grid.SetRow(statusIcon, 0);
				Grid.SetColumn(statusIcon, 3);
				Grid.SetRowSpan(statusIcon, 3);
				// The icon binds IsVisible directly, while the image in the same cell reads the
				// same path through a converter.
				statusIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding(n.a(22100)));
				// On platforms other than iOS and Android, PlatformImage returns null and the icon
				// shows no image.
				statusIcon.Source = PlatformImage(n.a(20667), n.a(20683));
				statusIcon.Foreground = (Color)FindResource(n.a(20655));
				contentGrid.Children.Add(statusIcon);

				var statusImage = new Image
				{
					Margin = new Thickness(0d, 0d, 0d, 0d),
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
					HeightRequest = 30d
				};
				Grid.SetRow(statusImage, 0);
				Grid.SetColumn(statusImage, 3);
				Grid.SetRowSpan(statusImage, 3);
				statusImage.SetBinding(VisualElement.IsVisibleProperty, new Binding(n.a(22100), converter: (IValueConverter)FindResource(n.a(20500))));
				statusImage.Source = PlatformImage(n.a(22076), n.a(22064));
				contentGrid.Children.Add(statusImage);

				cellGrid.Children.Add(contentGrid);

				var separator = new BoxView
				{
					Margin = new Thickness(0d, 20d, 0d, 0d),
					Color = (Color)FindResource(n.a(21091)),
					HeightRequest = 1d
				};
				Grid.SetRow(separator, 1);
				cellGrid.Children.Add(separator);

				cell.View = cellGrid;
				return cell;
			}

			/// <summary>
			/// Leaves the column span at its default of 1. Callers widen it afterwards, as with the
			/// header.
			/// </summary>
			private static Label CreateLabel(int row, int column, string styleKey)
			{
				var label = new Label();
				Grid.SetRow(label, row);
				Grid.SetColumn(label, column);
				label.Style = (Style)FindResource(styleKey);
				return label;
			}

			private static BindingBase Translated(string text)
			{
				var extension = new LanguageUpdaterExtension { Text = text };
				// Passes null as the service provider, so this works only while ProvideValue does
				// not use it.
				return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
			}

			private static object FindResource(string key)
			{
				// Looks only in application-level resources, so keys defined on the page itself
				// are not found here.
				return Application.Current.Resources[key];
			}

			private static GridLength ParseGridLength(string value)
			{
				// Uses the standard grid-length syntax. For example, "Auto" becomes an auto-sized
				// length, "*" becomes one star, and "2*" becomes a star length of 2.
				return (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value);
			}

			private static ImageSource PlatformImage(string iosFile, string androidFile)
			{
				// The platform is chosen at run time. Only iOS and Android get a file; any other
				// platform yields null.
				string file = Device.RuntimePlatform == Device.iOS
					? iosFile
					: Device.RuntimePlatform == Device.Android ? androidFile : null;
				// ImageSourceConverter turns a plain file name into a file image source. A null
				// file skips the conversion and returns null.
				return file == null ? null : (ImageSource)new ImageSourceConverter().ConvertFromInvariantString(file);
			}
		}
	}
}
