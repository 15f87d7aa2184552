// Stand-in for Prism.Unity.Forms 6.3, which NuGet does not serve here: the application base class on
// a Unity 5 container and RegisterTypeForNavigation, as AppComm calls them.
using System;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Unity
{
    /// <summary>
    /// As in Prism 6.3, the constructor registers the types and runs OnInitialized, before the
    /// derived application's constructor body.
    /// </summary>
    public abstract class PrismApplication : Application
    {
        protected PrismApplication()
        {
            Container = new UnityContainer();
            // A view model gets a navigation service and a dialog service bound to its page.
            ViewModelLocationProvider.SetDefaultViewModelFactory((view, type) => Container.Resolve(type,
                new ParameterOverride("navigationService", new PageNavigationService(view as Page)),
                new ParameterOverride("pageDialogService", new PageDialogService(view as Page))));
            PageNavigationService.PageFactory = name => (Page)Container.Resolve<object>(name);
            RegisterTypes();
            NavigationService = new PageNavigationService(null);
            OnInitialized();
        }

        public IUnityContainer Container { get; protected set; }

        protected INavigationService NavigationService { get; set; }

        protected abstract void RegisterTypes();

        protected abstract void OnInitialized();
    }

    public static class UnityExtensions
    {
        /// <summary>
        /// Registers the page under its type name (or the given name) and its view model.
        /// </summary>
        public static IUnityContainer RegisterTypeForNavigation<TView, TViewModel>(this IUnityContainer container, string name = null)
            where TView : Page
            where TViewModel : class
        {
            ViewModelLocationProvider.Register(typeof(TView).ToString(), typeof(TViewModel));
            return container.RegisterType<object, TView>(name ?? typeof(TView).Name);
        }
    }
}
