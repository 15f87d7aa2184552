/*
 * Backs the app's master menu page. When settings are configured, Load builds service clients from
 * the stored credentials and fills the shared menu singleton from cached permissions and
 * configuration. It then navigates to that menu's default entry and refreshes the menu from
 * uncached calls. The layout properties pick the master behavior and initial visibility from the
 * device idiom, and menu selections go through NavigateCommand.
 */
using Pelrimex.AppComm;
using Pelrimex.AppComm.Core;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace TorroBex
{
    public class MasterViewModel : ContentPageBaseViewModel
    {
        public DelegateCommand<string> NavigateCommand
        {
            // Each get builds a new command that passes its string parameter to Navigate.
            get { return new DelegateCommand<string>(Navigate); }
        }

        public MasterViewModel(INavigationService navigationService)
            : base(navigationService)
        {
        }

        public async Task Load()
        {
            // When settings are not configured, Load returns without filling the menu or
            // navigating.
            if(ApplicationSettings.Instance.IsConfigured)
            {
                try
                {

                    var settings = ApplicationSettings.Instance;

                    var functionAccessService = new FunctionAccessService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password);
                    var configurationService = new ConfigurationService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password);

                    // this first one returns the permissions already downloaded
                    var permissions = await functionAccessService.GetAllPermissionsCachedAsync();
                    var configurationSettings = await configurationService.GetConfigurationSettingsCachedAsync();
 
                    MenuModel.Instance.UpdateMenuItems(permissions, configurationSettings);

                    // Navigation comes after the cached update, so DefaultElement reflects cached
                    // data. The refresh below changes menu items but does not navigate again.
                    await NavigationService.NavigateAsync(MenuModel.Instance.DefaultElement.NavigationPath);

                    // then update the permissions
                    permissions = await functionAccessService.GetAllPermissionsAsync();
                    configurationSettings = await configurationService.GetConfigurationSettingsAsync();

                    MenuModel.Instance.UpdateMenuItems(permissions, configurationSettings);
                }
                catch (Exception ex)
                {
                    // Any failing await ends the sequence here. If only the refresh fails, the
                    // cached menu and navigation stay in place.
                    ExceptionHandler.GetErrorMessage(ex, true);
                }
            }
        }

        public MasterBehavior MasterBehavior
        {
            // Tablets get Default; every other idiom gets Split.
            get { return  Device.Idiom == TargetIdiom.Tablet ?  MasterBehavior.Default : MasterBehavior.Split; }
        }

        public bool IsPresented
        {
            // The menu starts shown on non-tablet idioms and hidden on tablets.
            get { return Device.Idiom != TargetIdiom.Tablet; }
        }

        public bool GestureNavigationFix
        {
            get { return Device.RuntimePlatform != "iOS"; }
        }

        public IMenuModel Model
        {
            get { return MenuModel.Instance; }
        }

        private void Navigate(string name)
        {
            NavigationService.NavigateAsync(name);
        }

        protected async override Task LoadAsync(bool live)
        {
        }
    }
}
