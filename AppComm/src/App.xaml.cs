/*
 * Sets up the Prism application: the constructor applies the device culture on iOS and Android and
 * subscribes to push-notification taps, and RegisterTypes maps each page to its view model so that
 * OnInitialized can open the master page on the default menu entry. Tapping a notification
 * navigates to the page it names. On start and resume, a background task asks the server for its
 * configuration. If the server's protocol version is not in the client's supported list, the task
 * resets navigation to the loading page with an "outdated version" message. Version and
 * LocalizationResources are static values built lazily on first read.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

using Xamarin.Forms;

using Prism.Unity;
using Unity;

// architekcja cała na prism -> tworzeniem ekranów zarządza nawigacja komponując widoki na podstawie modelu widoku z bindowaniem do XAML

using Pelrimex.AppComm;
using Plugin.Permissions;
using Plugin.Connectivity;
using System.Net.Http;
using System.Collections.Generic;
using Pelrimex.AppComm.Core.ConfigurationWebClient;
using Pelrimex.AppComm.Core;
using System.Threading.Tasks;
using Pelrimex.AppComm.Common.Localization;

using Prism.Navigation;


namespace Pelrimex.AppComm
{    
    public partial class App : PrismApplication
	{
		/// <summary>
		/// Null until Version is first read, then reused for every later read.
		/// </summary>
		static string version;
		static ResourceManager localizationManager;
		ILocalize localizer;

        public App ()
		{
			// The culture is read and applied only on iOS and Android; on any other platform the
			// culture stays as it is and localizer stays null.
			if (Device.RuntimePlatform == "iOS" || Device.RuntimePlatform == "Android")
			{
				CultureInfo ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
	
				localizer = DependencyService.Get<ILocalize>();
				localizer.SetLocale(ci);
			}

            // The handler is attached before InitializeComponent and is never detached, so it
            // receives taps for the lifetime of the app.
            DependencyService.Get<AbstractPushRegistrationService>().NotificationReceived += NotificationBannerTouched;

			InitializeComponent();
		}

        /// <summary>
        /// Only UuidNavigationArgs with a Target trigger navigation. The target is wrapped in a
        /// NavigationPage, so a Target of "MessagePage" becomes "NavigationPage/MessagePage".
        /// Parameters stay null unless an Element uuid is present.
        /// </summary>
        private async void NotificationBannerTouched(object sender, NavigationArgs args)
        {
            try
            {
                var uuidArgs = args as UuidNavigationArgs;
                if (uuidArgs != null && uuidArgs.Target != null)
                {
                    var target = "NavigationPage/" + uuidArgs.Target;

                    NavigationParameters navParams = null;
                    if (uuidArgs.Element != null)
                    {
                        navParams = new NavigationParameters();
                        navParams.Add(UuidNavigationArgs.ElementUuidKey, uuidArgs.Element);
                    }
                    // Because the handler is async void, this await sits inside the try so that
                    // navigation failures surface as an alert instead of escaping the event.
                    await NavigationService.NavigateAsync(target, navParams); // async void
                }
            }
            catch (Exception exception)
            {
                // A target that cannot be opened is reported as the pages report their errors.
                await MainPage.DisplayAlert(TextResource.RES_Error, ExceptionHandler.GetErrorMessage(exception), TextResource.RES_OK);
            }
        }

        public static string Version
		{
			get
			{
				if (version == null)
				{
					Assembly assembly = typeof(App).GetTypeInfo().Assembly;
					if (assembly != null)
					{
						AssemblyName assemblyName = new AssemblyName(assembly.FullName);
                        version = assemblyName.Version.Major + "." + assemblyName.Version.Minor + "." + assemblyName.Version.Build + "." + assemblyName.Version.Revision;
					}
				}

				return version;
			}
		}

		public static ResourceManager LocalizationResources
		{
			get
			{
				// Created on first access from the TextResource resources in the assembly that
				// holds TranslateExtension.
				if (localizationManager == null)
				{
					localizationManager = new ResourceManager("Pelrimex.AppComm.Common.Localization.TextResource", typeof(Localization.TranslateExtension).GetTypeInfo().Assembly);
				}
				return localizationManager;
			}

		}

        public static bool IsConnected()
        {
            return CrossConnectivity.Current.IsConnected;
        }

        protected override void  OnInitialized()
		{
            // The master page is the root, followed by the default menu element's navigation path.
            NavigationService.NavigateAsync($"MasterPage/{MenuModel.Instance.DefaultElement.NavigationPath}");
        }

        protected override void RegisterTypes()
        {
            // Each registration lets the page's type name serve as a segment in navigation URIs
            // and binds the page to the listed view model.
            Container.RegisterTypeForNavigation<MasterPage, TorroBex.MasterViewModel>();
            Container.RegisterTypeForNavigation<NavigationPage, NavigationViewModel>();
            Container.RegisterTypeForNavigation<SplitterMasterPage, SplitterViewModel>();

            Container.RegisterTypeForNavigation<BlankPage, BlankViewModel>();
            Container.RegisterTypeForNavigation<DutiesPage, DutiesViewModel>();
            Container.RegisterTypeForNavigation<DutyDetailsPage, DutyDetailsViewModel>();
            Container.RegisterTypeForNavigation<MessagesPage, MessagesViewModel>();
            Container.RegisterTypeForNavigation<MessagePage, MessageViewModel>();
            Container.RegisterTypeForNavigation<ComposeMessagePage, ComposeMessageViewModel>();
            Container.RegisterTypeForNavigation<BalancesPeriodPage, BalancesPeriodViewModel>();
            Container.RegisterTypeForNavigation<BalanceDetailsPage, BalanceDetailsViewModel>();
            Container.RegisterTypeForNavigation<DocumentsPage, DocumentsViewModel>();
            Container.RegisterTypeForNavigation<DutyStartPage, DutyStartViewModel>();
            Container.RegisterTypeForNavigation<DutyActivitiesPage, DutyActivitiesViewModel>();
            Container.RegisterTypeForNavigation<SettingsPage, SettingsViewModel>();
            Container.RegisterTypeForNavigation<ConnectionSettingsPage, ConnectionSettingsViewModel>();
            Container.RegisterTypeForNavigation<LoadingPage, LoadingViewModel>();
            Container.RegisterTypeForNavigation<RequestOvertimePage, RequestOvertimeViewModel>();
            Container.RegisterTypeForNavigation<OvertimeRequestsPage, OvertimeRequestsViewModel>();
        }

        protected override void OnStart ()
		{
            // Runs on the thread pool because the check waits synchronously on a network call. The
            // task is not awaited, so OnStart returns at once.
            Task.Run(() => CheckProtocolVersionCompatibilityAsync()).ConfigureAwait(continueOnCapturedContext: false);
        }

		protected override void OnSleep ()
		{
		}

		protected override void OnResume ()
		{
            Task.Run(() => CheckProtocolVersionCompatibilityAsync()).ConfigureAwait(continueOnCapturedContext: false);
        }

        private async Task CheckProtocolVersionCompatibilityAsync()
        {
            // No check is made while the app is unconfigured or offline.
            if (ApplicationSettings.Instance.IsConfigured && IsConnected())
            {
                var navParams = new NavigationParameters();

                // Starts true, so an exception from the check leaves it true and does not trigger
                // the redirect; only an explicit incompatible result does.
                var protocolVersionChecked = true;

                try
                {
                    protocolVersionChecked = IsProtocolVersionCompatible();
                }
                catch (Exception ex)
                {
                    navParams.Add("Exception", ex);
                }
                finally
                {
                    if (!protocolVersionChecked)
                    {
                        // The check runs off the UI thread, so navigation is marshalled back to
                        // the main thread.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            navParams.Add("Message", TextResource.RES_ERROR_VersionOutdatedPleaseLoadNew);
                            // The leading slash replaces the whole navigation stack with
                            // LoadingPage.
                            NavigationService.NavigateAsync($"/{nameof(LoadingPage)}", navParams);
                        });
                    }
                }
            }
        }

        private bool IsProtocolVersionCompatible()
        {
            var protocolVersionChecked = true;
            // Only protocol 1 is accepted; a server reporting 2 makes the check return false.
            var clientSupportedProtocols = new List<int>() { 1 };

            ApplicationSettings settings = ApplicationSettings.Instance;

            // Blocks until the configuration request completes. A failure surfaces as an exception
            // that the caller catches.
            ConfigurationSettings configurationSettings = Task.Run(() => new ConfigurationService(settings.ServicesBaseUrl, settings.EmployeeNumber, settings.Password).GetConfigurationSettingsAsync()).Result;

            // A response without a Server section is treated as incompatible, just like an
            // unsupported version.
            if (configurationSettings.Server == null || !(clientSupportedProtocols.Contains(configurationSettings.Server.ProtocolVersion)))
            {
                protocolVersionChecked = false;
            }
            return protocolVersionChecked;
        }
    }
}
