using System;
using System.Collections.Generic;
using System.ServiceModel;
using Pelrimex.AppComm.Core.ConfigurationWebClient;

namespace Pelrimex.AppComm.Core
{
	/// <summary>
	/// Represents the communication façade for the app's configuration with an external service.
	/// </summary>
	public class ConfigurationService : CoreServiceBase
	{
		private readonly ConfigurationServiceClient serviceClient;
		private readonly Cache xmlCacheConfigurationSettings;
		private readonly Dictionary<string, ConfigurationSettings> memoryCacheConfigurationSettings;

		/// <exception cref="System.ArgumentNullException">If <paramref name="servicesBaseUrl"/> is null.</exception>
		public ConfigurationService(string servicesBaseUrl, int employeeNumber, string password)
			: base(employeeNumber)
		{
			if (servicesBaseUrl == null)
				throw new ArgumentNullException("servicesBaseUrl");

			serviceClient = new ConfigurationServiceClient(GetCustomWsHttpsBinding(), new EndpointAddress(servicesBaseUrl + "ConfigurationService.svc"));
			serviceClient.ClientCredentials.UserName.UserName = Convert.ToString(employeeNumber);
			serviceClient.ClientCredentials.UserName.Password = password;

			xmlCacheConfigurationSettings = new Cache(CacheObject.ConfigurationSettings);
			memoryCacheConfigurationSettings = new Dictionary<string, ConfigurationSettings>();
		}

		/// <summary>
		/// Asynchronously gets the configuration settings.
		/// </summary>
		public async System.Threading.Tasks.Task<ConfigurationSettings> GetConfigurationSettingsAsync()
		{
			var configurationSettings = await serviceClient.GetSettingsTask();

			var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key
			await xmlCacheConfigurationSettings.UpdateItemByKeyAsync(cacheKey, configurationSettings);
			memoryCacheConfigurationSettings[cacheKey] = configurationSettings;

			return configurationSettings;
		}

		/// <summary>
		/// Asynchronously gets the configuration settings pulled from cache; null before the first
		/// live call.
		/// </summary>
		public async System.Threading.Tasks.Task<ConfigurationSettings> GetConfigurationSettingsCachedAsync()
		{
			var cacheKey = CreateCacheKey(null);

			ConfigurationSettings configurationSettings;
			if (!memoryCacheConfigurationSettings.TryGetValue(cacheKey, out configurationSettings))
			{
				configurationSettings = await xmlCacheConfigurationSettings.ReadItemByKeyAsync<ConfigurationSettings>(cacheKey);
				memoryCacheConfigurationSettings[cacheKey] = configurationSettings;
			}
			return configurationSettings;
		}
	}
}
