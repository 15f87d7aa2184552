using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Pelrimex.AppComm.Core.DutyWebClient;
using System.ServiceModel;

namespace Pelrimex.AppComm.Core
{
	/// <summary>
	/// Represents the communication façade for duties (and their activities) with an external service.
	/// </summary>
	public class DutyService : CoreServiceBase
	{
		private readonly DutyServiceClient serviceClient;
		private readonly Cache xmlCacheDuty;
		private readonly Cache xmlCacheDutyActivity;
		private readonly Dictionary<string, ObservableCollection<Duty>> memoryCacheDuty;
		private readonly Dictionary<string, ObservableCollection<DutyActivity>> memoryCacheDutyActivity;

		#region Initialization
		/// <summary>
		/// Initializes a new instance of the <see cref="Pelrimex.AppComm.Core.DutyService"/> class.
		/// </summary>
		/// <param name="servicesBaseUrl">The services base URL.</param>
		/// <param name="employeeNumber">The employee number.</param>
		/// <param name="password">The password.</param>
		/// <exception cref="System.ArgumentNullException">If <paramref name="servicesBaseUrl"/> is null.</exception>
		public DutyService(string servicesBaseUrl, int employeeNumber, string password)
            : base(employeeNumber)
		{
			if (servicesBaseUrl == null)
				throw new ArgumentNullException("servicesBaseUrl");

			// The base URL is concatenated directly, so it needs a trailing separator. The user
			// name is the employee number as a string; both credentials are set before any call is
			// made.
			serviceClient = new DutyServiceClient(GetCustomWsHttpsBinding(), new EndpointAddress(servicesBaseUrl + "DutyService.svc"));
			serviceClient.ClientCredentials.UserName.UserName = Convert.ToString(employeeNumber);
			serviceClient.ClientCredentials.UserName.Password = password;

			xmlCacheDuty = new Cache(CacheObject.Duty);
			memoryCacheDuty = new Dictionary<string, ObservableCollection<Duty>>();

			xmlCacheDutyActivity = new Cache(CacheObject.DutyActivity);
			memoryCacheDutyActivity = new Dictionary<string, ObservableCollection<DutyActivity>>();
		}
		#endregion

		#region Other methods
		/// <summary>
		/// Asynchronously registers the start of a new duty.
		/// </summary>
		/// <returns>A task which represents the asynchronous registration.</returns>
		public async System.Threading.Tasks.Task<DutyStartRegistration> RegisterDutyStartAsync()
		{
			// Registrations are passed straight through and never cached.
			return await serviceClient.RegisterDutyStart();
		}
		#endregion

		#region "Get" methods
		/// <summary>
		/// Asynchronously gets the duties for the logged in emplyoee.
		/// </summary>
		/// <param name="dateFrom">The start date from which the duties should be returned.</param>
		/// <param name="dateTo">The end date up to which the duties should be returned.</param>
		/// <returns>A task that represents the asynchronous get operation.</returns>
		public async System.Threading.Tasks.Task<ObservableCollection<Duty>> GetDutiesAsync(DateTime dateFrom, DateTime dateTo)
		{
			var duties = await serviceClient.GetRosterTask(dateFrom, dateTo);

			// The key is built from both dates, so GetDutiesCachedAsync finds this result only
			// when called with the same dateFrom and dateTo; any other range is a separate entry.
			var cacheKey = CreateCacheKey(dateFrom, dateTo);
			// Disk is written before memory; if the disk write throws, memory keeps its previous
			// value for this key.
			await xmlCacheDuty.UpdateItemsByKeyAsync<Duty>(cacheKey, duties);
			memoryCacheDuty[cacheKey] = duties;

			return duties;
		}

		/// <summary>
		/// Asynchronously gets the duties for the logged in emplyoee pulled from cache.
		/// </summary>
		/// <param name="dateFrom">The start date from which the duties should be returned.</param>
		/// <param name="dateTo">The end date up to which the duties should be returned.</param>
		/// <returns>A task that represents the asynchronous get operation.</returns>
		public async System.Threading.Tasks.Task<ObservableCollection<Duty>> GetDutiesCachedAsync(DateTime dateFrom, DateTime dateTo)
		{
			var cacheKey = CreateCacheKey(dateFrom, dateTo);

			ObservableCollection<Duty> duties;
			if (!memoryCacheDuty.TryGetValue(cacheKey, out duties))
			{
				// A null disk result is also stored in memory, so later calls for this range
				// return null without reading the disk until GetDutiesAsync refreshes the key.
				duties = await xmlCacheDuty.ReadItemsByKeyAsync<Duty>(cacheKey);
				memoryCacheDuty[cacheKey] = duties;
			}
			return duties;
		}
		
		/// <summary>
		/// Asynchronously gets all activities for past and future duties (for the logged in user) from one specified date on.
		/// </summary>
		/// <param name="dateFrom">From when should the activities be returned.</param>
		public async System.Threading.Tasks.Task<ObservableCollection<DutyActivity>> GetDutyActivitiesAsync(DateTime dateFrom)
		{
			var dutyActivities = await serviceClient.GetActivitiesTask(dateFrom);

			// Keyed by dateFrom alone; GetDutyActivitiesCachedAsync must be given the same date to
			// hit this entry.
			var cacheKey = CreateCacheKey(dateFrom);
			await xmlCacheDutyActivity.UpdateItemsByKeyAsync<DutyActivity>(cacheKey, dutyActivities);
			memoryCacheDutyActivity[cacheKey] = dutyActivities;

			return dutyActivities;
		}

		/// <summary>
		/// Asynchronously gets all activities for past and future duties (for the logged in user) from one specified date on (pulled from cache).
		/// </summary>
		/// <param name="dateFrom">From when should the activities be returned.</param>
		/// <returns>A task that represents the asynchronous get operation.</returns>
		public async System.Threading.Tasks.Task<ObservableCollection<DutyActivity>> GetDutyActivitiesCachedAsync(DateTime dateFrom)
		{
			var cacheKey = CreateCacheKey(dateFrom);

			ObservableCollection<DutyActivity> dutyActivities;
			if (!memoryCacheDutyActivity.TryGetValue(cacheKey, out dutyActivities))
			{
				// As with duties, a null disk result is kept in memory and returned on later
				// calls.
				dutyActivities = await xmlCacheDutyActivity.ReadItemsByKeyAsync<DutyActivity>(cacheKey);
				memoryCacheDutyActivity[cacheKey] = dutyActivities;
			}
			return dutyActivities;
		}
		#endregion
	}
}
