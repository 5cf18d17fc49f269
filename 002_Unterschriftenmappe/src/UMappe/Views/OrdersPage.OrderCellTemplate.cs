/*
 * Builds, in code, the list-cell layout for one order on the orders page: a ViewCell wrapping a
 * nine-row, four-column Grid whose labels, icons and frames are bound to properties of the cell's
 * BindingContext. LoadTemplate creates every element, places it with Grid attached properties,
 * binds it, and adds it to the grid. Styles, colours and converters all come from
 * application-level resources through Resource, and row and column sizes are parsed from
 * XAML-style strings through Length. A new, independent cell tree is returned on each call.
 */
namespace UMappe.Views
{
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	public partial class OrdersPage
	{
		private sealed partial class OrderCellTemplate
		{
			/// <summary>
			/// Returns the finished ViewCell as object, and the grid is attached as its View only
			/// after every child is added. Each call creates a new set of controls and bindings, so
			/// returned cells share nothing but the application resources.
			/// </summary>
			internal object LoadTemplate()
			{
				var cell = new ViewCell { StyleId = "OrderCell" };

				var grid = new Grid
				{
					Margin = new Thickness(10d, 20d, 10d, 0d),
					RowSpacing = 0d,
					BackgroundColor = Resource<Color>("ListItemBackgroundColor")
				};
				// Row 1 is the only star row and takes the leftover height, while the eight auto
				// rows size to their content. No child is placed in row 1.
				grid.RowDefinitions.Add(new RowDefinition { Height = Length("auto") });
				grid.RowDefinitions.Add(new RowDefinition { Height = Length("*") });
				grid.RowDefinitions.Add(new RowDefinition { Height = Length("auto") });
				grid.RowDefinitions.Add(new RowDefinition { Height = Length("auto") });
				grid.RowDefinitions.Add(new RowDefinition { Height = Length("auto") });
				grid.RowDefinitions.Add(new RowDefinition { Height = Length("auto") });
				grid.RowDefinitions.Add(new RowDefinition { Height = Length("auto") });
				grid.RowDefinitions.Add(new RowDefinition { Height = Length("auto") });
				grid.RowDefinitions.Add(new RowDefinition { Height = Length("auto") });
				// The auto column 3 is measured first for the cancel icon, and the rest of the
				// width is split 32:32:28. For example, 920 units of remaining width give columns
				// of 320, 320 and 280.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = Length("32*") });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = Length("32*") });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = Length("28*") });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = Length("auto") });

				// Description
				var descriptionLabel = new Label
				{
					Margin = new Thickness(0d, 0d, 0d, 0d),
					Style = Resource<Style>("LabelLarge")
				};
				Grid.SetRow(descriptionLabel, 0);
				Grid.SetColumn(descriptionLabel, 0);
				// Spanning three columns keeps the description clear of the icon column 3.
				Grid.SetColumnSpan(descriptionLabel, 3);
				descriptionLabel.SetBinding(Label.TextProperty, new Binding("TxtAmlV02", converter: Resource<IValueConverter>("DescriptionConverter")));
				grid.Children.Add(descriptionLabel);

				// Payment Label
				var paymentLabel = new Label { Style = Resource<Style>("LabelMedium") };
				paymentLabel.SetBinding(Label.TextProperty, new Binding("Qrid", converter: Resource<IValueConverter>("PaymentConverter")));
				Grid.SetRow(paymentLabel, 2);
				Grid.SetColumn(paymentLabel, 0);
				Grid.SetColumnSpan(paymentLabel, 2);
				grid.Children.Add(paymentLabel);

				// Payment state
				var paymentStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.End
				};
				// The stack is shown only while FinanzplanReadyLocal is false, because the
				// inverted converter turns false into true.
				paymentStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("FinanzplanReadyLocal", converter: Resource<IValueConverter>("InvertedBoolConverter")));
				Grid.SetRow(paymentStack, 2);
				Grid.SetColumn(paymentStack, 2);

				var labelPayment = new Label { Style = Resource<Style>("LabelSmall") };
				// This label gets the raw FinanzplanReadyLocal value. The next label passes the
				// same value through PaymentStatusConverter.
				labelPayment.SetBinding(Label.TextProperty, new Binding("FinanzplanReadyLocal"));
				paymentStack.Children.Add(labelPayment);

				var paymentStateLabel = new Label { Style = Resource<Style>("LabelSmall") };
				paymentStateLabel.SetBinding(Label.TextProperty, new Binding("FinanzplanReadyLocal", converter: Resource<IValueConverter>("PaymentStatusConverter")));
				paymentStack.Children.Add(paymentStateLabel);
				grid.Children.Add(paymentStack);

				// Household/username
				var userTeamnameLabel = new Label { Style = Resource<Style>("LabelSmall") };
				Grid.SetRow(userTeamnameLabel, 4);
				Grid.SetColumn(userTeamnameLabel, 0);
				// The user label and the date label bind the same Validation value through
				// OrderInfoConverter. The converter parameter, "User" or "Date", selects the text
				// each one shows.
				userTeamnameLabel.SetBinding(Label.TextProperty, new Binding("Validation", converter: Resource<IValueConverter>("OrderInfoConverter"), converterParameter: "User"));
				grid.Children.Add(userTeamnameLabel);

				// Status
				var statusLabel = new Label
				{
					LineBreakMode = LineBreakMode.NoWrap,
					Style = Resource<Style>("LabelSmall")
				};
				Grid.SetRow(statusLabel, 4);
				Grid.SetColumn(statusLabel, 1);
				statusLabel.SetBinding(Label.TextProperty, new Binding("FrameworkErrorCode"));
				grid.Children.Add(statusLabel);

				// Date
				var dateLabel = new Label { Style = Resource<Style>("LabelSmall") };
				Grid.SetRow(dateLabel, 6);
				Grid.SetColumn(dateLabel, 0);
				dateLabel.SetBinding(Label.TextProperty, new Binding("Validation", converter: Resource<IValueConverter>("OrderInfoConverter"), converterParameter: "Date"));
				grid.Children.Add(dateLabel);

				// Icon Cancel
				var cancelIcon = new UMappe.UI.Controls.Icon
				{
					Margin = new Thickness(15d, 0d, 0d, 0d),
					HeightRequest = 16d,
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetRow(cancelIcon, 2);
				// Spanning rows 2 to 4 centres the icon vertically beside the payment and status
				// lines.
				Grid.SetRowSpan(cancelIcon, 3);
				Grid.SetColumn(cancelIcon, 3);
				// Source is set only on iOS and Android. On any other platform the icon keeps its
				// default Source.
				if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android)
				{
					cancelIcon.Source = "\ueeaf";
				}
				cancelIcon.Foreground = Resource<Color>("GreyIcon");
				grid.Children.Add(cancelIcon);

				// Icon Stack Layout
				var iconStackLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
				Grid.SetRow(iconStackLayout, 6);
				Grid.SetColumn(iconStackLayout, 1);

				var iconLabel = new Label
				{
					LineBreakMode = LineBreakMode.WordWrap,
					Style = Resource<Style>("LabelMedium")
				};
				iconLabel.SetBinding(Label.TextProperty, new Binding("Qrid"));
				iconStackLayout.Children.Add(iconLabel);

				var iconDetailLabel = new Label
				{
					LineBreakMode = LineBreakMode.WordWrap,
					Style = Resource<Style>("LabelMedium")
				};
				iconDetailLabel.SetBinding(Label.TextProperty, new Binding("PuExcelByInterface"));
				iconStackLayout.Children.Add(iconDetailLabel);
				grid.Children.Add(iconStackLayout);

				// Underwriting
				var underwritingStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.End
				};
				Grid.SetRow(underwritingStack, 4);
				// This stack spans rows 4 to 6 and is vertically centred, so it sits across the
				// status and date lines in column 2.
				Grid.SetRowSpan(underwritingStack, 3);
				Grid.SetColumn(underwritingStack, 2);

				var underwritingLabel = new Label
				{
					LineBreakMode = LineBreakMode.TailTruncation,
					Style = Resource<Style>("LabelSmall")
				};
				// Both labels in this stack are hidden once OrderUnderwritten is true, because
				// each one binds its visibility through the inverted converter.
				underwritingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("OrderUnderwritten", converter: Resource<IValueConverter>("InvertedBoolConverter")));
				underwritingLabel.SetBinding(Label.TextProperty, new Binding("OrderUnderwritten", converter: Resource<IValueConverter>("UnderwrittenTextConverter")));
				underwritingStack.Children.Add(underwritingLabel);

				// Project Name
				var projectNameLabel = new Label
				{
					MinimumWidthRequest = 28d,
					Style = Resource<Style>("LabelSmall")
				};
				projectNameLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("OrderUnderwritten", converter: Resource<IValueConverter>("InvertedBoolConverter")));
				// The binding path DataType.Text is a nested path, so this label updates when
				// DataType or its Text raises a change notification.
				projectNameLabel.SetBinding(Label.TextProperty, new Binding("DataType.Text"));
				underwritingStack.Children.Add(projectNameLabel);
				grid.Children.Add(underwritingStack);

				// Order Frame
				var orderFrame = new Frame
				{
					Margin = new Thickness(0d, 10d, 0d, 0d),
					Padding = new Thickness(16d, 1d, 16d, 1d),
					CornerRadius = 8f,
					IsClippedToBounds = true,
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.End,
					BackgroundColor = Resource<Color>("FrameColorGrey"),
					HasShadow = false
				};
				Grid.SetRow(orderFrame, 7);
				Grid.SetRowSpan(orderFrame, 1);
				Grid.SetColumn(orderFrame, 0);
				Grid.SetColumnSpan(orderFrame, 3);
				// Whether the frame is visible is computed by the multi-value converter stored
				// under the key "TapGestureRecognizer". It receives NExcels, TxtAmlV02 and Qrid in
				// that order, and any of them changing re-evaluates it.
				orderFrame.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
				{
					Converter = Resource<IMultiValueConverter>("TapGestureRecognizer"),
					Bindings =
					{
						new Binding("NExcels"),
						new Binding("TxtAmlV02"),
						new Binding("Qrid")
					}
				});

				var footerLabel = new Label
				{
					HorizontalOptions = LayoutOptions.Center,
					TextColor = Resource<Color>("LabelColorDarkGrey"),
					Style = Resource<Style>("LabelSmall")
				};
				// The markup extension is cast to IMarkupExtension<BindingBase> and called with a
				// null service provider. Its returned binding drives the footer text for the
				// resource key given in Text.
				footerLabel.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)new UMappe.Extensions.LanguageUpdaterExtension
				{
					Text = "Orders/OrdersPage/Footer"
				}).ProvideValue(null));
				orderFrame.Content = footerLabel;
				grid.Children.Add(orderFrame);

				// Frame underline
				var frameUnderline = new BoxView
				{
					HeightRequest = 1d,
					Margin = new Thickness(-10d, 0d, -10d, 0d),
					VerticalOptions = LayoutOptions.End,
					Color = Resource<Color>("SectionDivider")
				};
				Grid.SetRow(frameUnderline, 8);
				// No column is set, so the line starts in column 0 and spans all four columns. The
				// -10 horizontal margins cancel the grid's 10-unit side margins, so the divider
				// runs the full cell width.
				Grid.SetColumnSpan(frameUnderline, 4);
				grid.Children.Add(frameUnderline);

				cell.View = grid;
				return cell;
			}

			/// <summary>
			/// Looks the key up in Application.Current.Resources and casts it to T. A missing key
			/// throws KeyNotFoundException, and a value of another type throws
			/// InvalidCastException.
			/// </summary>
			private static T Resource<T>(string key)
			{
				return (T)Application.Current.Resources[key];
			}

			/// <summary>
			/// Parses XAML grid-length text. "auto" becomes GridLength.Auto, "*" becomes a star
			/// length of 1, and "32*" becomes a star length of 32.
			/// </summary>
			private static GridLength Length(string value)
			{
				return (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value);
			}
		}
	}
}
