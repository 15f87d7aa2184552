/*
 * Lets the user edit the services URL, employee number and password held by the shared
 * ApplicationSettings instance, working on copies until a save. SaveSettingsCommand writes them
 * back and persists them. It then refreshes the menu from cached and then live permission and
 * configuration data, sends the push registration, and goes back. The command is enabled only
 * while no save is running and the URL and employee number pass IsConfigured. Leaving the page
 * starts the same save if it is allowed, without navigating back a second time.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Pelrimex.AppComm.Core;
using Plugin.Permissions;
using Prism.Navigation;
using Xamarin.Forms;
using System.Text.RegularExpressions;

namespace Pelrimex.AppComm
{
    public class CompletedArgs
    {
        public CompletedArgs() {
        }
    }

    public class ConnectionSettingsViewModel : ContentPageBaseViewModel, INavigationAware
    {
        private ApplicationSettings settings;
        public ApplicationSettings Settings
        {
            get { return settings; }
            set { SetProperty(ref settings, value); }
        }

        private string servicesBaseUrl;
        public string ServicesBaseUrl
        {
            get { return servicesBaseUrl; }
            set { SetProperty(ref servicesBaseUrl, value); }
        }

        private int employeeNumber;
        public int EmployeeNumber
        {
            get { return employeeNumber; }
            set { SetProperty(ref employeeNumber, value); }
        }

        private string password;
        public string Password
        {
            get { return password; }
            set { SetProperty(ref password, value); }
        }

        /// <summary>
        /// Set in OnNavigatedFrom and never reset, so every save after leaving skips GoBackAsync.
        /// </summary>
        private bool isLeaving;

        private bool canSaveSettingsAgain;
        /// <summary>
        /// Clearing this during a save disables the command, so a second tap or leaving the page
        /// cannot start an overlapping save; the setter re-queries the command only on a real
        /// change.
        /// </summary>
        private bool CanSaveSettingsAgain
        {
            get { return canSaveSettingsAgain; }
            set { if (SetProperty(ref canSaveSettingsAgain, value)) {
                    SaveSettingsCommand.ChangeCanExecute();
                } }
        }

        public AbstractPushRegistrationService PushRegistration { get; }

        private Command saveSettingsCommand;
        private Command provideDefaultsCommand;

        public ConnectionSettingsViewModel(INavigationService navigationService) : base(navigationService)
        {
            Settings = ApplicationSettings.Instance;

            // Edits go to these copies, so the shared settings stay untouched until SaveSettings
            // runs.
            this.ServicesBaseUrl = this.settings.ServicesBaseUrl;
            this.EmployeeNumber = this.settings.EmployeeNumber;
            this.Password = this.settings.Password;

            PushRegistration = DependencyService.Get<AbstractPushRegistrationService>();

			// Any property change, including edits from bound fields, re-evaluates
			// CanExecuteSaveSettings so the Save button tracks IsConfigured.
			this.PropertyChanged += (object sender, PropertyChangedEventArgs args) =>
			{
                this.SaveSettingsCommand.ChangeCanExecute();
            };

            CanSaveSettingsAgain = true;
        }

        public Command SaveSettingsCommand {
            get {
                // Created lazily on first access, with CanExecuteSaveSettings as its enablement
                // predicate.
                return saveSettingsCommand ?? (saveSettingsCommand = new Command(async () => await SaveSettings(), CanExecuteSaveSettings));
            }
        }

        private async Task SaveSettings() {

            CanSaveSettingsAgain = false;

            // Settings are persisted before any network call, so they are kept even if the calls
            // below fail.
            this.Settings.ServicesBaseUrl = this.ServicesBaseUrl;
            this.Settings.EmployeeNumber = this.EmployeeNumber;
            this.Settings.Password = this.Password;
            this.Settings.Save();

            try
            {
                await UpdateMenuItems();
                await PushRegistration.SendRegistration();

                // A save started by leaving the page must not go back a second time.
                if (!isLeaving)
                {
                    await this.NavigationService.GoBackAsync();
                }
            }
            catch (Exception exception)
            {
                // Failures from push registration or navigation are reported here instead of
                // propagating, so the re-enable below still runs.
                await HandleException(exception);
            }

            // Reached after both success and failure, making the command available again.
            CanSaveSettingsAgain = true;
        }

        private bool CanExecuteSaveSettings() {
            return this.CanSaveSettingsAgain && IsConfigured;
        }

        public bool IsConfigured {
            get {
                var employeeNumberIsConfigured = this.EmployeeNumber != 0;
                var servicesBaseUrlIsConfigured =  this.ServicesBaseUrl != null && Regex.IsMatch(this.ServicesBaseUrl, @"^https?:\/\/.+\/$");

                return employeeNumberIsConfigured && servicesBaseUrlIsConfigured;
            }
        }

        public Command ProvideDefaultsCommand
        {
            get
            {
                // Always executable; filling in defaults needs no validation.
                return provideDefaultsCommand ??
                       (provideDefaultsCommand = new Command(ProvideDefaults, () => true));
            }
        }

		public void OnNavigatingTo(NavigationParameters parameters)
		{
		}

		public void OnNavigatedTo(NavigationParameters parameters)
		{
		}

		public void OnNavigatedFrom(NavigationParameters parameters)
		{
            // Set before executing so the save started below does not call GoBackAsync; Execute
            // does not wait for the asynchronous save to finish.
            isLeaving = true;
            if (SaveSettingsCommand.CanExecute(null))
            {
                SaveSettingsCommand.Execute(null);
            }
		}

        /// <summary>
        /// iOS gets employee number 8802 and every other platform 8801. The setters raise
        /// PropertyChanged, which can enable the Save button.
        /// </summary>
        private void ProvideDefaults()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    ServicesBaseUrl = "https://ac.demo-server.example/";
                    EmployeeNumber = 8802;
                    Password = "<demo-password>";
                    break;
                case Device.Android:
                case Device.UWP:
                default:
                    ServicesBaseUrl = "https://ac.demo-server.example/";
                    EmployeeNumber = 8801;
                    Password = "<demo-password>";
                    break;
            }
        }

        private async Task UpdateMenuItems()
        {
            // Reads the shared instance, which already holds the values just saved by
            // SaveSettings.
            if (ApplicationSettings.Instance.IsConfigured)
            {
                try
                {
                    var functionAccessService = new FunctionAccessService(this.settings.ServicesBaseUrl,
                                                                          this.settings.EmployeeNumber,
                                                                          this.settings.Password);
                    var configurationService = new ConfigurationService(this.settings.ServicesBaseUrl,
                                                                        this.settings.EmployeeNumber,
                                                                        this.settings.Password);

                    // Cached data updates the menu immediately, and the live fetch below then
                    // replaces it. If the live fetch fails, the cached menu stays in place.
                    var commFunctionAccessKeys = await functionAccessService.GetAllPermissionsCachedAsync();
                    var configurationSettings = await configurationService.GetConfigurationSettingsCachedAsync();

                    MenuModel.Instance.UpdateMenuItems(commFunctionAccessKeys, configurationSettings);
                   
                    commFunctionAccessKeys = await functionAccessService.GetAllPermissionsAsync();
                    configurationSettings = await configurationService.GetConfigurationSettingsAsync();

                    MenuModel.Instance.UpdateMenuItems(commFunctionAccessKeys, configurationSettings);
                }
                catch (Exception exception)
                {
                    // Handled here so a menu refresh failure does not stop SaveSettings from
                    // sending the push registration.
                    await HandleException(exception);
                }
            }
        }

        /// <summary>
        /// Has an empty body; this view model loads nothing.
        /// </summary>
        protected override async Task LoadAsync(bool live) {
        }
    }
}
