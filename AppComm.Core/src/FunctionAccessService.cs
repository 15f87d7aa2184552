using System.Collections.ObjectModel;
using System.Collections.Generic;
using Pelrimex.AppComm.Core.FunctionAccessWebClient;
using System.ServiceModel;
using System;

namespace Pelrimex.AppComm.Core
{
	/// <summary>
	/// Represents the communication façade for function access keys with an external service.
	/// </summary>
	public class FunctionAccessService : CoreServiceBase
	{
		private readonly FunctionAccessServiceClient serviceClient;
		private readonly Cache xmlCacheAllPermissions;
		private readonly Dictionary<string, ObservableCollection<CommFunctionAccessKey>> memoryCacheAllPermissions;

		/// <summary>
		/// Initializes a new instance of the <see cref="Pelrimex.AppComm.Core.FunctionAccessService"/> class.
		/// </summary>
		/// <param name="servicesBaseUrl">The services base URL.</param>
		/// <param name="employeeNumber">The employee number.</param>
		/// <param name="password">The password.</param>
		/// <exception cref="System.ArgumentNullException">If <paramref name="servicesBaseUrl"/> is null.</exception>
		public FunctionAccessService(string servicesBaseUrl, int employeeNumber, string password)
            : base(employeeNumber)
		{
			if (servicesBaseUrl == null)
				throw new ArgumentNullException("servicesBaseUrl");

			// The base URL is concatenated directly, so it needs a trailing separator. The user
			// name is the employee number as a string.
			serviceClient = new FunctionAccessServiceClient(GetCustomWsHttpsBinding(), new EndpointAddress(servicesBaseUrl + "FunctionAccessService.svc"));
			serviceClient.ClientCredentials.UserName.UserName = Convert.ToString(employeeNumber);
			serviceClient.ClientCredentials.UserName.Password = password;

			xmlCacheAllPermissions = new Cache(CacheObject.AllPermissions);
			memoryCacheAllPermissions = new Dictionary<string, ObservableCollection<CommFunctionAccessKey>>();
		}

		#region AllPermissions
		/// <summary>
		/// Asynchronously gets all permissions.
		/// </summary>
		/// <returns>A task that represents the asynchronous get operation.</returns>
		public async System.Threading.Tasks.Task<ObservableCollection<CommFunctionAccessKey>> GetAllPermissionsAsync()
		{
			// If the service call throws, the cached permissions are left unchanged and remain
			// available to GetAllPermissionsCachedAsync.
			var allPermissions = await serviceClient.GetAllPermissions();

			var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key
			await UpdateAllPermissionsCacheAsync(cacheKey, allPermissions);

			return allPermissions;
		}

		/// <summary>
		/// Asynchronously updates the cached xml and memory permissions.
		/// </summary>
		/// <param name="cacheKey">The cache key.</param>
		/// <param name="allPermissions">All permissions.</param>
		/// <returns>A task that represents the asynchronous update operation.</returns>
		private async System.Threading.Tasks.Task UpdateAllPermissionsCacheAsync(string cacheKey, ObservableCollection<CommFunctionAccessKey> allPermissions)
		{
			// update xml & memory cache only if a valid cache key was computed
			if (cacheKey != null)
			{
				// Disk is written before memory; a failing disk write leaves the memory entry at
				// its previous value.
				await xmlCacheAllPermissions.UpdateItemsByKeyAsync<CommFunctionAccessKey>(cacheKey, allPermissions);
				memoryCacheAllPermissions[cacheKey] = allPermissions;
			}
		}

		/// <summary>
		/// Asynchronously gets all permissions pulled from cache.
		/// </summary>
		/// <returns>A task that represents the asynchronous get operation.</returns>
		public async System.Threading.Tasks.Task<ObservableCollection<CommFunctionAccessKey>> GetAllPermissionsCachedAsync()
		{
			var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key

			ObservableCollection<CommFunctionAccessKey> allPermissions;
			if (!memoryCacheAllPermissions.TryGetValue(cacheKey, out allPermissions))
			{
				// A disk miss returns null and that null is stored in memory, so later calls
				// return null without reading the disk until GetAllPermissionsAsync runs.
				allPermissions = await xmlCacheAllPermissions.ReadItemsByKeyAsync<CommFunctionAccessKey>(cacheKey);
				memoryCacheAllPermissions[cacheKey] = allPermissions;
			}
			return allPermissions;
		}
		#endregion
	}
}
