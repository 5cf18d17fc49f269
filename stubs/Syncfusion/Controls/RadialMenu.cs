// Stand-in for Syncfusion.SfRadialMenu.XForms (SfRadialMenu, SfRadialMenuItem).
//
// What the screen finds: the centre button (a ContentView with a TapGestureRecognizer showing CenterButtonView, else
// a Label "☰") opens and closes the menu; while open, each item is shown as a ContentView with a TapGestureRecognizer
// holding the item's View (else a Label with its Text). Tapping an item raises its Tapped event and closes the menu.
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.SfRadialMenu.XForms
{
    public enum LayoutType
    {
        Default,
        Custom
    }

    public enum CenterButtonPlacement
    {
        Center,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public class OpenedEventArgs : EventArgs
    {
    }

    public class ClosedEventArgs : EventArgs
    {
    }

    [ContentProperty("Items")]
    public class SfRadialMenu : ContentView
    {
        public static readonly BindableProperty CenterButtonViewProperty = BindableProperty.Create(nameof(CenterButtonView), typeof(View), typeof(SfRadialMenu), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfRadialMenu)bindable).Update());

        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfRadialMenu), false,
            propertyChanged: (bindable, oldValue, newValue) => ((SfRadialMenu)bindable).OnIsOpenChanged((bool)newValue));

        public static readonly BindableProperty LayoutTypeProperty = BindableProperty.Create(nameof(LayoutType), typeof(LayoutType), typeof(SfRadialMenu), LayoutType.Default);

        public static readonly BindableProperty VisibleSegmentsCountProperty = BindableProperty.Create(nameof(VisibleSegmentsCount), typeof(int), typeof(SfRadialMenu), 0);

        public static readonly BindableProperty SelectionColorProperty = BindableProperty.Create(nameof(SelectionColor), typeof(Color), typeof(SfRadialMenu), Color.Default);

        public static readonly BindableProperty CenterButtonBackgroundColorProperty = BindableProperty.Create(nameof(CenterButtonBackgroundColor), typeof(Color), typeof(SfRadialMenu), Color.Default);

        public static readonly BindableProperty CenterButtonRadiusProperty = BindableProperty.Create(nameof(CenterButtonRadius), typeof(double), typeof(SfRadialMenu), 0d);

        public static readonly BindableProperty CenterButtonPlacementProperty = BindableProperty.Create(nameof(CenterButtonPlacement), typeof(CenterButtonPlacement), typeof(SfRadialMenu), CenterButtonPlacement.Center);

        public static readonly BindableProperty PointProperty = BindableProperty.Create(nameof(Point), typeof(Point), typeof(SfRadialMenu), default(Point));

        public static readonly BindableProperty RimRadiusProperty = BindableProperty.Create(nameof(RimRadius), typeof(double), typeof(SfRadialMenu), 0d);

        public static readonly BindableProperty RimColorProperty = BindableProperty.Create(nameof(RimColor), typeof(Color), typeof(SfRadialMenu), Color.Default);

        private readonly StackLayout _parts = new StackLayout();
        private readonly ContentView _centre = new ContentView();

        public SfRadialMenu()
        {
            _centre.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsOpen = !IsOpen) });
            Items.CollectionChanged += (sender, e) => Update();
            Content = _parts;
            Update();
        }

        public event EventHandler<OpenedEventArgs> Opened;

        public event EventHandler<ClosedEventArgs> Closed;

        public ObservableCollection<SfRadialMenuItem> Items { get; } = new ObservableCollection<SfRadialMenuItem>();

        public View CenterButtonView
        {
            get => (View)GetValue(CenterButtonViewProperty);
            set => SetValue(CenterButtonViewProperty, value);
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public LayoutType LayoutType
        {
            get => (LayoutType)GetValue(LayoutTypeProperty);
            set => SetValue(LayoutTypeProperty, value);
        }

        public int VisibleSegmentsCount
        {
            get => (int)GetValue(VisibleSegmentsCountProperty);
            set => SetValue(VisibleSegmentsCountProperty, value);
        }

        public Color SelectionColor
        {
            get => (Color)GetValue(SelectionColorProperty);
            set => SetValue(SelectionColorProperty, value);
        }

        public Color CenterButtonBackgroundColor
        {
            get => (Color)GetValue(CenterButtonBackgroundColorProperty);
            set => SetValue(CenterButtonBackgroundColorProperty, value);
        }

        public double CenterButtonRadius
        {
            get => (double)GetValue(CenterButtonRadiusProperty);
            set => SetValue(CenterButtonRadiusProperty, value);
        }

        public CenterButtonPlacement CenterButtonPlacement
        {
            get => (CenterButtonPlacement)GetValue(CenterButtonPlacementProperty);
            set => SetValue(CenterButtonPlacementProperty, value);
        }

        public Point Point
        {
            get => (Point)GetValue(PointProperty);
            set => SetValue(PointProperty, value);
        }

        public double RimRadius
        {
            get => (double)GetValue(RimRadiusProperty);
            set => SetValue(RimRadiusProperty, value);
        }

        public Color RimColor
        {
            get => (Color)GetValue(RimColorProperty);
            set => SetValue(RimColorProperty, value);
        }

        private void OnIsOpenChanged(bool isOpen)
        {
            Update();
            if (isOpen)
            {
                Opened?.Invoke(this, new OpenedEventArgs());
            }
            else
            {
                Closed?.Invoke(this, new ClosedEventArgs());
            }
        }

        private void Update()
        {
            _parts.Children.Clear();
            _centre.Content = CenterButtonView ?? new Label { Text = "☰" };
            _parts.Children.Add(_centre);
            foreach (var item in Items)
            {
                item.Menu = this;
                item.IsVisible = IsOpen;
                _parts.Children.Add(item);
            }
        }
    }

    public class SfRadialMenuItem : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfRadialMenuItem), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfRadialMenuItem)bindable).UpdateContent());

        public static readonly BindableProperty ViewProperty = BindableProperty.Create(nameof(View), typeof(View), typeof(SfRadialMenuItem), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfRadialMenuItem)bindable).UpdateContent());

        public static readonly BindableProperty SegmentIndexProperty = BindableProperty.Create(nameof(SegmentIndex), typeof(int), typeof(SfRadialMenuItem), -1);

        public static readonly BindableProperty ItemWidthProperty = BindableProperty.Create(nameof(ItemWidth), typeof(double), typeof(SfRadialMenuItem), 0d);

        public static readonly BindableProperty ItemHeightProperty = BindableProperty.Create(nameof(ItemHeight), typeof(double), typeof(SfRadialMenuItem), 0d);

        public SfRadialMenuItem()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        public event EventHandler Tapped;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public View View
        {
            get => (View)GetValue(ViewProperty);
            set => SetValue(ViewProperty, value);
        }

        public int SegmentIndex
        {
            get => (int)GetValue(SegmentIndexProperty);
            set => SetValue(SegmentIndexProperty, value);
        }

        public double ItemWidth
        {
            get => (double)GetValue(ItemWidthProperty);
            set => SetValue(ItemWidthProperty, value);
        }

        public double ItemHeight
        {
            get => (double)GetValue(ItemHeightProperty);
            set => SetValue(ItemHeightProperty, value);
        }

        internal SfRadialMenu Menu { get; set; }

        private void OnTapped()
        {
            Tapped?.Invoke(this, EventArgs.Empty);
            if (Menu != null)
            {
                Menu.IsOpen = false;
            }
        }

        private void UpdateContent()
        {
            Content = View ?? new Label { Text = Text };
        }
    }
}
