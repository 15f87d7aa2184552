using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Pelrimex.AppComm.Core.EmployeeRequestWebClient;
using System.ServiceModel;
using System;

namespace Pelrimex.AppComm.Core
{
	/// <summary>
	/// Represents the communication façade for employee requests with an external service.
	/// </summary>
	public class EmployeeRequestService : CoreServiceBase
	{
		private readonly EmployeeRequestServiceClient serviceClient;
		private readonly Cache xmlCacheDutyProfileInfos;
		private readonly Cache xmlCacheOperatingDepartmentInfos;
		private readonly Cache xmlCacheOvertimeEmployeeRequests;
		private readonly Dictionary<string, ObservableCollection<DutyProfileInfo>> memoryCacheDutyProfilInfos;
		private readonly Dictionary<string, ObservableCollection<OperatingDepartmentInfo>> memoryCacheOperatingDepartmentInfos;
		private readonly Dictionary<string, ObservableCollection<OvertimeEmployeeRequest>> memoryCacheOvertimeEmployeeRequests;

		#region Initialization
		/// <summary>
		/// Throws ArgumentNullException if servicesBaseUrl is null. The URL is joined to the
		/// service file name by concatenation, so it must end with a separator.
		/// </summary>
		public EmployeeRequestService(string servicesBaseUrl, int employeeNumber, string password)
            : base(employeeNumber)
		{
			if (servicesBaseUrl == null)
				throw new ArgumentNullException("servicesBaseUrl");

			serviceClient = new EmployeeRequestServiceClient(GetCustomWsHttpsBinding(), new EndpointAddress(servicesBaseUrl + "EmployeeRequestService.svc"));
			serviceClient.ClientCredentials.UserName.UserName = Convert.ToString(employeeNumber);
			serviceClient.ClientCredentials.UserName.Password = password;

			xmlCacheDutyProfileInfos = new Cache(CacheObject.DutyProfileInfo);
			memoryCacheDutyProfilInfos = new Dictionary<string, ObservableCollection<DutyProfileInfo>>();

			xmlCacheOperatingDepartmentInfos = new Cache(CacheObject.OperatingDepartmentInfo);
			memoryCacheOperatingDepartmentInfos = new Dictionary<string, ObservableCollection<OperatingDepartmentInfo>>();

			xmlCacheOvertimeEmployeeRequests = new Cache(CacheObject.OvertimeEmployeeRequest);
			memoryCacheOvertimeEmployeeRequests = new Dictionary<string, ObservableCollection<OvertimeEmployeeRequest>>();
		}
		#endregion

		#region "Get" methods
		/// <summary>
		/// Asynchronously gets the duty profile infos for overtime requests.
		/// </summary>
		public async System.Threading.Tasks.Task<ObservableCollection<DutyProfileInfo>> GetDutyProfilInfosForOvertimeRequestsAsync()
		{
			var infos = await serviceClient.GetDutyProfileInfosForOvertimeRequestsTask();

			var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key
			// Disk is written before memory, so an exception from the disk write leaves the memory
			// entry at its previous value.
			await xmlCacheDutyProfileInfos.UpdateItemsByKeyAsync<DutyProfileInfo>(cacheKey, infos);
			memoryCacheDutyProfilInfos[cacheKey] = infos;

			return infos;
		}

		/// <summary>
		/// Asynchronously gets the duty profile infos for overtime requests pulled from cache.
		/// </summary>
		/// <returns>A task that represents the asynchronous get operation.</returns>
		public async System.Threading.Tasks.Task<ObservableCollection<DutyProfileInfo>> GetDutyProfileInfosForOvertimeRequestsCachedAsync()
		{
			var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key

			ObservableCollection<DutyProfileInfo> dutyProfileInfos;
			if (!memoryCacheDutyProfilInfos.TryGetValue(cacheKey, out dutyProfileInfos))
			{
				// A null disk result is stored in memory as well, so later calls return null until
				// the uncached method refreshes the key.
				dutyProfileInfos = await xmlCacheDutyProfileInfos.ReadItemsByKeyAsync<DutyProfileInfo>(cacheKey);
				memoryCacheDutyProfilInfos[cacheKey] = dutyProfileInfos;
			}
			return dutyProfileInfos;
		}

		/// <summary>
		/// Asynchronously gets the operating department infos for overtime requests.
		/// </summary>
		public async System.Threading.Tasks.Task<ObservableCollection<OperatingDepartmentInfo>> GetOperatingDepartmentInfosForOvertimeRequestsAsync()
		{
			var infos = await serviceClient.GetOperatingDepartmentInfosForOvertimeRequestsTask();

			var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key
			await xmlCacheOperatingDepartmentInfos.UpdateItemsByKeyAsync<OperatingDepartmentInfo>(cacheKey, infos);
			memoryCacheOperatingDepartmentInfos[cacheKey] = infos;

			return infos;
		}

		/// <summary>
		/// Asynchronously gets the operating department infos for overtime requests pulled from cache.
		/// </summary>
		/// <returns>A task that represents the asynchronous get operation.</returns>
		public async System.Threading.Tasks.Task<ObservableCollection<OperatingDepartmentInfo>> GetOperatingDepartmentInfosForOvertimeRequestsCachedAsync()
		{
			var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key

			ObservableCollection<OperatingDepartmentInfo> operatingDepartmentInfos;
			if (!memoryCacheOperatingDepartmentInfos.TryGetValue(cacheKey, out operatingDepartmentInfos))
			{
				operatingDepartmentInfos = await xmlCacheOperatingDepartmentInfos.ReadItemsByKeyAsync<OperatingDepartmentInfo>(cacheKey);
				memoryCacheOperatingDepartmentInfos[cacheKey] = operatingDepartmentInfos;
			}
			return operatingDepartmentInfos;
		}

		/// <summary>
		/// Asynchronously gets the employee requests between two days for the logged in employee.
		/// </summary>
		/// <param name="startDate">The start date.</param>
		/// <param name="endDate">The end date.</param>
		public async System.Threading.Tasks.Task<ObservableCollection<OvertimeEmployeeRequest>> GetOvertimeEmployeeRequestsAsync(DateTime startDate, DateTime endDate)
		{
			var requests = await serviceClient.GetOvertimeEmployeeRequestsTask(startDate, endDate);

			// The key ignores startDate and endDate, so each call replaces the single cached list
			// whatever range was asked for.
			var cacheKey = CreateCacheKey(null); // currently no further specifications (parameters) needed for cache key
			await UpdateOvertimeEmployeeRequestsCacheAsync(cacheKey, requests);

			return requests;
		}

		/// <summary>
		/// Asynchronously gets the employee requests between two days for the logged in employee pulled from cache.
		/// </summary>
		/// <returns>A task that represents the asynchronous get operation.</returns>
		public async System.Threading.Tasks.Task<ObservableCollection<OvertimeEmployeeRequest>> GetOvertimeEmployeeRequestsCachedAsync()
		{
			// Takes no dates because the key has none; it returns whichever range was fetched
			// last.
			var cacheKey = CreateCacheKey(null);

			ObservableCollection<OvertimeEmployeeRequest> employeeRequests;
			if (!memoryCacheOvertimeEmployeeRequests.TryGetValue(cacheKey, out employeeRequests))
			{
				employeeRequests = await xmlCacheOvertimeEmployeeRequests.ReadItemsByKeyAsync<OvertimeEmployeeRequest>(cacheKey);
				memoryCacheOvertimeEmployeeRequests[cacheKey] = employeeRequests;
			}
			return employeeRequests;
		}

		/// <summary>
		/// Asynchronously updates the cached xml and memory infos for overtime employee requests.
		/// </summary>
		/// <param name="cacheKey">The cache key.</param>
		/// <param name="requests">The employee requests.</param>
		/// <returns>A task that represents the asynchronous update operation.</returns>
		private async System.Threading.Tasks.Task UpdateOvertimeEmployeeRequestsCacheAsync(string cacheKey, ObservableCollection<OvertimeEmployeeRequest> requests)
		{
			await xmlCacheOvertimeEmployeeRequests.UpdateItemsByKeyAsync<OvertimeEmployeeRequest>(cacheKey, requests);
			memoryCacheOvertimeEmployeeRequests[cacheKey] = requests;
		}

		/// <summary>
		/// Asynchronously requests overtime for the logged in employee.
		/// </summary>
		/// <param name="startOperatingDay">Overtime start operating day.</param>
		/// <param name="endOperatingDay">Overtime end operating day.</param>
		/// <param name="dutyProfileId">Duty profile Id.</param>
		/// <param name="operatingDepartmentId">Operating department id (optional).</param>
		/// <param name="comment">User comment (optional).</param>
		/// <returns>A task that represents the asynchronous registration operation.</returns>
		public async System.Threading.Tasks.Task<EmployeeRequestResult> RequestOvertimeAsync(DateTime startOperatingDay, DateTime endOperatingDay, int dutyProfileId, int? operatingDepartmentId, string comment)
		{
			var employeeRequestResult = await serviceClient.RequestOvertimeTask(startOperatingDay, endOperatingDay, dutyProfileId, operatingDepartmentId, comment);

			// Only a successful registration that carries the created request updates the cache;
			// on any other outcome the result is returned and the cache is left alone.
			if (employeeRequestResult != null && employeeRequestResult.Result == EmployeeRequestOperationResult.OK && employeeRequestResult.Request != null)
			{
				// Combines the caller's own inputs (profile, department, comment) with the fields
				// the server returned for the new request, so the cached list shows it without a
				// new fetch.
				var request = new OvertimeEmployeeRequest()
				{
					DutyProfileId = dutyProfileId,
					OperatingDepartmentId = operatingDepartmentId,
					Comment = comment,
					Id = employeeRequestResult.Request.Id,
					CreationTime = employeeRequestResult.Request.CreationTime,
					Type = employeeRequestResult.Request.Type,
					State = employeeRequestResult.Request.State,
					StartOperatingDay = employeeRequestResult.Request.StartOperatingDay,
					EndOperatingDay = employeeRequestResult.Request.EndOperatingDay,
					ApprovalTime = employeeRequestResult.Request.ApprovalTime,
					ApprovedByName = employeeRequestResult.Request.ApprovedByName,
					ApprovalComment = employeeRequestResult.Request.ApprovalComment,
					ServerDateTime = employeeRequestResult.Request.ServerDateTime
				};
								
				// When the list comes from memory, it is the same instance held in the dictionary.
				// Add therefore changes the memory cache at once and raises CollectionChanged for
				// anything bound to it; the update call then persists the list to disk.
				var employeeRequests = await GetOvertimeEmployeeRequestsCachedAsync();
				// With no cached list yet, a new one is started that holds only the new request.
				if (employeeRequests == null)
					employeeRequests = new ObservableCollection<OvertimeEmployeeRequest>();
				employeeRequests.Add(request);
				await UpdateOvertimeEmployeeRequestsCacheAsync(CreateCacheKey(null), employeeRequests); // currently no further specifications (parameters) needed for cache key
			}
			return employeeRequestResult;
		}

		/// <summary>
		/// Asynchronously cancels an overtime request for the logged in employee.
		/// </summary>
		/// <param name="taskId">Task Id.</param>
		/// <returns>A task that represents the asynchronous cancellation operation.</returns>
		public async System.Threading.Tasks.Task<EmployeeRequestResult> CancelRequestAsync(int taskId)
		{
			// The server is asked first; the cached entry is removed only when it reports the
			// cancellation as done, so a failed or refused one leaves the request listed.
			var employeeRequestResult = await serviceClient.CancelRequestsTask(taskId);
			var employeeRequests = await GetOvertimeEmployeeRequestsCachedAsync();
			// A missing or empty cached list is skipped.
			if (employeeRequestResult != null && employeeRequestResult.Result == EmployeeRequestOperationResult.OK && employeeRequests != null && employeeRequests.Any())
			{
				// A new collection is built instead of removing from the existing one, so holders
				// of the previous instance keep seeing the cancelled request. Entries are matched
				// by Id against taskId.
				employeeRequests = new ObservableCollection<OvertimeEmployeeRequest>(employeeRequests.Where(x => x.Id != taskId).ToList());
				await UpdateOvertimeEmployeeRequestsCacheAsync(CreateCacheKey(null), employeeRequests); // currently no further specifications (parameters) needed for cache key
			}

			return employeeRequestResult;
		}
		#endregion
	}
}
