// Stand-in for Xamarin.Forms: Page (title, toolbar items, Appearing/Disappearing, back button, alerts that wait for the
// user — see Xamarin.Forms.Internals.Alerts), ContentPage, and the page's INavigation.
//
// Hooks for the host: Page.SendAppearing() / SendDisappearing() (sent by the containers, MainPage and modal navigation
// as pages come and go), Page.SendBackButtonPressed() (true when the page handled it), Xamarin.Forms.Internals.Phone.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }

        IReadOnlyList<Page> NavigationStack { get; }

        void InsertPageBefore(Page page, Page before);

        Task<Page> PopAsync();

        Task<Page> PopAsync(bool animated);

        Task<Page> PopModalAsync();

        Task<Page> PopModalAsync(bool animated);

        Task PopToRootAsync();

        Task PopToRootAsync(bool animated);

        Task PushAsync(Page page);

        Task PushAsync(Page page, bool animated);

        Task PushModalAsync(Page page);

        Task PushModalAsync(Page page, bool animated);

        void RemovePage(Page page);
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page)
        {
            Page = page ?? throw new ArgumentNullException(nameof(page));
        }

        public Page Page { get; }
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page), null);

        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page), null);

        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(Page), false);

        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));

        private NavigationProxy _navigationProxy;

        public Page()
        {
            var toolbarItems = new ObservableCollection<ToolbarItem>();
            toolbarItems.CollectionChanged += (sender, e) =>
            {
                if (e.OldItems != null)
                {
                    foreach (ToolbarItem item in e.OldItems)
                    {
                        RemoveContextChild(item);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (ToolbarItem item in e.NewItems)
                    {
                        AddContextChild(item);
                    }
                }
            };
            ToolbarItems = toolbarItems;
        }

        public event EventHandler Appearing;

        public event EventHandler Disappearing;

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource IconImageSource
        {
            get => (ImageSource)GetValue(IconImageSourceProperty);
            set => SetValue(IconImageSourceProperty, value);
        }

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }

        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        /// <summary>The toolbar items (they get the page as parent and inherit its BindingContext).</summary>
        public IList<ToolbarItem> ToolbarItems { get; }

        /// <summary>True between SendAppearing and SendDisappearing.</summary>
        public bool HasAppeared { get; private set; }

        internal NavigationProxy NavigationProxy => _navigationProxy ?? (_navigationProxy = new NavigationProxy(this));

        /// <summary>The pages shown inside this one (a container's current page(s)).</summary>
        internal virtual IEnumerable<Page> VisibleChildPages => Array.Empty<Page>();

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return DisplayAlert(title, message, null, cancel);
        }

        public async Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            if (string.IsNullOrEmpty(cancel))
            {
                throw new ArgumentNullException(nameof(cancel));
            }
            PendingAlert alert = Alerts.Show(new PendingAlert(AlertKind.Alert, this, title, message, accept, cancel, null, null));
            return (bool)await alert.Result.ConfigureAwait(false);
        }

        public async Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            PendingAlert alert = Alerts.Show(new PendingAlert(AlertKind.ActionSheet, this, title, null, null, cancel, destruction, buttons));
            return (string)await alert.Result.ConfigureAwait(false);
        }

        public async Task<string> DisplayPromptAsync(string title, string message, string accept = "OK", string cancel = "Cancel",
            string placeholder = null, int maxLength = -1, Keyboard keyboard = default(Keyboard), string initialValue = "")
        {
            var alert = new PendingAlert(AlertKind.Prompt, this, title, message, accept, cancel, null, null)
            {
                Placeholder = placeholder,
                MaxLength = maxLength,
                Keyboard = keyboard ?? Keyboard.Default,
                InitialValue = initialValue
            };
            Alerts.Show(alert);
            return (string)await alert.Result.ConfigureAwait(false);
        }

        public void SendAppearing()
        {
            if (HasAppeared)
            {
                return;
            }
            HasAppeared = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
            Application.Current?.OnPageAppearing(this);
            foreach (Page child in VisibleChildPages)
            {
                child?.SendAppearing();
            }
        }

        public void SendDisappearing()
        {
            if (!HasAppeared)
            {
                return;
            }
            foreach (Page child in VisibleChildPages)
            {
                child?.SendDisappearing();
            }
            HasAppeared = false;
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
            Application.Current?.OnPageDisappearing(this);
        }

        /// <summary>The back button was pressed while this page was shown; true when it was handled.</summary>
        public bool SendBackButtonPressed() => OnBackButtonPressed();

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        /// <summary>By default a modal page is closed; other pages do not handle the back button.</summary>
        protected virtual bool OnBackButtonPressed()
        {
            Application application = Application.Current;
            if (application != null && Parent == application && application.ModalStackInternal.Contains(this))
            {
                application.PopModal(this);
                return true;
            }
            return false;
        }

        public void ForceLayout()
        {
        }

        /// <summary>A page that joins a container gets the screen's size; its Appearing follows the container's.</summary>
        internal void ShowIn(Page container, bool visible)
        {
            Layout(new Rectangle(0, 0, Application.ScreenSize.Width, Application.ScreenSize.Height));
            if (visible && container.HasAppeared)
            {
                SendAppearing();
            }
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (bindable, oldValue, newValue) => ((Element)bindable).SwapLogicalChild((Element)oldValue, (Element)newValue));

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }
    }

    /// <summary>The INavigation of a page: stack navigation goes to the NavigationPage the page is in, modal navigation to the application.</summary>
    internal sealed class NavigationProxy : INavigation
    {
        private readonly Page _page;

        public NavigationProxy(Page page)
        {
            _page = page;
        }

        public IReadOnlyList<Page> ModalStack => Application.Current?.ModalStackInternal.AsReadOnly() ?? new List<Page>().AsReadOnly();

        public IReadOnlyList<Page> NavigationStack => FindNavigationPage()?.Pages ?? new List<Page>().AsReadOnly();

        public void InsertPageBefore(Page page, Page before) => RequireNavigationPage().InsertPageBefore(page, before);

        public Task<Page> PopAsync() => PopAsync(true);

        public Task<Page> PopAsync(bool animated) => RequireNavigationPage().PopAsync(animated);

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            Application application = Application.Current ?? throw new InvalidOperationException("There is no application.");
            return Task.FromResult(application.PopModal(null));
        }

        public Task PopToRootAsync() => PopToRootAsync(true);

        public Task PopToRootAsync(bool animated) => RequireNavigationPage().PopToRootAsync(animated);

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated) => RequireNavigationPage().PushAsync(page, animated);

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);

        public Task PushModalAsync(Page page, bool animated)
        {
            Application application = Application.Current ?? throw new InvalidOperationException("There is no application.");
            application.PushModal(page);
            return Task.CompletedTask;
        }

        public void RemovePage(Page page) => RequireNavigationPage().RemovePage(page);

        private NavigationPage FindNavigationPage()
        {
            for (Element e = _page; e != null; e = e.Parent)
            {
                if (e is NavigationPage navigationPage)
                {
                    return navigationPage;
                }
            }
            return null;
        }

        private NavigationPage RequireNavigationPage()
        {
            return FindNavigationPage() ?? throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        }
    }
}
