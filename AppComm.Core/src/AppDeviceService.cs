using System;
using System.ServiceModel;
using Pelrimex.AppComm.Core.AppDeviceWebClient;

namespace Pelrimex.AppComm.Core
{
	/// <summary>
	/// Represents the communication façade for registering the device with an external service.
	/// </summary>
	public class AppDeviceService : CoreServiceBase
	{
		private readonly AppDeviceServiceClient serviceClient;

		/// <exception cref="System.ArgumentNullException">If <paramref name="servicesBaseUrl"/> is null.</exception>
		public AppDeviceService(string servicesBaseUrl, int employeeNumber, string password)
			: base(employeeNumber)
		{
			if (servicesBaseUrl == null)
				throw new ArgumentNullException("servicesBaseUrl");

			serviceClient = new AppDeviceServiceClient(GetCustomWsHttpsBinding(), new EndpointAddress(servicesBaseUrl + "AppDeviceService.svc"));
			serviceClient.ClientCredentials.UserName.UserName = Convert.ToString(employeeNumber);
			serviceClient.ClientCredentials.UserName.Password = password;
		}

		/// <summary>
		/// Asynchronously registers the device and its push token for the logged in employee.
		/// Registrations are passed straight through and never cached.
		/// </summary>
		public async System.Threading.Tasks.Task<ServerInfo> RegisterDevice(Guid deviceUuid, AppPushNotificationServiceType notificationServiceType, string deviceToken, string deviceName, string appVersion)
		{
			return await serviceClient.RegisterDeviceTask(deviceUuid, notificationServiceType, deviceToken, deviceName, appVersion);
		}
	}
}
