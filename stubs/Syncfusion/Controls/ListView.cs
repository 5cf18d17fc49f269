// Stand-in for Syncfusion.ListView.XForms.SfListView: one row per item of ItemsSource, made from ItemTemplate
// (SelectedItemTemplate for a selected item) with the item as BindingContext.
//
// What the screen finds among its logical children: a StackLayout of rows; each row is a ContentView with a
// TapGestureRecognizer (Command = tap on the item: ItemTapped, TapCommand, selection). A selected row without a
// SelectedItemTemplate starts with a Label "✓". With AllowSwiping and a Right/LeftSwipeTemplate a row also has a
// Button "Swipe" (the swipe gesture): it raises RightSwiping and SwipeEnded and shows the swipe template's view
// in the row until ResetSwipe.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode
    {
        None,
        Single,
        SingleDeselect,
        Multiple
    }

    public enum SelectionGesture
    {
        Tap,
        DoubleTap,
        Hold
    }

    public enum AutoFitMode
    {
        None,
        Height,
        DynamicHeight
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData, int itemIndex)
        {
            ItemData = itemData;
            ItemIndex = itemIndex;
        }

        public object ItemData { get; }

        public int ItemIndex { get; }
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public ItemSelectionChangedEventArgs(IList<object> addedItems, IList<object> removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }
    }

    public class SwipeEventArgs : EventArgs
    {
        public SwipeEventArgs(object item, int itemIndex)
        {
            Item = item;
            ItemIndex = itemIndex;
        }

        public object Item { get; }

        public int ItemIndex { get; }
    }

    /// <summary>A group header row (the app's lists are not grouped, so there are none).</summary>
    public class GroupHeaderItem
    {
        public View View { get; set; }
    }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).ItemsSourceChanged((IEnumerable)oldValue, (IEnumerable)newValue));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).Refresh());

        public static readonly BindableProperty SelectedItemTemplateProperty = BindableProperty.Create(nameof(SelectedItemTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).Refresh());

        public static readonly BindableProperty RightSwipeTemplateProperty = BindableProperty.Create(nameof(RightSwipeTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).Refresh());

        public static readonly BindableProperty LeftSwipeTemplateProperty = BindableProperty.Create(nameof(LeftSwipeTemplate), typeof(DataTemplate), typeof(SfListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).Refresh());

        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(SfListView), null);

        public static readonly BindableProperty AllowSwipingProperty = BindableProperty.Create(nameof(AllowSwiping), typeof(bool), typeof(SfListView), false,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).Refresh());

        public static readonly BindableProperty ItemSizeProperty = BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), 48d);

        public static readonly BindableProperty AutoFitModeProperty = BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);

        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);

        public static readonly BindableProperty SelectionGestureProperty = BindableProperty.Create(nameof(SelectionGesture), typeof(SelectionGesture), typeof(SfListView), SelectionGesture.Tap);

        public static readonly BindableProperty SelectionBackgroundColorProperty = BindableProperty.Create(nameof(SelectionBackgroundColor), typeof(Color), typeof(SfListView), Color.Default);

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).SelectedItemChanged(newValue));

        public static readonly BindableProperty SelectedItemsProperty = BindableProperty.Create(nameof(SelectedItems), typeof(ObservableCollection<object>), typeof(SfListView), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).SelectedItemsChanged((ObservableCollection<object>)oldValue, (ObservableCollection<object>)newValue),
            defaultValueCreator: bindable => new ObservableCollection<object>());

        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(SfListView), null);

        public static readonly BindableProperty TapCommandParameterProperty = BindableProperty.Create(nameof(TapCommandParameter), typeof(object), typeof(SfListView), null);

        private readonly StackLayout _rows = new StackLayout();
        private readonly List<object> _items = new List<object>();
        private object _swipedItem;

        public SfListView()
        {
            Content = _rows;
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;

        public event EventHandler<SwipeEventArgs> RightSwiping;

        public event EventHandler<SwipeEventArgs> SwipeEnded;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplate SelectedItemTemplate
        {
            get => (DataTemplate)GetValue(SelectedItemTemplateProperty);
            set => SetValue(SelectedItemTemplateProperty, value);
        }

        public DataTemplate RightSwipeTemplate
        {
            get => (DataTemplate)GetValue(RightSwipeTemplateProperty);
            set => SetValue(RightSwipeTemplateProperty, value);
        }

        public DataTemplate LeftSwipeTemplate
        {
            get => (DataTemplate)GetValue(LeftSwipeTemplateProperty);
            set => SetValue(LeftSwipeTemplateProperty, value);
        }

        public DataTemplate GroupHeaderTemplate
        {
            get => (DataTemplate)GetValue(GroupHeaderTemplateProperty);
            set => SetValue(GroupHeaderTemplateProperty, value);
        }

        public bool AllowSwiping
        {
            get => (bool)GetValue(AllowSwipingProperty);
            set => SetValue(AllowSwipingProperty, value);
        }

        public double ItemSize
        {
            get => (double)GetValue(ItemSizeProperty);
            set => SetValue(ItemSizeProperty, value);
        }

        public AutoFitMode AutoFitMode
        {
            get => (AutoFitMode)GetValue(AutoFitModeProperty);
            set => SetValue(AutoFitModeProperty, value);
        }

        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public SelectionGesture SelectionGesture
        {
            get => (SelectionGesture)GetValue(SelectionGestureProperty);
            set => SetValue(SelectionGestureProperty, value);
        }

        public Color SelectionBackgroundColor
        {
            get => (Color)GetValue(SelectionBackgroundColorProperty);
            set => SetValue(SelectionBackgroundColorProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public ObservableCollection<object> SelectedItems
        {
            get => (ObservableCollection<object>)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public object TapCommandParameter
        {
            get => GetValue(TapCommandParameterProperty);
            set => SetValue(TapCommandParameterProperty, value);
        }

        /// <summary>The items shown, in order.</summary>
        public IReadOnlyList<object> Items => _items;

        public IReadOnlyList<GroupHeaderItem> GroupHeaderItems { get; } = new List<GroupHeaderItem>();

        /// <summary>Taps the row of <paramref name="item"/>: ItemTapped, TapCommand, then the selection as SelectionMode says.</summary>
        public void TapItem(object item)
        {
            var index = _items.IndexOf(item);
            var args = new ItemTappedEventArgs(item, index);
            ItemTapped?.Invoke(this, args);
            var parameter = TapCommandParameter ?? args;
            if (TapCommand?.CanExecute(parameter) == true)
            {
                TapCommand.Execute(parameter);
            }
            if (SelectionGesture != SelectionGesture.Tap || SelectionMode == SelectionMode.None)
            {
                return;
            }
            var selected = SelectedItems.Contains(item);
            switch (SelectionMode)
            {
                case SelectionMode.Single:
                    SelectedItem = item;
                    break;
                case SelectionMode.SingleDeselect:
                    SelectedItem = selected ? null : item;
                    break;
                case SelectionMode.Multiple:
                    if (selected)
                    {
                        SelectedItems.Remove(item);
                    }
                    else
                    {
                        SelectedItems.Add(item);
                    }
                    break;
            }
        }

        /// <summary>Swipes the row of <paramref name="item"/>: its swipe template is shown until ResetSwipe.</summary>
        public void SwipeItem(object item)
        {
            var args = new SwipeEventArgs(item, _items.IndexOf(item));
            _swipedItem = item;
            RightSwiping?.Invoke(this, args);
            Refresh();
            SwipeEnded?.Invoke(this, args);
        }

        public void ResetSwipe(bool animated)
        {
            if (_swipedItem != null)
            {
                _swipedItem = null;
                Refresh();
            }
        }

        /// <summary>Makes the rows anew from the templates.</summary>
        public void RefreshListViewItem(int startIndex = -1, int endIndex = -1, bool canReload = false)
        {
            Refresh();
        }

        protected virtual void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
        }

        private void ItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= OnCollectionChanged;
            }
            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += OnCollectionChanged;
            }
            Refresh();
            OnItemsSourceChanged(oldValue, newValue);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

        private void SelectedItemChanged(object item)
        {
            var removed = SelectedItems.Where(i => !Equals(i, item)).ToList();
            var added = item != null && !SelectedItems.Contains(item) ? new List<object> { item } : new List<object>();
            if (removed.Count == 0 && added.Count == 0)
            {
                return;
            }
            SelectedItems.CollectionChanged -= OnSelectedItemsChanged;
            SelectedItems.Clear();
            if (item != null)
            {
                SelectedItems.Add(item);
            }
            SelectedItems.CollectionChanged += OnSelectedItemsChanged;
            Refresh();
            SelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs(added, removed));
        }

        private void SelectedItemsChanged(ObservableCollection<object> oldValue, ObservableCollection<object> newValue)
        {
            if (oldValue != null)
            {
                oldValue.CollectionChanged -= OnSelectedItemsChanged;
            }
            if (newValue != null)
            {
                newValue.CollectionChanged += OnSelectedItemsChanged;
            }
            Refresh();
        }

        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Refresh();
            SelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs(
                e.NewItems?.Cast<object>().ToList() ?? new List<object>(), e.OldItems?.Cast<object>().ToList() ?? new List<object>()));
        }

        private void Refresh()
        {
            _items.Clear();
            _items.AddRange(ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>());
            _rows.Children.Clear();
            foreach (var item in _items)
            {
                _rows.Children.Add(CreateRow(item));
            }
        }

        private View CreateRow(object item)
        {
            var selected = SelectionMode != SelectionMode.None && SelectedItems.Contains(item);
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            if (selected && SelectedItemTemplate == null)
            {
                row.Children.Add(new Label { Text = "✓" });
            }
            var itemView = CreateView(selected && SelectedItemTemplate != null ? SelectedItemTemplate : ItemTemplate, item);
            if (itemView != null)
            {
                row.Children.Add(itemView);
            }
            var swipeTemplate = RightSwipeTemplate ?? LeftSwipeTemplate;
            if (AllowSwiping && swipeTemplate != null)
            {
                if (Equals(item, _swipedItem))
                {
                    row.Children.Add(CreateView(swipeTemplate, item));
                }
                else
                {
                    row.Children.Add(new Button { Text = "Swipe", Command = new Command(() => SwipeItem(item)) });
                }
            }
            var container = new ContentView { Content = row, BindingContext = item };
            if (selected)
            {
                container.BackgroundColor = SelectionBackgroundColor;
            }
            container.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => TapItem(item)) });
            return container;
        }

        private static View CreateView(DataTemplate template, object item)
        {
            var content = template?.SelectDataTemplate(item, null).CreateContent();
            var view = content as View;
            if (content is ViewCell cell)
            {
                view = cell.View;
                cell.View = null;
            }
            if (view == null && template == null)
            {
                view = new Label { Text = item?.ToString() };
            }
            if (view != null)
            {
                view.BindingContext = item;
            }
            return view;
        }
    }
}
