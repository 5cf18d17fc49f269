// Stand-in for Xamarin.Forms: page containers — NavigationPage (a stack; CurrentPage is on top), MasterDetailPage (Master
// shown while IsPresented, else Detail), TabbedPage (CurrentPage of its Children).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class NavigationPage : Page
    {
        public static readonly BindableProperty BackButtonTitleProperty = BindableProperty.CreateAttached("BackButtonTitle", typeof(string), typeof(Page), null);

        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(Page), true);

        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);

        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(NavigationPage), Color.Default);

        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(NavigationPage), Color.Default);

        private readonly List<Page> _stack = new List<Page>();

        public NavigationPage()
        {
        }

        public NavigationPage(Page root)
        {
            PushPage(root);
        }

        public event EventHandler<NavigationEventArgs> Pushed;

        public event EventHandler<NavigationEventArgs> Popped;

        public event EventHandler<NavigationEventArgs> PoppedToRoot;

        public Color BarBackgroundColor
        {
            get => (Color)GetValue(BarBackgroundColorProperty);
            set => SetValue(BarBackgroundColorProperty, value);
        }

        public Color BarTextColor
        {
            get => (Color)GetValue(BarTextColorProperty);
            set => SetValue(BarTextColorProperty, value);
        }

        /// <summary>The page on top of the stack.</summary>
        public Page CurrentPage => _stack.Count > 0 ? _stack[_stack.Count - 1] : null;

        public Page RootPage => _stack.Count > 0 ? _stack[0] : null;

        /// <summary>The stack, root first.</summary>
        public IReadOnlyList<Page> Pages => _stack.AsReadOnly();

        public int StackDepth => _stack.Count;

        internal override IEnumerable<Page> VisibleChildPages
        {
            get
            {
                if (CurrentPage != null)
                {
                    yield return CurrentPage;
                }
            }
        }

        public static string GetBackButtonTitle(BindableObject page) => (string)page.GetValue(BackButtonTitleProperty);

        public static void SetBackButtonTitle(BindableObject page, string value) => page.SetValue(BackButtonTitleProperty, value);

        public static bool GetHasNavigationBar(BindableObject page) => (bool)page.GetValue(HasNavigationBarProperty);

        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);

        public static bool GetHasBackButton(Page page) => (bool)page.GetValue(HasBackButtonProperty);

        public static void SetHasBackButton(Page page, bool value) => page.SetValue(HasBackButtonProperty, value);

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated)
        {
            Page previous = CurrentPage;
            PushPage(page);
            if (HasAppeared)
            {
                previous?.SendDisappearing();
                page.SendAppearing();
            }
            Pushed?.Invoke(this, new NavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated)
        {
            if (_stack.Count <= 1)
            {
                return Task.FromResult<Page>(null);
            }
            Page popped = CurrentPage;
            _stack.RemoveAt(_stack.Count - 1);
            OnPropertyChanged(nameof(CurrentPage));
            if (HasAppeared)
            {
                popped.SendDisappearing();
                CurrentPage.SendAppearing();
            }
            RemoveLogicalChild(popped);
            Popped?.Invoke(this, new NavigationEventArgs(popped));
            return Task.FromResult(popped);
        }

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated)
        {
            if (_stack.Count <= 1)
            {
                return Task.CompletedTask;
            }
            Page top = CurrentPage;
            var removed = _stack.GetRange(1, _stack.Count - 1);
            _stack.RemoveRange(1, _stack.Count - 1);
            OnPropertyChanged(nameof(CurrentPage));
            if (HasAppeared)
            {
                top.SendDisappearing();
                RootPage.SendAppearing();
            }
            foreach (Page page in removed)
            {
                RemoveLogicalChild(page);
            }
            PoppedToRoot?.Invoke(this, new NavigationEventArgs(RootPage));
            return Task.CompletedTask;
        }

        internal void InsertPageBefore(Page page, Page before)
        {
            int index = _stack.IndexOf(before);
            if (index < 0)
            {
                throw new ArgumentException("before must be a child of the NavigationPage", nameof(before));
            }
            if (_stack.Contains(page))
            {
                throw new ArgumentException("Cannot insert page which is already in the navigation stack", nameof(page));
            }
            _stack.Insert(index, page);
            AddLogicalChild(page, index);
            page.ShowIn(this, false);
        }

        internal void RemovePage(Page page)
        {
            if (page == CurrentPage)
            {
                PopAsync(false);
                return;
            }
            if (page == RootPage && _stack.Count == 1)
            {
                throw new InvalidOperationException("Cannot remove root page when it is also the currently displayed page.");
            }
            if (_stack.Remove(page))
            {
                RemoveLogicalChild(page);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage != null && CurrentPage.SendBackButtonPressed())
            {
                return true;
            }
            if (_stack.Count > 1)
            {
                PopAsync();
                return true;
            }
            return base.OnBackButtonPressed();
        }

        private void PushPage(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            if (_stack.Contains(page))
            {
                throw new InvalidOperationException("Page must not already have a parent.");
            }
            _stack.Add(page);
            AddLogicalChild(page);
            page.ShowIn(this, false);
            OnPropertyChanged(nameof(CurrentPage));
        }
    }

    public class MasterDetailPage : Page
    {
        public static readonly BindableProperty IsPresentedProperty = BindableProperty.Create(nameof(IsPresented), typeof(bool), typeof(MasterDetailPage), false,
            propertyChanged: (bindable, oldValue, newValue) => ((MasterDetailPage)bindable).OnIsPresentedChanged());

        public static readonly BindableProperty IsGestureEnabledProperty = BindableProperty.Create(nameof(IsGestureEnabled), typeof(bool), typeof(MasterDetailPage), true);

        public static readonly BindableProperty MasterBehaviorProperty = BindableProperty.Create(nameof(MasterBehavior), typeof(MasterBehavior), typeof(MasterDetailPage), MasterBehavior.Default);

        private Page _master;
        private Page _detail;

        public event EventHandler IsPresentedChanged;

        public Page Master
        {
            get => _master;
            set
            {
                if (_master == value)
                {
                    return;
                }
                OnPropertyChanging();
                Page old = _master;
                _master = value;
                Swap(old, value, true);
                OnPropertyChanged();
            }
        }

        public Page Detail
        {
            get => _detail;
            set
            {
                if (_detail == value)
                {
                    return;
                }
                OnPropertyChanging();
                Page old = _detail;
                _detail = value;
                Swap(old, value, true);
                OnPropertyChanged();
            }
        }

        public bool IsPresented
        {
            get => (bool)GetValue(IsPresentedProperty);
            set => SetValue(IsPresentedProperty, value);
        }

        public bool IsGestureEnabled
        {
            get => (bool)GetValue(IsGestureEnabledProperty);
            set => SetValue(IsGestureEnabledProperty, value);
        }

        public MasterBehavior MasterBehavior
        {
            get => (MasterBehavior)GetValue(MasterBehaviorProperty);
            set => SetValue(MasterBehaviorProperty, value);
        }

        internal override IEnumerable<Page> VisibleChildPages
        {
            get
            {
                if (_master != null)
                {
                    yield return _master;
                }
                if (_detail != null)
                {
                    yield return _detail;
                }
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (IsPresented)
            {
                IsPresented = false;
                return true;
            }
            return _detail != null && _detail.SendBackButtonPressed();
        }

        private void Swap(Page old, Page value, bool visible)
        {
            if (old != null)
            {
                old.SendDisappearing();
                RemoveLogicalChild(old);
            }
            if (value != null)
            {
                AddLogicalChild(value);
                value.ShowIn(this, visible);
            }
        }

        private void OnIsPresentedChanged()
        {
            IsPresentedChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    [ContentProperty("Children")]
    public abstract class MultiPage<T> : Page where T : Page
    {
        private readonly ObservableCollection<T> _children = new ObservableCollection<T>();
        private T _current;

        protected MultiPage()
        {
            _children.CollectionChanged += (sender, e) =>
            {
                if (e.OldItems != null)
                {
                    foreach (T page in e.OldItems)
                    {
                        RemoveLogicalChild(page);
                        if (page == _current)
                        {
                            CurrentPage = _children.Count > 0 ? _children[0] : null;
                        }
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (T page in e.NewItems)
                    {
                        AddLogicalChild(page);
                        page.ShowIn(this, false);
                    }
                    if (_current == null && _children.Count > 0)
                    {
                        CurrentPage = _children[0];
                    }
                }
            };
        }

        public event EventHandler CurrentPageChanged;

        public IList<T> Children => _children;

        public T CurrentPage
        {
            get => _current;
            set
            {
                if (_current == value)
                {
                    return;
                }
                OnPropertyChanging();
                T old = _current;
                _current = value;
                if (HasAppeared)
                {
                    old?.SendDisappearing();
                    value?.SendAppearing();
                }
                OnPropertyChanged();
                OnCurrentPageChanged();
                CurrentPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override IEnumerable<Page> VisibleChildPages
        {
            get
            {
                if (_current != null)
                {
                    yield return _current;
                }
            }
        }

        protected virtual void OnCurrentPageChanged()
        {
        }

        protected override bool OnBackButtonPressed()
        {
            return _current != null && _current.SendBackButtonPressed();
        }
    }

    public class TabbedPage : MultiPage<Page>
    {
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Create(nameof(BarBackgroundColor), typeof(Color), typeof(TabbedPage), Color.Default);

        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Create(nameof(BarTextColor), typeof(Color), typeof(TabbedPage), Color.Default);

        public static readonly BindableProperty SelectedTabColorProperty = BindableProperty.Create(nameof(SelectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);

        public static readonly BindableProperty UnselectedTabColorProperty = BindableProperty.Create(nameof(UnselectedTabColor), typeof(Color), typeof(TabbedPage), Color.Default);

        public Color BarBackgroundColor
        {
            get => (Color)GetValue(BarBackgroundColorProperty);
            set => SetValue(BarBackgroundColorProperty, value);
        }

        public Color BarTextColor
        {
            get => (Color)GetValue(BarTextColorProperty);
            set => SetValue(BarTextColorProperty, value);
        }

        public Color SelectedTabColor
        {
            get => (Color)GetValue(SelectedTabColorProperty);
            set => SetValue(SelectedTabColorProperty, value);
        }

        public Color UnselectedTabColor
        {
            get => (Color)GetValue(UnselectedTabColorProperty);
            set => SetValue(UnselectedTabColorProperty, value);
        }
    }
}
