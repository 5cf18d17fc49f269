// Stand-in for Xamarin.Forms: layouts and content holders (Layout<T>, StackLayout, Grid, ScrollView, ContentView with
// ControlTemplate/ContentPresenter, Frame, BindableLayout). Their children are the logical children; nothing is measured.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    /// <summary>Children of a layout: adding one makes it a logical child of the owner.</summary>
    internal class ElementCollection<T> : ObservableCollection<T> where T : Element
    {
        private readonly Element _owner;

        public ElementCollection(Element owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            base.InsertItem(index, item);
            _owner.AddLogicalChild(item, index);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            _owner.RemoveLogicalChild(item);
        }

        protected override void SetItem(int index, T item)
        {
            T old = this[index];
            base.SetItem(index, item);
            _owner.RemoveLogicalChild(old);
            _owner.AddLogicalChild(item, index);
        }

        protected override void ClearItems()
        {
            var items = new List<T>(this);
            base.ClearItems();
            foreach (T item in items)
            {
                _owner.RemoveLogicalChild(item);
            }
        }
    }

    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), default(Thickness));

        public static readonly BindableProperty IsClippedToBoundsProperty = BindableProperty.Create(nameof(IsClippedToBounds), typeof(bool), typeof(Layout), false);

        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        public bool IsClippedToBounds
        {
            get => (bool)GetValue(IsClippedToBoundsProperty);
            set => SetValue(IsClippedToBoundsProperty, value);
        }

        public void ForceLayout()
        {
        }
    }

    public interface IViewContainer<T> where T : VisualElement
    {
        IList<T> Children { get; }
    }

    [ContentProperty("Children")]
    public abstract class Layout<T> : Layout, IViewContainer<T> where T : View
    {
        private readonly ElementCollection<T> _children;

        protected Layout()
        {
            _children = CreateChildren();
            _children.CollectionChanged += (sender, e) =>
            {
                if (e.OldItems != null)
                {
                    foreach (T item in e.OldItems)
                    {
                        OnRemoved(item);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (T item in e.NewItems)
                    {
                        OnAdded(item);
                    }
                }
            };
        }

        public IList<T> Children => _children;

        internal virtual ElementCollection<T> CreateChildren() => new ElementCollection<T>(this);

        protected virtual void OnAdded(T view)
        {
        }

        protected virtual void OnRemoved(T view)
        {
        }
    }

    public class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);

        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(double), typeof(StackLayout), 6d);

        public StackOrientation Orientation
        {
            get => (StackOrientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }
    }

    public interface IGridList<T> : IList<T> where T : View
    {
        void Add(View view, int left, int top);

        void Add(View view, int left, int right, int top, int bottom);

        void AddHorizontal(View view);

        void AddVertical(View view);
    }

    public sealed class RowDefinition : BindableObject
    {
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(GridLength), typeof(RowDefinition), GridLength.Star);

        public RowDefinition()
        {
        }

        public RowDefinition(GridLength height)
        {
            Height = height;
        }

        public GridLength Height
        {
            get => (GridLength)GetValue(HeightProperty);
            set => SetValue(HeightProperty, value);
        }
    }

    public sealed class ColumnDefinition : BindableObject
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(GridLength), typeof(ColumnDefinition), GridLength.Star);

        public ColumnDefinition()
        {
        }

        public ColumnDefinition(GridLength width)
        {
            Width = width;
        }

        public GridLength Width
        {
            get => (GridLength)GetValue(WidthProperty);
            set => SetValue(WidthProperty, value);
        }
    }

    /// <summary>Row or column definitions of a grid; they inherit the grid's BindingContext ({Binding} on a Height works).</summary>
    public sealed class DefinitionCollection<T> : ObservableCollection<T> where T : BindableObject
    {
        private readonly Element _owner;

        internal DefinitionCollection(Element owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _owner.AddContextChild(item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            _owner.RemoveContextChild(item);
        }
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0,
            validateValue: (bindable, value) => (int)value >= 0);

        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1,
            validateValue: (bindable, value) => (int)value >= 1);

        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0,
            validateValue: (bindable, value) => (int)value >= 0);

        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1,
            validateValue: (bindable, value) => (int)value >= 1);

        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create(nameof(RowSpacing), typeof(double), typeof(Grid), 6d);

        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(Grid), 6d);

        public Grid()
        {
            RowDefinitions = new DefinitionCollection<RowDefinition>(this);
            ColumnDefinitions = new DefinitionCollection<ColumnDefinition>(this);
        }

        public new IGridList<View> Children => (IGridList<View>)base.Children;

        public DefinitionCollection<RowDefinition> RowDefinitions { get; }

        public DefinitionCollection<ColumnDefinition> ColumnDefinitions { get; }

        public double RowSpacing
        {
            get => (double)GetValue(RowSpacingProperty);
            set => SetValue(RowSpacingProperty, value);
        }

        public double ColumnSpacing
        {
            get => (double)GetValue(ColumnSpacingProperty);
            set => SetValue(ColumnSpacingProperty, value);
        }

        public static int GetRow(BindableObject bindable) => (int)bindable.GetValue(RowProperty);

        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);

        public static int GetRowSpan(BindableObject bindable) => (int)bindable.GetValue(RowSpanProperty);

        public static void SetRowSpan(BindableObject bindable, int value) => bindable.SetValue(RowSpanProperty, value);

        public static int GetColumn(BindableObject bindable) => (int)bindable.GetValue(ColumnProperty);

        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);

        public static int GetColumnSpan(BindableObject bindable) => (int)bindable.GetValue(ColumnSpanProperty);

        public static void SetColumnSpan(BindableObject bindable, int value) => bindable.SetValue(ColumnSpanProperty, value);

        internal override ElementCollection<View> CreateChildren() => new GridChildren(this);

        private sealed class GridChildren : ElementCollection<View>, IGridList<View>
        {
            public GridChildren(Element owner)
                : base(owner)
            {
            }

            public void Add(View view, int left, int top)
            {
                SetRow(view, top);
                SetColumn(view, left);
                Add(view);
            }

            public void Add(View view, int left, int right, int top, int bottom)
            {
                SetRow(view, top);
                SetColumn(view, left);
                SetRowSpan(view, Math.Max(1, bottom - top));
                SetColumnSpan(view, Math.Max(1, right - left));
                Add(view);
            }

            public void AddHorizontal(View view)
            {
                int column = 0;
                foreach (View child in this)
                {
                    column = Math.Max(column, GetColumn(child) + GetColumnSpan(child));
                }
                Add(view, column, 0);
            }

            public void AddVertical(View view)
            {
                int row = 0;
                foreach (View child in this)
                {
                    row = Math.Max(row, GetRow(child) + GetRowSpan(child));
                }
                Add(view, 0, row);
            }
        }
    }

    [ContentProperty("Content")]
    public class ScrollView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ScrollView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((Element)bindable).SwapLogicalChild((Element)oldValue, (Element)newValue));

        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(ScrollOrientation), typeof(ScrollView), ScrollOrientation.Vertical);

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public ScrollOrientation Orientation
        {
            get => (ScrollOrientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public Task ScrollToAsync(double x, double y, bool animated) => Task.CompletedTask;

        public Task ScrollToAsync(Element element, ScrollToPosition position, bool animated) => Task.CompletedTask;
    }

    public class TemplatedView : Layout
    {
        public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(nameof(ControlTemplate), typeof(ControlTemplate), typeof(TemplatedView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((TemplatedView)bindable).OnControlTemplateChanged());

        private Element _templateRoot;

        public ControlTemplate ControlTemplate
        {
            get => (ControlTemplate)GetValue(ControlTemplateProperty);
            set => SetValue(ControlTemplateProperty, value);
        }

        internal bool IsTemplated => _templateRoot != null;

        /// <summary>The untemplated child (ContentView: its Content).</summary>
        internal virtual Element UntemplatedChild => null;

        private void OnControlTemplateChanged()
        {
            if (_templateRoot != null)
            {
                RemoveLogicalChild(_templateRoot);
                _templateRoot = null;
            }
            else if (UntemplatedChild != null)
            {
                RemoveLogicalChild(UntemplatedChild);
            }
            ControlTemplate template = ControlTemplate;
            if (template == null)
            {
                AddLogicalChild(UntemplatedChild);
                return;
            }
            _templateRoot = (Element)template.CreateContent();
            AddLogicalChild(_templateRoot);
            BindPresenters(_templateRoot);
        }

        private void BindPresenters(Element element)
        {
            if (element is ContentPresenter presenter && !presenter.IsSet(ContentPresenter.ContentProperty))
            {
                presenter.SetBinding(ContentPresenter.ContentProperty, new Binding("Content", source: this));
                return;
            }
            foreach (Element child in element.LogicalChildren)
            {
                BindPresenters(child);
            }
        }
    }

    /// <summary>In a ControlTemplate: shows the Content of the templated ContentView.</summary>
    [ContentProperty("Content")]
    public class ContentPresenter : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPresenter), null,
            propertyChanged: (bindable, oldValue, newValue) => ((Element)bindable).SwapLogicalChild((Element)oldValue, (Element)newValue));

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }
    }

    [ContentProperty("Content")]
    public class ContentView : TemplatedView
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var view = (ContentView)bindable;
                if (!view.IsTemplated)
                {
                    view.SwapLogicalChild((Element)oldValue, (Element)newValue);
                }
            });

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        internal override Element UntemplatedChild => Content;
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Frame), Color.Default);

        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(Frame), true);

        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(Frame), -1f);

        public Frame()
        {
            SetValueCore(PaddingProperty, new Thickness(20), LayerDefault, SetFlags.None);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public bool HasShadow
        {
            get => (bool)GetValue(HasShadowProperty);
            set => SetValue(HasShadowProperty, value);
        }

        public float CornerRadius
        {
            get => (float)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }

    /// <summary>Fills a Layout&lt;View&gt; with one view per item of ItemsSource, made from ItemTemplate.</summary>
    public static class BindableLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.CreateAttached("ItemsSource", typeof(IEnumerable), typeof(Layout<View>), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                if (oldValue is INotifyCollectionChanged oldCollection)
                {
                    oldCollection.CollectionChanged -= GetHandler(bindable);
                }
                if (newValue is INotifyCollectionChanged newCollection)
                {
                    newCollection.CollectionChanged += GetHandler(bindable);
                }
                Fill(bindable);
            });

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.CreateAttached("ItemTemplate", typeof(DataTemplate), typeof(Layout<View>), null,
            propertyChanged: (bindable, oldValue, newValue) => Fill(bindable));

        public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.CreateAttached("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(Layout<View>), null,
            propertyChanged: (bindable, oldValue, newValue) => Fill(bindable));

        private static readonly BindableProperty HandlerProperty = BindableProperty.CreateAttached("BindableLayoutHandler", typeof(NotifyCollectionChangedEventHandler), typeof(Layout<View>), null);

        public static IEnumerable GetItemsSource(BindableObject b) => (IEnumerable)b.GetValue(ItemsSourceProperty);

        public static void SetItemsSource(BindableObject b, IEnumerable value) => b.SetValue(ItemsSourceProperty, value);

        public static DataTemplate GetItemTemplate(BindableObject b) => (DataTemplate)b.GetValue(ItemTemplateProperty);

        public static void SetItemTemplate(BindableObject b, DataTemplate value) => b.SetValue(ItemTemplateProperty, value);

        public static DataTemplateSelector GetItemTemplateSelector(BindableObject b) => (DataTemplateSelector)b.GetValue(ItemTemplateSelectorProperty);

        public static void SetItemTemplateSelector(BindableObject b, DataTemplateSelector value) => b.SetValue(ItemTemplateSelectorProperty, value);

        private static NotifyCollectionChangedEventHandler GetHandler(BindableObject bindable)
        {
            var handler = (NotifyCollectionChangedEventHandler)bindable.GetValue(HandlerProperty);
            if (handler == null)
            {
                var weak = new WeakReference<BindableObject>(bindable);
                handler = (sender, e) =>
                {
                    if (weak.TryGetTarget(out BindableObject target))
                    {
                        MainThreadRun(() => Fill(target));
                    }
                };
                bindable.SetValue(HandlerProperty, handler);
            }
            return handler;
        }

        private static void MainThreadRun(Action action)
        {
            if (MainLoop.IsAttached && !MainLoop.IsMainThread)
            {
                MainLoop.Post(action);
            }
            else
            {
                action();
            }
        }

        private static void Fill(BindableObject bindable)
        {
            if (!(bindable is Layout<View> layout))
            {
                return;
            }
            layout.Children.Clear();
            IEnumerable items = GetItemsSource(bindable);
            if (items == null)
            {
                return;
            }
            DataTemplate template = (DataTemplate)GetItemTemplateSelector(bindable) ?? GetItemTemplate(bindable);
            foreach (object item in items)
            {
                View view;
                if (template == null)
                {
                    view = new Label { Text = item?.ToString() };
                }
                else
                {
                    object content = template.CreateContent(item, layout);
                    view = content is ViewCell cell ? cell.View : (View)content;
                }
                if (view != null)
                {
                    view.BindingContext = item;
                    layout.Children.Add(view);
                }
            }
        }
    }

    internal static class LogicalChildExtensions
    {
        public static void SwapLogicalChild(this Element owner, Element oldChild, Element newChild)
        {
            if (oldChild != null)
            {
                owner.RemoveLogicalChild(oldChild);
            }
            if (newChild != null)
            {
                owner.AddLogicalChild(newChild);
            }
        }
    }
}
