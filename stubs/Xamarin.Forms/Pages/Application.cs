// Stand-in for Xamarin.Forms: Application (Current, MainPage, Resources, the modal stack, lifecycle).
//
// Hooks for the host: Application.SendStart() / SendSleep() / SendResume() call OnStart/OnSleep/OnResume;
// MainPage and modal pages get Appearing/Disappearing as they come and go; pages are given the phone screen's size.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Application : Element, IResourcesProvider
    {
        /// <summary>The screen of the phone in device-independent units (1080 x 2400 pixels at density 2.625).</summary>
        internal static readonly Size ScreenSize = new Size(411.43, 914.29);

        private static Application s_current;

        private readonly List<Page> _modalStack = new List<Page>();
        private ResourceDictionary _resources;
        private Page _mainPage;

        public Application()
        {
            Current = this;
        }

        public event EventHandler<Page> PageAppearing;

        public event EventHandler<Page> PageDisappearing;

        public static Application Current
        {
            get => s_current;
            set => s_current = value;
        }

        public Page MainPage
        {
            get => _mainPage;
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                if (_mainPage == value)
                {
                    return;
                }
                OnPropertyChanging();
                Page old = _mainPage;
                _mainPage = value;
                if (old != null)
                {
                    old.SendDisappearing();
                    RemoveLogicalChild(old);
                }
                AddLogicalChild(value, 0);
                value.Layout(new Rectangle(0, 0, ScreenSize.Width, ScreenSize.Height));
                if (_modalStack.Count == 0)
                {
                    value.SendAppearing();
                }
                OnPropertyChanged();
            }
        }

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public ResourceDictionary Resources
        {
            get
            {
                if (_resources == null)
                {
                    Resources = new ResourceDictionary();
                }
                return _resources;
            }
            set
            {
                if (_resources == value)
                {
                    return;
                }
                OnPropertyChanging();
                if (_resources != null)
                {
                    _resources.ValuesChanged -= OnResourcesChanged;
                }
                _resources = value;
                if (_resources != null)
                {
                    _resources.ValuesChanged += OnResourcesChanged;
                }
                OnResourcesChanged(null);
                OnPropertyChanged();
            }
        }

        bool IResourcesProvider.IsResourcesCreated => _resources != null;

        internal ResourceDictionary ResourcesOrNull => _resources;

        internal List<Page> ModalStackInternal => _modalStack;

        public Task SavePropertiesAsync() => Task.CompletedTask;

        public void SendStart() => OnStart();

        public void SendSleep() => OnSleep();

        public void SendResume() => OnResume();

        protected virtual void OnStart()
        {
        }

        protected virtual void OnSleep()
        {
        }

        protected virtual void OnResume()
        {
        }

        internal void OnPageAppearing(Page page) => PageAppearing?.Invoke(this, page);

        internal void OnPageDisappearing(Page page) => PageDisappearing?.Invoke(this, page);

        /// <summary>The page the user sees below any alert: the top modal page, else MainPage.</summary>
        internal Page TopPage => _modalStack.Count > 0 ? _modalStack[_modalStack.Count - 1] : _mainPage;

        internal void PushModal(Page page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            Page below = TopPage;
            _modalStack.Add(page);
            AddLogicalChild(page);
            page.Layout(new Rectangle(0, 0, ScreenSize.Width, ScreenSize.Height));
            below?.SendDisappearing();
            page.SendAppearing();
        }

        /// <summary>Pops the given modal page (null: the top one); returns it, or null when there is none.</summary>
        internal Page PopModal(Page page)
        {
            if (_modalStack.Count == 0)
            {
                return null;
            }
            page = page ?? _modalStack[_modalStack.Count - 1];
            bool wasTop = page == TopPage;
            if (!_modalStack.Remove(page))
            {
                return null;
            }
            if (wasTop)
            {
                page.SendDisappearing();
                TopPage?.SendAppearing();
            }
            RemoveLogicalChild(page);
            return page;
        }
    }
}

namespace Xamarin.Forms.Internals
{
    /// <summary>What the phone shows and its back button (for the screen).</summary>
    public static class Phone
    {
        /// <summary>The page the user sees (below any pending alert): the top modal page, else MainPage, down to the shown
        /// page of containers (NavigationPage: CurrentPage; MasterDetailPage: Master while IsPresented, else Detail; TabbedPage: CurrentPage).</summary>
        public static Page VisiblePage
        {
            get
            {
                Page page = Application.Current?.TopPage;
                while (true)
                {
                    switch (page)
                    {
                        case NavigationPage navigation when navigation.CurrentPage != null:
                            page = navigation.CurrentPage;
                            break;
                        case MasterDetailPage masterDetail when (masterDetail.IsPresented ? masterDetail.Master : masterDetail.Detail) != null:
                            page = masterDetail.IsPresented ? masterDetail.Master : masterDetail.Detail;
                            break;
                        case TabbedPage tabbed when tabbed.CurrentPage != null:
                            page = tabbed.CurrentPage;
                            break;
                        default:
                            return page;
                    }
                }
            }
        }

        /// <summary>The modal pages, bottom first.</summary>
        public static IReadOnlyList<Page> ModalStack => Application.Current?.ModalStackInternal.AsReadOnly() ?? new List<Page>().AsReadOnly();

        /// <summary>Presses the back button: the top alert is dismissed, else the top page handles it. False means the app would close.</summary>
        public static bool PressBack()
        {
            PendingAlert alert = Alerts.Top;
            if (alert != null)
            {
                alert.Dismiss();
                return true;
            }
            Page top = Application.Current?.TopPage;
            return top != null && top.SendBackButtonPressed();
        }
    }
}
