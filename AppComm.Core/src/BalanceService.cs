using System;
using System.Collections.Generic;
using System.ServiceModel;
using Pelrimex.AppComm.Core.BalanceWebClient;

namespace Pelrimex.AppComm.Core
{
	/// <summary>
	/// Represents the communication façade for balance accounts with an external service.
	/// </summary>
	public class BalanceService : CoreServiceBase
	{
		private readonly BalanceServiceClient serviceClient;
		private readonly Cache xmlCacheBalancesInfo;
		private readonly Cache xmlCacheBalanceDetailsInfo;
		private readonly Dictionary<string, BalancesInfo> memoryCacheBalancesInfo;
		private readonly Dictionary<string, BalanceDetailsInfo> memoryCacheBalanceDetailsInfo;

		/// <exception cref="System.ArgumentNullException">If <paramref name="servicesBaseUrl"/> is null.</exception>
		public BalanceService(string servicesBaseUrl, int employeeNumber, string password)
			: base(employeeNumber)
		{
			if (servicesBaseUrl == null)
				throw new ArgumentNullException("servicesBaseUrl");

			serviceClient = new BalanceServiceClient(GetCustomWsHttpsBinding(), new EndpointAddress(servicesBaseUrl + "BalanceService.svc"));
			serviceClient.ClientCredentials.UserName.UserName = Convert.ToString(employeeNumber);
			serviceClient.ClientCredentials.UserName.Password = password;

			xmlCacheBalancesInfo = new Cache(CacheObject.BalancesInfo);
			memoryCacheBalancesInfo = new Dictionary<string, BalancesInfo>();

			xmlCacheBalanceDetailsInfo = new Cache(CacheObject.BalanceDetailsInfo);
			memoryCacheBalanceDetailsInfo = new Dictionary<string, BalanceDetailsInfo>();
		}

		/// <summary>
		/// Asynchronously gets the balances of the periods that hold the reference date.
		/// </summary>
		public async System.Threading.Tasks.Task<BalancesInfo> GetBalancesInfoAsync(DateTime referenceDate)
		{
			var balancesInfo = await serviceClient.GetBalancesTask(referenceDate);

			var cacheKey = CreateCacheKey(referenceDate);
			await xmlCacheBalancesInfo.UpdateItemByKeyAsync(cacheKey, balancesInfo);
			memoryCacheBalancesInfo[cacheKey] = balancesInfo;

			return balancesInfo;
		}

		/// <summary>
		/// Asynchronously gets the balances of the reference date pulled from cache.
		/// </summary>
		public async System.Threading.Tasks.Task<BalancesInfo> GetBalancesInfoCachedAsync(DateTime referenceDate)
		{
			var cacheKey = CreateCacheKey(referenceDate);

			BalancesInfo balancesInfo;
			if (!memoryCacheBalancesInfo.TryGetValue(cacheKey, out balancesInfo))
			{
				balancesInfo = await xmlCacheBalancesInfo.ReadItemByKeyAsync<BalancesInfo>(cacheKey);
				memoryCacheBalancesInfo[cacheKey] = balancesInfo;
			}
			return balancesInfo;
		}

		/// <summary>
		/// Asynchronously gets the bookings of one account in the period of the reference date.
		/// </summary>
		public async System.Threading.Tasks.Task<BalanceDetailsInfo> GetBalanceDetailsInfoAsync(DateTime referenceDate, int accountNumber)
		{
			var balanceDetailsInfo = await serviceClient.GetBalanceDetailsTask(referenceDate, accountNumber);

			var cacheKey = CreateCacheKey(referenceDate, accountNumber);
			await xmlCacheBalanceDetailsInfo.UpdateItemByKeyAsync(cacheKey, balanceDetailsInfo);
			memoryCacheBalanceDetailsInfo[cacheKey] = balanceDetailsInfo;

			return balanceDetailsInfo;
		}

		/// <summary>
		/// Asynchronously gets the bookings of one account pulled from cache.
		/// </summary>
		public async System.Threading.Tasks.Task<BalanceDetailsInfo> GetBalanceDetailsInfoCachedAsync(DateTime referenceDate, int accountNumber)
		{
			var cacheKey = CreateCacheKey(referenceDate, accountNumber);

			BalanceDetailsInfo balanceDetailsInfo;
			if (!memoryCacheBalanceDetailsInfo.TryGetValue(cacheKey, out balanceDetailsInfo))
			{
				balanceDetailsInfo = await xmlCacheBalanceDetailsInfo.ReadItemByKeyAsync<BalanceDetailsInfo>(cacheKey);
				memoryCacheBalanceDetailsInfo[cacheKey] = balanceDetailsInfo;
			}
			return balanceDetailsInfo;
		}
	}
}
