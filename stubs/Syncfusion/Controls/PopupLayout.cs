// Stand-in for Syncfusion.XForms.PopupLayout (SfPopupLayout, PopupView, PopupStyle) and its Android renderer.
//
// While the popup is open, the SfPopupLayout shows its PopupView, whose logical children are what the user sees:
// a Label with HeaderTitle (ShowHeader), a Button "X" (ShowCloseButton), the view made from ContentTemplate, and
// the footer buttons (AppearanceMode OneButton: accept; TwoButton: decline and accept) bound to Accept/DeclineButtonText
// and Accept/DeclineCommand. A footer button closes the popup and runs its command.
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.XForms.PopupLayout
{
    public enum AppearanceMode
    {
        OneButton,
        TwoButton
    }

    public enum AutoSizeMode
    {
        None,
        Height,
        Width,
        Both
    }

    public class SfPopupLayout : ContentView
    {
        public static readonly BindableProperty PopupViewProperty = BindableProperty.Create(nameof(PopupView), typeof(PopupView), typeof(SfPopupLayout), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfPopupLayout)bindable).OnPopupViewChanged((PopupView)newValue));

        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPopupLayout), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((SfPopupLayout)bindable).UpdatePopup());

        public PopupView PopupView
        {
            get => (PopupView)GetValue(PopupViewProperty);
            set => SetValue(PopupViewProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        /// <summary>Opens the popup.</summary>
        public void Show(bool isFullScreen = false)
        {
            IsOpen = true;
        }

        private void OnPopupViewChanged(PopupView popupView)
        {
            if (popupView != null)
            {
                popupView.Layout = this;
            }
            Content = popupView;
            UpdatePopup();
        }

        private void UpdatePopup()
        {
            if (PopupView != null)
            {
                PopupView.IsVisible = IsOpen;
                if (IsOpen)
                {
                    PopupView.Build();
                }
            }
        }
    }

    public class PopupView : ContentView
    {
        public static readonly BindableProperty ShowHeaderProperty = BindableProperty.Create(nameof(ShowHeader), typeof(bool), typeof(PopupView), true,
            propertyChanged: (bindable, oldValue, newValue) => ((PopupView)bindable).Rebuild());

        public static readonly BindableProperty ShowCloseButtonProperty = BindableProperty.Create(nameof(ShowCloseButton), typeof(bool), typeof(PopupView), false,
            propertyChanged: (bindable, oldValue, newValue) => ((PopupView)bindable).Rebuild());

        public static readonly BindableProperty HeaderTitleProperty = BindableProperty.Create(nameof(HeaderTitle), typeof(string), typeof(PopupView), null);

        public static readonly BindableProperty AppearanceModeProperty = BindableProperty.Create(nameof(AppearanceMode), typeof(AppearanceMode), typeof(PopupView), AppearanceMode.OneButton,
            propertyChanged: (bindable, oldValue, newValue) => ((PopupView)bindable).Rebuild());

        public static readonly BindableProperty AutoSizeModeProperty = BindableProperty.Create(nameof(AutoSizeMode), typeof(AutoSizeMode), typeof(PopupView), AutoSizeMode.None);

        public static readonly BindableProperty AcceptButtonTextProperty = BindableProperty.Create(nameof(AcceptButtonText), typeof(string), typeof(PopupView), "ACCEPT");

        public static readonly BindableProperty DeclineButtonTextProperty = BindableProperty.Create(nameof(DeclineButtonText), typeof(string), typeof(PopupView), "DECLINE");

        public static readonly BindableProperty AcceptCommandProperty = BindableProperty.Create(nameof(AcceptCommand), typeof(ICommand), typeof(PopupView), null);

        public static readonly BindableProperty DeclineCommandProperty = BindableProperty.Create(nameof(DeclineCommand), typeof(ICommand), typeof(PopupView), null);

        public static readonly BindableProperty ContentTemplateProperty = BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(PopupView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((PopupView)bindable).Rebuild());

        public static readonly BindableProperty PopupStyleProperty = BindableProperty.Create(nameof(PopupStyle), typeof(PopupStyle), typeof(PopupView), null);

        private bool _built;

        public bool ShowHeader
        {
            get => (bool)GetValue(ShowHeaderProperty);
            set => SetValue(ShowHeaderProperty, value);
        }

        public bool ShowCloseButton
        {
            get => (bool)GetValue(ShowCloseButtonProperty);
            set => SetValue(ShowCloseButtonProperty, value);
        }

        public string HeaderTitle
        {
            get => (string)GetValue(HeaderTitleProperty);
            set => SetValue(HeaderTitleProperty, value);
        }

        public AppearanceMode AppearanceMode
        {
            get => (AppearanceMode)GetValue(AppearanceModeProperty);
            set => SetValue(AppearanceModeProperty, value);
        }

        public AutoSizeMode AutoSizeMode
        {
            get => (AutoSizeMode)GetValue(AutoSizeModeProperty);
            set => SetValue(AutoSizeModeProperty, value);
        }

        public string AcceptButtonText
        {
            get => (string)GetValue(AcceptButtonTextProperty);
            set => SetValue(AcceptButtonTextProperty, value);
        }

        public string DeclineButtonText
        {
            get => (string)GetValue(DeclineButtonTextProperty);
            set => SetValue(DeclineButtonTextProperty, value);
        }

        public ICommand AcceptCommand
        {
            get => (ICommand)GetValue(AcceptCommandProperty);
            set => SetValue(AcceptCommandProperty, value);
        }

        public ICommand DeclineCommand
        {
            get => (ICommand)GetValue(DeclineCommandProperty);
            set => SetValue(DeclineCommandProperty, value);
        }

        public DataTemplate ContentTemplate
        {
            get => (DataTemplate)GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        public PopupStyle PopupStyle
        {
            get => (PopupStyle)GetValue(PopupStyleProperty);
            set => SetValue(PopupStyleProperty, value);
        }

        internal SfPopupLayout Layout { get; set; }

        /// <summary>Makes the shown parts (once per opening, again when the layout properties change while open).</summary>
        internal void Build()
        {
            var parts = new StackLayout();
            if (ShowHeader)
            {
                var header = new Label();
                header.SetBinding(Label.TextProperty, new Binding(nameof(HeaderTitle), source: this));
                parts.Children.Add(header);
            }
            if (ShowCloseButton)
            {
                parts.Children.Add(new Button { Text = "X", Command = new Command(Close) });
            }
            if (ContentTemplate?.CreateContent() is View content)
            {
                parts.Children.Add(content);
            }
            var footer = new StackLayout { Orientation = StackOrientation.Horizontal };
            if (AppearanceMode == AppearanceMode.TwoButton)
            {
                footer.Children.Add(CreateFooterButton(nameof(DeclineButtonText), nameof(DeclineCommand)));
            }
            footer.Children.Add(CreateFooterButton(nameof(AcceptButtonText), nameof(AcceptCommand)));
            parts.Children.Add(footer);
            Content = parts;
            _built = true;
        }

        private Button CreateFooterButton(string textProperty, string commandProperty)
        {
            var button = new Button();
            button.SetBinding(Button.TextProperty, new Binding(textProperty, source: this));
            button.SetBinding(Button.CommandProperty, new Binding(commandProperty, source: this));
            button.Clicked += (sender, e) => Close();
            return button;
        }

        private void Close()
        {
            if (Layout != null)
            {
                Layout.IsOpen = false;
            }
        }

        private void Rebuild()
        {
            if (_built && IsVisible)
            {
                Build();
            }
        }
    }

    public class PopupStyle : BindableObject
    {
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(double), typeof(PopupStyle), 0d);

        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(PopupStyle), Color.Default);

        public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(PopupStyle), Color.Default);

        public static readonly BindableProperty AcceptButtonBackgroundColorProperty = BindableProperty.Create(nameof(AcceptButtonBackgroundColor), typeof(Color), typeof(PopupStyle), Color.Default);

        public static readonly BindableProperty DeclineButtonBackgroundColorProperty = BindableProperty.Create(nameof(DeclineButtonBackgroundColor), typeof(Color), typeof(PopupStyle), Color.Default);

        public static readonly BindableProperty CloseButtonIconProperty = BindableProperty.Create(nameof(CloseButtonIcon), typeof(ImageSource), typeof(PopupStyle), null);

        public double BorderThickness
        {
            get => (double)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public Color HeaderBackgroundColor
        {
            get => (Color)GetValue(HeaderBackgroundColorProperty);
            set => SetValue(HeaderBackgroundColorProperty, value);
        }

        public Color AcceptButtonBackgroundColor
        {
            get => (Color)GetValue(AcceptButtonBackgroundColorProperty);
            set => SetValue(AcceptButtonBackgroundColorProperty, value);
        }

        public Color DeclineButtonBackgroundColor
        {
            get => (Color)GetValue(DeclineButtonBackgroundColorProperty);
            set => SetValue(DeclineButtonBackgroundColorProperty, value);
        }

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource CloseButtonIcon
        {
            get => (ImageSource)GetValue(CloseButtonIconProperty);
            set => SetValue(CloseButtonIconProperty, value);
        }
    }
}

namespace Syncfusion.SfPopupLayout.XForms
{
    /// <summary>The namespace of the popup's assembly (imported by the app, no type of it used).</summary>
    internal static class NamespacePlaceholder
    {
    }
}

namespace Syncfusion.XForms.Android.PopupLayout
{
    public static class SfPopupLayoutRenderer
    {
        /// <summary>Nothing to set up: the popup has no native renderer.</summary>
        public static void Init()
        {
        }
    }
}
