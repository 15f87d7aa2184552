/*
 * Registers this device with the app's device web service whenever its push token changes, and
 * records whether that worked. Subclasses supply the device name and notification service type.
 * The constructor subscribes the object to its own PropertyChanged event, so assigning a new
 * DeviceToken starts SendRegistration once a token is present and the shared settings hold a valid
 * connection. SendRegistration builds an AppDeviceService from the stored base URL, employee
 * number and password. It sends the device UUID, service type, token, name and app version, and
 * sets IsRegistered from the outcome.
 */
using Pelrimex.AppComm.Core;
using Prism.Mvvm;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Pelrimex.AppComm
{
    public abstract class AbstractPushRegistrationService : BindableBase, IPushRegistrationService
    {
        public EventHandler<NavigationArgs> NotificationReceived;

        /// <summary>
        /// Filled from ApplicationSettings.Instance on first use and shared by every subclass
        /// instance.
        /// </summary>
        private static ApplicationSettings settings;
        private string deviceToken;
        private bool isRegistered;

        private static ApplicationSettings Settings
        {
            get
            {
                return settings ?? (settings = ApplicationSettings.Instance);
            }
        }

        public string DeviceToken
        {
            get
            {
                return deviceToken;
            }
            set
            {
                SetProperty(ref deviceToken, value);
            }
        }

        public bool IsRegistered
        {
            get
            {
                return isRegistered;
            }
            private set
            {
                SetProperty(ref isRegistered, value);
            }
        }

        /// <summary>
        /// Reads InstanceUuid, which creates and stores a new id the first time, so repeated reads
        /// give the same value.
        /// </summary>
        public virtual Guid DeviceUuid
        {
            get
            {
                return ApplicationSettings.Instance.InstanceUuid;
            }
        }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        public abstract string DeviceName { get; }

        public abstract Core.AppDeviceWebClient.AppPushNotificationServiceType NotificationServiceType { get; }

        protected AbstractPushRegistrationService()
        {
            PropertyChanged += HandleDeviceTokenChanged;
        }

        /// <summary>
        /// SetProperty raises PropertyChanged only when the value really changes, so assigning the
        /// same token again does not register again.
        /// </summary>
        private void HandleDeviceTokenChanged(object sender, PropertyChangedEventArgs args)
        {
            if ("DeviceToken" == args.PropertyName)
            {
                if (deviceToken != null && Settings.HasValidConnectionConfiguraion)
                {
                    try
                    {
                        // The returned task is not awaited, so this handler returns before the
                        // registration request finishes.
                        SendRegistration();
                    }
                    catch (Exception)
                    {
                    }

                }
            }
        }

        /// <summary>
        /// IsRegistered becomes true only after the service call completes; any failure sets it to
        /// false and then rethrows to the caller.
        /// </summary>
        public async Task<ServerInfo> SendRegistration()
        {
            ServerInfo serverInfo = null;
            try
            {
                AppDeviceService wsClient = new AppDeviceService(Settings.ServicesBaseUrl, Settings.EmployeeNumber, Settings.Password);

                serverInfo = await wsClient.RegisterDevice(DeviceUuid, NotificationServiceType, DeviceToken, DeviceName, App.Version);

                IsRegistered = true;
            }
            catch (Exception)
            {
                IsRegistered = false;
                throw;
            }

            return serverInfo;
        }
    }
}
