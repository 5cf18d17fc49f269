/*
 * Builds one list cell for a transaction entirely in code, resolving styles, colors, converters
 * and translated texts by running the markup extensions by hand instead of loading markup. The
 * root grid holds a header row with a title, an amount and a currency, a details grid whose
 * visibility is bound two-way, a pair of expand and collapse icons, and a separator. The details
 * grid shows four info lines plus a card holding three more. Every resource lookup receives the
 * element, then its containers outward to the cell, and CreateServices appends the aes entries
 * after them.
 */
using System.Reflection;
using UMappe.Extensions;
using UMappe.UI.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace UMappe.Views
{
    public partial class OrderDetailsPage : BaseContentPage
    {
        private sealed partial class vh
        {
            /// <summary>
            /// Binding.Converter is a plain CLR property rather than a BindableProperty, so its
            /// PropertyInfo is fetched once by reflection and passed as the target property when a
            /// converter resource is resolved for a Binding object.
            /// </summary>
            private static readonly PropertyInfo ConverterProperty = typeof(Binding).GetRuntimeProperty(nameof(Binding.Converter));

            /// <summary>
            /// Each call builds a new cell, name scope and view tree and caches nothing, so cells
            /// never share controls.
            /// </summary>
            internal object a()
            {
                var cell = new ViewCell();
                // The scope is attached to the cell and passed to every lookup below, so all
                // extensions for one cell see the same name scope.
                var scope = new NameScope();
                NameScope.SetNameScope(cell, scope);

                var root = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The cast unboxes, so the resource must be a Color or the cast throws
                // InvalidCastException. Here the chain is root, then cell.
                root.BackgroundColor = (Color)Resource(n.a(29504), VisualElement.BackgroundColorProperty, scope, root, cell);
                // Length parses grid-length text through GridLengthTypeConverter, for example
                // "Auto" gives GridLength.Auto and "2*" gives a star length of 2.
                root.RowDefinitions.Add(new RowDefinition { Height = Length(n.a(3395)) });
                root.RowDefinitions.Add(new RowDefinition { Height = Length(n.a(3395)) });
                root.RowDefinitions.Add(new RowDefinition { Height = Length(n.a(3655)) });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = Length(n.a(3649)) });
                root.ColumnDefinitions.Add(new ColumnDefinition { Width = Length(n.a(3651)) });

                // Header with title and amount
                var header = new Grid { Margin = new Thickness(0, 18, 0, 8) };
                // The header takes row 0 and column 0, and both icons later share row 0 in column
                // 1 beside it.
                Grid.SetRow(header, 0);
                Grid.SetColumn(header, 0);
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = Length(n.a(3649)) });
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = Length(n.a(3395)) });

                var title = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
                Grid.SetColumn(title, 0);
                title.SetBinding(Label.TextProperty, new Binding(n.a(3365)));
                title.Style = (Style)Resource(n.a(3340), VisualElement.StyleProperty, scope, title, header, root, cell);
                header.Children.Add(title);

                var amountPanel = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End
                };
                Grid.SetColumn(amountPanel, 1);

                var amount = new Label();
                var amountBinding = new Binding(n.a(3532));
                // The converter's target is the Binding itself, with ConverterProperty as the
                // property, yet the chain still lists amount and its containers so the lookup can
                // reach their resources.
                amountBinding.Converter = (IValueConverter)Resource(n.a(3568), ConverterProperty, scope, amountBinding, amount, amountPanel, header, root, cell);
                amount.SetBinding(Label.TextProperty, amountBinding);
                amount.Style = (Style)Resource(n.a(3531), VisualElement.StyleProperty, scope, amount, amountPanel, header, root, cell);
                // A local Margin outranks any Margin set by the style, so the amount keeps zero
                // margin whatever the style says.
                amount.Margin = new Thickness(0, 0, 0, 0);
                amountPanel.Children.Add(amount);

                var currency = new Label();
                currency.SetBinding(Label.TextProperty, new Binding(n.a(3625)));
                currency.Style = (Style)Resource(n.a(3531), VisualElement.StyleProperty, scope, currency, amountPanel, header, root, cell);
                currency.Margin = new Thickness(0, 0, 0, 0);
                amountPanel.Children.Add(currency);

                header.Children.Add(amountPanel);
                root.Children.Add(header);

                // Expandable details
                var details = new Grid
                {
                    Margin = new Thickness(0, 0, 0, 10),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(details, 1);
                Grid.SetColumn(details, 0);
                details.BackgroundColor = (Color)Resource(n.a(29504), VisualElement.BackgroundColorProperty, scope, details, root, cell);
                // The details grid, both icons and the collapsed icon's converter all use this
                // same path, so one value drives the expanded state. The binding is two-way so
                // visibility changes flow back to the source.
                details.SetBinding(VisualElement.IsVisibleProperty, new Binding(n.a(3740), BindingMode.TwoWay));
                // Five rows: rows 0 to 3 take the info lines and row 4 takes the card.
                for (int row = 0; row < 5; row++)
                {
                    details.RowDefinitions.Add(new RowDefinition { Height = Length(n.a(3395)) });
                }

                var lineMargin = new Thickness(10, 0, 0, 0);
                // CreateInfoLine only sets the row, margin and bindings, so the caller must still
                // add the returned line to the grid.
                details.Children.Add(CreateInfoLine(0, lineMargin, n.a(3781), n.a(3752), scope, details, root, cell));
                details.Children.Add(CreateInfoLine(1, lineMargin, n.a(3646), n.a(3643), scope, details, root, cell));
                details.Children.Add(CreateInfoLine(2, lineMargin, n.a(3501), n.a(3494), scope, details, root, cell));
                details.Children.Add(CreateInfoLine(3, lineMargin, n.a(3472), n.a(3689), scope, details, root, cell));

                var card = new CardControl();
                Grid.SetRow(card, 4);
                // Translate returns a BindingBase rather than a string, so the card's text is
                // bound instead of assigned.
                card.SetBinding(CardControl.TextProperty, Translate(n.a(3704), CardControl.TextProperty, scope, card, details, root, cell));
                card.SetValue(CardControl.SeparatorVisibleProperty, false);

                var cardContent = new Grid();
                for (int row = 0; row < 3; row++)
                {
                    cardContent.RowDefinitions.Add(new RowDefinition { Height = Length(n.a(3395)) });
                }
                // A null title skips the title binding, so this first card line shows only its
                // value.
                cardContent.Children.Add(CreateInfoLine(0, new Thickness(0), null, n.a(3679), scope, cardContent, card, details, root, cell));
                cardContent.Children.Add(CreateInfoLine(1, new Thickness(0), n.a(3734), n.a(3715), scope, cardContent, card, details, root, cell));
                cardContent.Children.Add(CreateInfoLine(2, new Thickness(0), n.a(3501), n.a(3802), scope, cardContent, card, details, root, cell));
                card.Content = cardContent;

                details.Children.Add(card);
                root.Children.Add(details);

                // Expand / collapse icons
                var collapsedIcon = new Icon
                {
                    HeightRequest = 20,
                    Margin = new Thickness(0, 10, 0, 0),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(collapsedIcon, 1);
                Grid.SetRow(collapsedIcon, 0);
                // Outside Android and iOS, PlatformSource returns null and the icon gets no image.
                collapsedIcon.Source = PlatformSource(n.a(3586), n.a(3618));
                collapsedIcon.Foreground = (Color)Resource(n.a(3606), Icon.ForegroundProperty, scope, collapsedIcon, root, cell);
                // Both icons share the same cell and image. Only the expanded one, rotated 90
                // degrees, binds the path directly, while this one reads it through a converter
                // resource.
                var collapsedVisibility = new Binding(n.a(3740));
                collapsedVisibility.Converter = (IValueConverter)Resource(n.a(3826), ConverterProperty, scope, collapsedVisibility, collapsedIcon, root, cell);
                collapsedIcon.SetBinding(VisualElement.IsVisibleProperty, collapsedVisibility);
                root.Children.Add(collapsedIcon);

                var expandedIcon = new Icon
                {
                    HeightRequest = 20,
                    Margin = new Thickness(0, 10, 0, 0),
                    Rotation = 90,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(expandedIcon, 1);
                Grid.SetRow(expandedIcon, 0);
                expandedIcon.Source = PlatformSource(n.a(3586), n.a(3618));
                expandedIcon.Foreground = (Color)Resource(n.a(3606), Icon.ForegroundProperty, scope, expandedIcon, root, cell);
                expandedIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding(n.a(3740)));
                root.Children.Add(expandedIcon);

                // Separator
                var separator = new BoxView
                {
                    Margin = new Thickness(0),
                    HeightRequest = 1
                };
                Grid.SetRow(separator, 2);
                Grid.SetColumn(separator, 0);
                // The separator spans both columns of row 2, while the header and details fill
                // only column 0.
                Grid.SetColumnSpan(separator, 2);
                separator.Color = (Color)Resource(n.a(3384), BoxView.ColorProperty, scope, separator, root, cell);
                root.Children.Add(separator);

                // The view is assigned only after the whole tree has been built.
                cell.View = root;
                return cell;
            }

            /// <summary>
            /// The line itself leads the lookup chain, followed by the caller's parents in the
            /// order they were passed.
            /// </summary>
            private InfoLineControl CreateInfoLine(int row, Thickness margin, string title, string valuePath, INameScope scope, params object[] parents)
            {
                var line = new InfoLineControl { Margin = margin };
                Grid.SetRow(line, row);
                if (title != null)
                {
                    line.SetBinding(InfoLineControl.TitleProperty, Translate(title, InfoLineControl.TitleProperty, scope, line, parents));
                }
                line.SetBinding(InfoLineControl.ValueProperty, new Binding(valuePath));
                return line;
            }

            private static GridLength Length(string value)
            {
                return (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value);
            }

            private static ImageSource PlatformSource(string android, string ios)
            {
                // Android picks the first argument, iOS the second, and any other platform picks
                // null.
                string value = Device.RuntimePlatform == Device.Android ? android
                    : Device.RuntimePlatform == Device.iOS ? ios
                    : null;
                // Null skips conversion. Otherwise the string goes through ImageSourceConverter.
                return value == null ? null : (ImageSource)new ImageSourceConverter().ConvertFromInvariantString(value);
            }

            private object Resource(string key, object property, INameScope scope, object target, params object[] parents)
            {
                // The result comes back as an object, and each caller casts it to the type it
                // expects.
                var extension = new StaticResourceExtension { Key = key };
                return ((IMarkupExtension)extension).ProvideValue(CreateServices(property, scope, target, parents));
            }

            private BindingBase Translate(string text, object property, INameScope scope, object target, params object[] parents)
            {
                var extension = new LanguageUpdaterExtension { Text = text };
                // The returned BindingBase is meant to be passed to SetBinding, as the card and
                // info lines do.
                return ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateServices(property, scope, target, parents));
            }

            private XamlServiceProvider CreateServices(object property, INameScope scope, object target, object[] parents)
            {
                // For the title style lookup the parents are header, root and cell, so the chain
                // holds 1 + 3 + aes.Length entries: title at index 0, header, root and cell at
                // indices 1 to 3, then the aes entries.
                var chain = new object[1 + parents.Length + aes.Length];
                chain[0] = target;
                parents.CopyTo(chain, 1);
                aes.CopyTo(chain, 1 + parents.Length);

                // One provider object is registered for both IProvideValueTarget and
                // IReferenceProvider, so both services read the same chain, property and scope.
                var valueTarget = new SimpleValueTargetProvider(chain, property, scope);
                var services = new XamlServiceProvider();
                services.Add(typeof(IProvideValueTarget), valueTarget);
                services.Add(typeof(IReferenceProvider), valueTarget);
                return services;
            }
        }
    }
}
