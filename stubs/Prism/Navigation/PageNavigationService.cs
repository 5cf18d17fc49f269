// Stand-in for Prism.Navigation.PageNavigationService (Prism.Forms 7.2): navigation by URI.
//   "/A/B"  absolute: builds A (with B inside) and makes it Application.MainPage (modal pages are dropped);
//   "A/B"   relative to the page of the view model that navigates: pushed onto its NavigationPage, else modal;
//   NavigationPage segment: the following segments are its stack; MasterDetailPage segment: the next segment becomes
//   its Detail (its Master is its own); TabbedPage segment: a following segment naming one of its tabs selects it;
//   "A?key=value" adds parameters for A. Every page reached gets IAutoInitialize, then OnNavigatedTo (the page left:
//   OnNavigatedFrom) on the page and on its view model.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Prism.AppModel;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public class PageNavigationService : INavigationService
    {
        /// <summary>Set while this service pops pages itself (the back button's pops are reported by the NavigationPage).</summary>
        [ThreadStatic]
        private static bool s_popping;

        private readonly IContainerExtension _container;

        public PageNavigationService(IContainerExtension container)
        {
            _container = container;
        }

        /// <summary>The view whose view model owns this service (null: the application's service).</summary>
        internal BindableObject View { get; set; }

        public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, null);

        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters)
        {
            try
            {
                parameters = parameters ?? new NavigationParameters();
                var segments = new Queue<string>(name.Split('/', StringSplitOptions.RemoveEmptyEntries));
                if (name.StartsWith("/"))
                {
                    await ProcessNavigation(null, segments, parameters);
                }
                else
                {
                    await ProcessNavigation(GetCurrentPage(), segments, parameters);
                }
                return new NavigationResult { Success = true };
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"Navigation to '{name}' failed: {ex}");
                return new NavigationResult { Exception = ex };
            }
        }

        public Task<INavigationResult> GoBackAsync() => GoBackAsync(null);

        public async Task<INavigationResult> GoBackAsync(INavigationParameters parameters)
        {
            try
            {
                parameters = parameters ?? new NavigationParameters();
                var page = GetCurrentPage();
                var navigationPage = FindNavigationPage(page);
                Page popped;
                if (navigationPage != null && navigationPage.StackDepth > 1)
                {
                    popped = navigationPage.CurrentPage;
                    await Pop(() => navigationPage.PopAsync());
                }
                else if (IsModal(page))
                {
                    popped = await page.Navigation.PopModalAsync();
                }
                else
                {
                    return new NavigationResult { Exception = new InvalidOperationException("There is no page to go back to.") };
                }
                OnNavigatedFrom(popped, parameters);
                OnNavigatedTo(VisibleLeaf(), parameters);
                return new NavigationResult { Success = true };
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"Going back failed: {ex}");
                return new NavigationResult { Exception = ex };
            }
        }

        internal async Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters)
        {
            try
            {
                var navigationPage = FindNavigationPage(GetCurrentPage()) ?? throw new InvalidOperationException("The page is not in a NavigationPage.");
                var popped = navigationPage.Pages.Skip(1).Reverse().ToList();
                await Pop(() => navigationPage.PopToRootAsync());
                foreach (var page in popped)
                {
                    OnNavigatedFrom(page, parameters);
                }
                OnNavigatedTo(navigationPage.RootPage, parameters);
                return new NavigationResult { Success = true };
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"Going back to the root failed: {ex}");
                return new NavigationResult { Exception = ex };
            }
        }

        /// <summary>The page of this service's view, else (the application's service) the main page.</summary>
        private Page GetCurrentPage()
        {
            for (var element = View as Element; element != null; element = element.Parent)
            {
                if (element is Page page)
                {
                    return page;
                }
            }
            return Application.Current?.MainPage;
        }

        private async Task ProcessNavigation(Page currentPage, Queue<string> segments, INavigationParameters parameters)
        {
            if (segments.Count == 0)
            {
                return;
            }
            var segment = segments.Dequeue();
            switch (currentPage)
            {
                case null:
                    await ProcessNavigationForRootPage(segment, segments, parameters);
                    break;
                case NavigationPage navigationPage:
                    await ProcessNavigationForNavigationPage(navigationPage, segment, segments, parameters);
                    break;
                case MasterDetailPage masterDetailPage:
                    await ProcessNavigationForMasterDetailPage(masterDetailPage, segment, segments, parameters);
                    break;
                case TabbedPage tabbedPage when FindTab(tabbedPage, segment) is Page tab:
                    await DoNavigateAction(tabbedPage.CurrentPage, segment, tab, parameters, () =>
                    {
                        tabbedPage.CurrentPage = tab;
                        return Task.CompletedTask;
                    });
                    await ProcessNavigation(tab, segments, parameters);
                    break;
                default:
                    var nextPage = CreatePage(segment);
                    await ProcessNavigation(nextPage, segments, parameters);
                    await DoNavigateAction(currentPage, segment, nextPage, parameters, () => Push(currentPage, nextPage));
                    break;
            }
        }

        private async Task ProcessNavigationForRootPage(string segment, Queue<string> segments, INavigationParameters parameters)
        {
            var application = Application.Current;
            var nextPage = CreatePage(segment);
            await ProcessNavigation(nextPage, segments, parameters);
            await DoNavigateAction(GetCurrentPage(), segment, nextPage, parameters, async () =>
            {
                application.MainPage = nextPage;
                // A new main page comes without the modal pages of the old one.
                while (application.MainPage.Navigation.ModalStack.Count > 0)
                {
                    await application.MainPage.Navigation.PopModalAsync(false);
                }
            });
        }

        /// <summary>The segment and all after it form the NavigationPage's stack, which replaces the one it had.</summary>
        private async Task ProcessNavigationForNavigationPage(NavigationPage navigationPage, string segment, Queue<string> segments, INavigationParameters parameters)
        {
            var oldPages = navigationPage.Pages.ToList();
            var first = true;
            while (segment != null)
            {
                var from = navigationPage.CurrentPage;
                if (first && navigationPage.RootPage != null && navigationPage.RootPage.GetType() == GetPageType(segment))
                {
                    var root = navigationPage.RootPage;
                    oldPages.Remove(root);
                    await Pop(() => navigationPage.PopToRootAsync(false));
                    await DoNavigateAction(from, segment, root, parameters, () => Task.CompletedTask);
                }
                else
                {
                    var nextPage = CreatePage(segment);
                    await DoNavigateAction(from, segment, nextPage, parameters, () => navigationPage.PushAsync(nextPage, false));
                }
                first = false;
                segment = segments.Count > 0 ? segments.Dequeue() : null;
            }
            foreach (var page in oldPages.Where(navigationPage.Pages.Contains))
            {
                navigationPage.Navigation.RemovePage(page);
            }
        }

        private async Task ProcessNavigationForMasterDetailPage(MasterDetailPage masterDetailPage, string segment, Queue<string> segments, INavigationParameters parameters)
        {
            var detail = masterDetailPage.Detail;
            var reuse = detail != null && detail.GetType() == GetPageType(segment)
                && (!(detail is NavigationPage navigationPage)
                    || (segments.Count > 0 && navigationPage.StackDepth == 1 && navigationPage.RootPage.GetType() == GetPageType(segments.Peek())));
            if (reuse)
            {
                await ProcessNavigation(detail, segments, parameters);
                await DoNavigateAction(null, segment, detail, parameters, () =>
                {
                    masterDetailPage.IsPresented = false;
                    return Task.CompletedTask;
                });
                return;
            }
            var newDetail = CreatePage(segment);
            await ProcessNavigation(newDetail, segments, parameters);
            await DoNavigateAction(detail == null ? null : VisibleLeaf(detail), segment, newDetail, parameters, () =>
            {
                masterDetailPage.IsPresented = false;
                masterDetailPage.Detail = newDetail;
                return Task.CompletedTask;
            });
        }

        private static async Task DoNavigateAction(Page fromPage, string segment, Page toPage, INavigationParameters parameters, Func<Task> navigationAction)
        {
            var segmentParameters = GetSegmentParameters(segment, parameters);
            InvokeOnViewAndViewModel<IAutoInitialize>(toPage, target => AutoInitializer.Initialize(target, segmentParameters));
            await navigationAction();
            OnNavigatedFrom(fromPage, segmentParameters);
            OnNavigatedTo(toPage, segmentParameters);
        }

        private static Task Push(Page currentPage, Page nextPage)
        {
            return currentPage.Parent is NavigationPage navigationPage
                ? navigationPage.PushAsync(nextPage)
                : currentPage.Navigation.PushModalAsync(nextPage);
        }

        private static async Task Pop(Func<Task> pop)
        {
            s_popping = true;
            try
            {
                await pop();
            }
            finally
            {
                s_popping = false;
            }
        }

        /// <summary>Makes the page registered under the segment's name and wires its view model.</summary>
        private Page CreatePage(string segment)
        {
            var name = GetSegmentName(segment);
            if (!IContainerRegistryFormsExtensions.Pages.ContainsKey(name))
            {
                throw new InvalidOperationException($"No page is registered for navigation with the name '{name}'.");
            }
            var page = (Page)_container.Resolve(typeof(object), name);
            Autowire(page);
            if (page is TabbedPage tabbedPage)
            {
                foreach (var child in tabbedPage.Children)
                {
                    Autowire(child);
                }
            }
            if (page is NavigationPage navigationPage)
            {
                // The back button pops the page itself; Prism tells the pages as if GoBackAsync had been called.
                navigationPage.Popped += (sender, e) =>
                {
                    if (!s_popping)
                    {
                        OnNavigatedFrom(e.Page, new NavigationParameters());
                        OnNavigatedTo(navigationPage.CurrentPage, new NavigationParameters());
                    }
                };
            }
            return page;
        }

        private static void Autowire(Page page)
        {
            if (ViewModelLocator.GetAutowireViewModel(page) == null)
            {
                ViewModelLocator.SetAutowireViewModel(page, true);
            }
        }

        private static Page FindTab(TabbedPage tabbedPage, string segment)
        {
            var type = GetPageType(segment);
            return tabbedPage.Children.FirstOrDefault(c => c.GetType() == type || (c is NavigationPage n && n.RootPage?.GetType() == type));
        }

        private static Type GetPageType(string segment)
        {
            return IContainerRegistryFormsExtensions.Pages.TryGetValue(GetSegmentName(segment), out var type) ? type : null;
        }

        private static string GetSegmentName(string segment) => segment.Split('?')[0];

        /// <summary>The segment's query values, then the parameters given to the navigation.</summary>
        private static INavigationParameters GetSegmentParameters(string segment, INavigationParameters parameters)
        {
            var index = segment.IndexOf('?');
            var result = new NavigationParameters(index >= 0 ? segment.Substring(index) : null);
            foreach (var parameter in parameters.Where(p => !result.ContainsKey(p.Key)))
            {
                result.Add(parameter.Key, parameter.Value);
            }
            return result;
        }

        private static NavigationPage FindNavigationPage(Page page)
        {
            for (Element element = page; element != null; element = element.Parent)
            {
                if (element is NavigationPage navigationPage)
                {
                    return navigationPage;
                }
            }
            return null;
        }

        private static bool IsModal(Page page)
        {
            Element top = page;
            while (top?.Parent != null && !(top.Parent is Application))
            {
                top = top.Parent;
            }
            return top is Page topPage && topPage.Navigation.ModalStack.Contains(topPage);
        }

        /// <summary>The page shown inside <paramref name="page"/> (default: the top modal page, else the main page).</summary>
        private static Page VisibleLeaf(Page page = null)
        {
            page = page ?? Application.Current?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? Application.Current?.MainPage;
            while (true)
            {
                switch (page)
                {
                    case NavigationPage navigationPage when navigationPage.CurrentPage != null:
                        page = navigationPage.CurrentPage;
                        break;
                    case MasterDetailPage masterDetailPage when masterDetailPage.Detail != null:
                        page = masterDetailPage.Detail;
                        break;
                    case TabbedPage tabbedPage when tabbedPage.CurrentPage != null:
                        page = tabbedPage.CurrentPage;
                        break;
                    default:
                        return page;
                }
            }
        }

        private static void OnNavigatedFrom(Page page, INavigationParameters parameters)
        {
            InvokeOnViewAndViewModel<INavigatedAware>(page, aware => aware.OnNavigatedFrom(parameters));
        }

        private static void OnNavigatedTo(Page page, INavigationParameters parameters)
        {
            InvokeOnViewAndViewModel<INavigatedAware>(page, aware => aware.OnNavigatedTo(parameters));
        }

        internal static void InvokeOnViewAndViewModel<T>(BindableObject view, Action<T> action)
            where T : class
        {
            if (view is T viewAsT)
            {
                action(viewAsT);
            }
            if (view?.BindingContext is T viewModelAsT && !ReferenceEquals(view, view.BindingContext))
            {
                action(viewModelAsT);
            }
        }
    }
}
