// Stand-in for Prism.Forms 6.3 navigation (Prism.Navigation, Prism.Services), which NuGet does not
// serve here: the members AppComm calls, with the navigation they stand for: relative segments,
// absolute "/X", MasterDetailPage details, NavigationPage reuse and clear, push and pop, and the
// OnNavigatingTo / OnNavigatedFrom / OnNavigatedTo calls on pages and their view models.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>
        /// A missing key reads as null.
        /// </summary>
        public object this[string key] => parameters.TryGetValue(key, out var value) ? value : null;

        public void Add(string key, object value)
        {
            parameters.Add(key, value);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => parameters.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(NavigationParameters parameters);

        void OnNavigatedTo(NavigationParameters parameters);
    }

    public interface INavigatingAware
    {
        void OnNavigatingTo(NavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware, INavigatingAware
    {
    }

    public interface INavigationPageOptions
    {
        bool ClearNavigationStackOnNavigation { get; }
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public interface INavigationService
    {
        Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
    }

    /// <summary>
    /// Navigates relative to the page it is bound to, or, without a page, relative to the
    /// application's MainPage. Pages are made by name through PageFactory.
    /// </summary>
    public class PageNavigationService : INavigationService
    {
        private readonly Page page;

        public PageNavigationService(Page page)
        {
            this.page = page;
        }

        /// <summary>
        /// Makes the page registered under a navigation name; set by the application.
        /// </summary>
        public static Func<string, Page> PageFactory { get; set; }

        public async Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            parameters = parameters ?? new NavigationParameters();
            var segments = new Queue<string>(name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            var application = Application.Current;
            var previous = CurrentPage(application.MainPage);
            var shown = new List<Page>();

            if (name.StartsWith("/", StringComparison.Ordinal) || (page == null && application.MainPage == null))
            {
                var oldRoot = application.MainPage;
                var root = await CreateAsync(segments, parameters, shown);
                application.MainPage = root;
                if (oldRoot != null)
                    Destroy(oldRoot);
            }
            else
            {
                await NavigateFromAsync(page ?? application.MainPage, segments, parameters, shown, animated);
            }

            if (previous != null && !shown.Contains(previous))
                Call<INavigatedAware>(previous, x => x.OnNavigatedFrom(parameters));
            foreach (var shownPage in shown)
                Call<INavigatedAware>(shownPage, x => x.OnNavigatedTo(parameters));
        }

        public async Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            if (page.Navigation.NavigationStack.Count > 1)
                await page.Navigation.PopAsync(animated);
            else
                await page.Navigation.PopModalAsync(animated);
            return true;
        }

        private async Task NavigateFromAsync(Page current, Queue<string> segments, NavigationParameters parameters, List<Page> shown, bool animated)
        {
            if (current is MasterDetailPage masterDetailPage)
            {
                var detail = masterDetailPage.Detail as NavigationPage;
                // The NavigationPage already shown as detail is reused and cleared to its root.
                if (detail != null && detail.GetType().Name == segments.Peek() && segments.Count > 1)
                {
                    segments.Dequeue();
                    await ReplaceRootAsync(detail, segments, parameters, shown);
                }
                else
                {
                    masterDetailPage.Detail = await CreateAsync(segments, parameters, shown);
                    if (detail != null)
                        Destroy(detail);
                }
                masterDetailPage.IsPresented = false;
                return;
            }

            var navigationPage = current as NavigationPage ?? current.Parent as NavigationPage;
            while (segments.Count > 0)
            {
                var next = await CreateAsync(segments, parameters, shown);
                if (navigationPage != null)
                    await navigationPage.PushAsync(next, animated);
                else
                    await current.Navigation.PushModalAsync(next, animated);
            }
        }

        private async Task ReplaceRootAsync(NavigationPage navigationPage, Queue<string> segments, NavigationParameters parameters, List<Page> shown)
        {
            if (!(navigationPage is INavigationPageOptions options) || options.ClearNavigationStackOnNavigation)
            {
                var cleared = navigationPage.Pages.Skip(1).ToList();
                await navigationPage.PopToRootAsync(false);
                cleared.ForEach(Destroy);
            }

            // A root of the requested type is kept and told again; another is replaced.
            var root = navigationPage.RootPage;
            if (root.GetType().Name == segments.Peek())
            {
                segments.Dequeue();
                Call<INavigatingAware>(root, x => x.OnNavigatingTo(parameters));
                shown.Add(root);
            }
            else
            {
                var newRoot = await CreateAsync(segments, parameters, shown);
                await navigationPage.PushAsync(newRoot, false);
                navigationPage.Navigation.RemovePage(root);
                Destroy(root);
                root = newRoot;
            }
            await NavigateFromAsync(root, segments, parameters, shown, false);
        }

        /// <summary>
        /// Makes the page of the next segment, and the pages of the following segments inside it
        /// when it is a container: a NavigationPage's stack, a MasterDetailPage's detail.
        /// </summary>
        private async Task<Page> CreateAsync(Queue<string> segments, NavigationParameters parameters, List<Page> shown)
        {
            var created = PageFactory(segments.Dequeue());
            Call<INavigatingAware>(created, x => x.OnNavigatingTo(parameters));
            shown.Add(created);

            if (created is NavigationPage navigationPage)
            {
                navigationPage.Popped += OnPopped;
                while (segments.Count > 0)
                    await navigationPage.PushAsync(await CreateAsync(segments, parameters, shown), false);
            }
            else if (created is MasterDetailPage masterDetailPage && segments.Count > 0)
            {
                masterDetailPage.Detail = await CreateAsync(segments, parameters, shown);
            }
            return created;
        }

        /// <summary>
        /// A page leaves a NavigationPage through GoBackAsync, the back button or PopAsync alike,
        /// and is destroyed.
        /// </summary>
        private static void OnPopped(object sender, NavigationEventArgs e)
        {
            var parameters = new NavigationParameters();
            Call<INavigatedAware>(e.Page, x => x.OnNavigatedFrom(parameters));
            Call<INavigatedAware>(((NavigationPage)sender).CurrentPage, x => x.OnNavigatedTo(parameters));
            Destroy(e.Page);
        }

        private static Page CurrentPage(Page root)
        {
            switch (root)
            {
                case MasterDetailPage masterDetailPage:
                    return CurrentPage(masterDetailPage.Detail);
                case NavigationPage navigationPage:
                    return navigationPage.CurrentPage;
                default:
                    return root;
            }
        }

        private static void Destroy(Page destroyed)
        {
            var children = destroyed is MasterDetailPage masterDetailPage ? new[] { masterDetailPage.Detail }
                : destroyed is NavigationPage navigationPage ? navigationPage.Pages.ToArray() : new Page[0];
            foreach (var child in children.Where(x => x != null))
                Destroy(child);
            Call<IDestructible>(destroyed, x => x.Destroy());
        }

        /// <summary>
        /// Tells the page itself and its view model.
        /// </summary>
        private static void Call<T>(Page target, Action<T> call) where T : class
        {
            if (target is T page)
                call(page);
            if (target?.BindingContext is T viewModel && !ReferenceEquals(viewModel, target))
                call(viewModel);
        }
    }
}

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);
    }

    /// <summary>
    /// Shows alerts on the page it is bound to.
    /// </summary>
    public class PageDialogService : IPageDialogService
    {
        private readonly Page page;

        public PageDialogService(Page page)
        {
            this.page = page;
        }

        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            return page.DisplayAlert(title, message, cancelButton);
        }
    }
}
